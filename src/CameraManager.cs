/*
 * Drives an over-the-shoulder camera rig. While the game runs unpaused, Update sends mouse or
 * touch input to rotate otsPivotY for yaw and otsPivotX for pitch, fires through PlayerManager,
 * and clamps the result with TestVertical and TestHorizontal. Awake chooses mouse input on desktop
 * or in the editor, and otherwise builds two on-screen Touchpad components. The public SetRecoil
 * accumulates kick and recovery offsets, which the RecoilUpdate coroutine started in Start decays
 * at the end of every frame; that coroutine also sets the main camera's local position. Horizontal
 * drag feeds swipeMultiplier, which is clamped, decayed and exposed through GetSwipeRotation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraManager : MonoBehaviour 
{
	/// <summary>
	/// Yaw limit in degrees either side of centre, enforced by TestHorizontal.
	/// </summary>
	private const float HORIZONTAL = 45; 
	/// <summary>
	/// Pitch limit in degrees either side of level, enforced by TestVertical.
	/// </summary>
	private const float VERTICAL = 30;
	/// <summary>
	/// Degrees per second per unit of drag, x for yaw and y for pitch; mouse input divides these by
	/// 500.
	/// </summary>
	public Vector2 rotationSpeed = new Vector2(50,25);
	
	/// <summary>
	/// Scales look speed; Start overwrites the Inspector value with SensitivityManager's setting.
	/// </summary>
	public float CameraMoveSensitivity = 0.5f;
	
	public Transform otsPivotX;
	public Transform otsPivotY;
	
	void Awake() 
	{
		myTransform = transform;
		// Mouse mode never creates touchpads, so leftTouchPad and rightTouchPad stay null, which
		// is why OnEndGame checks them.
		if (SystemInfo.deviceType == DeviceType.Desktop || Application.isEditor)
		{
			isMouse = true;
			isLeftMouseDown = false;
			isRightMouseDown = false;
		}
		else
		{
			isMouse = false;
			InitTouchPads();
		}
		
		fpsCameraTransform = Camera.main.transform;
	}
	
	void Start () 
	{
		gameManager = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameManager>();
		fpsCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<FpsCamera>();
		playerManager = gameManager.PlayerManager;
		
		CameraMoveSensitivity = SensitivityManager.Instance.Sensitivity;
		
		// The coroutine depends on otsPivotX and on the camera transform cached in Awake.
		StartCoroutine("RecoilUpdate");
	}
	
	private void InitTouchPads() 
	{
		float padHeight = Screen.height * 0.7f;
		float padWidth = Screen.width / 2;
	
		// Screen.width is an int, so these divisions truncate: on 1280x720 the fire button is 182
		// pixels square at (1098, 538), and the look pad is 640 wide and 504 tall, starting at y
		// 216.
		float buttonWidth = Screen.width / 7;
		float buttonHeight = buttonWidth;
		
		// An existing TouchPads object is reused as the parent, but the two pad objects are always
		// created new.
		GameObject touchpads = GameObject.Find("TouchPads");
		
		if (touchpads == null)
		{
			touchpads = new GameObject("TouchPads");
		}
		
		GameObject rightTouchPadObject = new GameObject("RightTouchPad");
		GameObject leftTouchPadObject = new GameObject("LeftTouchPad");		
		
		rightTouchPadObject.transform.parent = touchpads.transform;
		leftTouchPadObject.transform.parent = touchpads.transform;
		
		rightTouchPad = rightTouchPadObject.AddComponent<Touchpad>();
		leftTouchPad = leftTouchPadObject.AddComponent<Touchpad>();
		
		Rect buttonRegion = new Rect(Screen.width - buttonWidth, Screen.height - buttonHeight, buttonWidth, buttonHeight);
		rightTouchPad.InitJoystick(buttonRegion);
		
		Rect padRegion = new Rect(0, Screen.height - padHeight, padWidth, padHeight);
		leftTouchPad.InitJoystick(padRegion);
		
		// Both start lifted, so the first SetRightFingerUp does not report a release that never
		// began.
		isLeftFingerUp = true;
		isRightFingerUp = true;
	}
	
	/// <summary>
	/// Adds to the pending offsets instead of replacing them, so rapid shots stack. Aiming uses 80%
	/// of the hip-fire pitch kick and recovery, and half the camera push and jitter: r = 10 gives a
	/// kick of 0.8 and recovery of -0.1 from the hip, 0.64 and -0.08 when aiming, and a camera z
	/// push of 0.4 or 0.2.
	/// </summary>
	public void SetRecoil(float r, float t)
	{
		recoil = r;
		recoilTime = t;

		if (playerManager.IsAiming)
		{
			desiredRotation.x += r * 0.064f;
			
			backRotation.x -= r * 0.008f;
			
			cameraRecoil.z += r * 0.02f;
			
			cameraRecoil.y += r * Random.Range(-0.01f,0.01f);
			cameraRecoil.x += r * Random.Range(-0.01f,0.01f);	
		}
		else
		{
			desiredRotation.x += r * 0.08f;
		
			backRotation.x -= r * 0.01f;
		
			cameraRecoil.z += r * 0.04f;
		
			cameraRecoil.y += r * Random.Range(-0.02f,0.02f);
			cameraRecoil.x += r * Random.Range(-0.02f,0.02f);
		}
	}
	
	/// <summary>
	/// Cancels pending pitch kick and recovery; the camera position offset in cameraRecoil keeps
	/// decaying on its own.
	/// </summary>
	public void StopRecoil()
	{
		backRotation = Vector3.zero;
		desiredRotation = Vector3.zero;
	}

	/// <summary>
	/// Pitch still to subtract from otsPivotX, halved every frame.
	/// </summary>
	private Vector3 desiredRotation  = Vector3.zero;
	/// <summary>
	/// Pending pitch recovery, made negative by SetRecoil and applied only after the kick has
	/// faded.
	/// </summary>
	private Vector3 backRotation  = Vector3.zero;
	/// <summary>
	/// Local position offset for the main camera, halved every frame.
	/// </summary>
	private Vector3 cameraRecoil = Vector3.zero;
	
	/// <summary>
	/// The kick is subtracted before it is halved, so a kick of 0.8 adds up to about 1.6 degrees
	/// over the following frames. Once it falls below 0.01, about seven frames later, a recovery of
	/// -0.1 is applied, shrinking by 10% a frame and restoring about 1 degree in total.
	/// </summary>
	IEnumerator RecoilUpdate() 
	{
		while (true)
		{
			Vector3 euler = otsPivotX.localRotation.eulerAngles;
			euler -= desiredRotation;
			otsPivotX.localRotation = Quaternion.Euler(euler); 
			desiredRotation = Vector3.Lerp(desiredRotation, Vector3.zero, 0.5f);

			if( desiredRotation.x < 0.01f && backRotation.x < -0.01f )
			{
				Vector3 e = otsPivotX.localRotation.eulerAngles;
				e -= backRotation;
				otsPivotX.localRotation = Quaternion.Euler(e);
				backRotation = Vector3.Lerp(backRotation, Vector3.zero, 0.1f);
			}
			
			// Clamped after every change so recoil cannot push pitch past VERTICAL.
			TestVertical();
			
			cameraRecoil = Vector3.Lerp(cameraRecoil, Vector3.zero, 0.5f);
			// Assigned every frame, so any other change to the camera's local position is
			// overwritten and the camera settles at its parent's origin.
			fpsCameraTransform.localPosition = cameraRecoil;
			
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Recentres both pivots without clearing pending recoil.
	/// </summary>
	public void ResetPivotRotation()
	{
		otsPivotY.localRotation = otsPivotX.localRotation = Quaternion.identity;
	}
	
	void OnEndGame()
	{
		if (leftTouchPad)
		{
			leftTouchPad.Disable();
		}
		
		if (rightTouchPad)
		{
			rightTouchPad.Disable();
		}
		
		// Disabling the component stops Update, so no further input is read.
		this.enabled = false;
	}
	
	void Update()
	{
		if (gameManager.IsGame && !gameManager.IsPaused)
		{			
			if (isMouse)
			{
				MouseManager();
			}
			else
			{
				TouchManager();
			}
			
			
			// Clamped to ±5, then decayed 10% a frame toward zero: a value of 8 becomes 5 and then
			// 4.5.
			if (swipeMultiplier < -5)
				swipeMultiplier = -5f;
			else if (swipeMultiplier > 5)
				swipeMultiplier = 5f;
			
			swipeMultiplier = Mathf.Lerp(swipeMultiplier,0f,0.1f);		
		}
	}
	
	public Vector3 GetSwipeRotation()
	{
		// Rotation about the z axis, opposite in sign to the drag: a swipeMultiplier of 2 gives
		// (0, 0, -2).
		return -1 * Vector3.forward * swipeMultiplier;
	}
	
	/// <summary>
	/// The right pad acts as a held fire button and the left pad turns finger drags into yaw and
	/// pitch; clamping runs once at the end, only for the axes that changed this frame.
	/// </summary>
	private void TouchManager()
	{
		bool testVertical = false;
		bool testHorizontal = false;
		
		if (isRightTouchPadEnabled)
		{
			if (rightTouchPad.IsFingerDown())
			{
				isRightFingerUp = false;
				playerManager.PrimaryFire();
				testVertical = true;
			}
			else
			{
				// Through isRightFingerUp, a release reaches PlayerManager only on the first frame
				// after a press.
				SetRightFingerUp();
			}
		}
		
		
		if (isLeftTouchPadEnabled)
		{
			if (leftTouchPad.IsFingerDown())
			{
				isLeftFingerUp = false;
				// Vector2.zero marks that no previous sample exists, so the first frame of a drag
				// only records the position.
				if(lastTouchPosition != Vector2.zero)
				{
					Vector2 diff = leftTouchPad.Position - lastTouchPosition;
					
					diff.y *= rotationSpeed.y * CameraMoveSensitivity * 2;
					diff.x *= rotationSpeed.x * CameraMoveSensitivity * 2;
					
					// With rotationSpeed (50, 25) and sensitivity 0.5 the yaw factor is 50, so a
					// 10-pixel move at 60 frames per second turns about 8.3 degrees.
					diff *= Time.deltaTime;

					otsPivotY.Rotate(0, diff.x, 0);
					otsPivotX.Rotate(- diff.y, 0, 0);
					
					testVertical = testHorizontal = true;
					
					// Uses the raw pixel movement rather than the scaled diff: a 1-pixel move adds
					// 10, which Update then clamps to 5.
					swipeMultiplier += (leftTouchPad.Position.x - lastTouchPosition.x) * 10f;
				}
				
				lastTouchPosition = leftTouchPad.Position;
			}
			else
			{
				if (!leftTouchPad.IsFingerDown())
				{
					SetLeftFingerUp();
					// Clearing the sentinel makes the next touch start a fresh drag.
					lastTouchPosition = Vector2.zero;
				}
			}
		}
		
		if (testVertical)
		{
			TestVertical();
		}	
		
		if (testHorizontal)
		{
			TestHorizontal();
		}	
	}
	
	
	/// <summary>
	/// The left button stands in for the fire pad and the right button for the look pad, following
	/// TouchManager with different scaling.
	/// </summary>
	private void MouseManager()
	{
		bool testVertical = false;
		bool testHorizontal = false;
		
		if( Input.GetMouseButtonDown(0) )
		{
			// isRightFingerUp tracks the firing state here too, so releasing the left button
			// reports to PlayerManager once.
			isRightFingerUp = false;
			isLeftMouseDown = true;
		}
		else if( Input.GetMouseButtonUp (0) )
		{
			isLeftMouseDown = false;
			SetRightFingerUp();
		}
		
		if( Input.GetMouseButtonDown(1) )
		{
			isRightMouseDown = true;
		}
		else if (Input.GetMouseButtonUp (1) )
		{
			// Reset so the next right-button drag does not jump from the old position.
			lastTouchPosition = Vector2.zero;
			isRightMouseDown = false;
		}
		
		if (isLeftMouseDown)
		{
			playerManager.PrimaryFire();
			testVertical = true;
		}
			
		if (isRightMouseDown)
		{			
			if(lastTouchPosition != Vector2.zero)
			{
				Vector2 diff = new Vector2(Input.mousePosition.x, Input.mousePosition.y) - lastTouchPosition;
				
				// Dividing by 500 makes the mouse much slower per pixel: with default speeds and
				// sensitivity 0.5 the yaw factor is 0.1, so 100 pixels at 60 frames per second
				// turn about 0.17 degrees.
				diff.y *= rotationSpeed.y/500.0f * CameraMoveSensitivity * 2;
				diff.x *= rotationSpeed.x/500.0f * CameraMoveSensitivity * 2;
				
				diff *= Time.deltaTime;

				otsPivotY.Rotate(0,diff.x,0);
				otsPivotX.Rotate(-diff.y,0,0);
				testVertical = testHorizontal = true;
				
				// A 20-pixel horizontal move adds 1.
				swipeMultiplier += (Input.mousePosition.x - lastTouchPosition.x) * 0.05f;
			}
			
			// Input.mousePosition is a Vector3, and its z is dropped on conversion to Vector2.
			lastTouchPosition = Input.mousePosition;
		}
		
		if (testVertical)
		{
			TestVertical();
		}
		
		if (testHorizontal)
		{
			TestHorizontal();
		}	
	}
	
	/// <summary>
	/// localEulerAngles reports 0 to 360, so values below 180 are positive pitch and those from 180
	/// up are negative pitch. For example, 40 clamps to 30, 300 becomes -30 (read back as 330) and
	/// 345 is left alone. Clamping also zeroes the pivot's y and z rotation.
	/// </summary>
	private void TestVertical()
	{
		float rotX = otsPivotX.localEulerAngles.x;
		
		if (rotX < 180)
		{
			if ( rotX > VERTICAL)
			{
				rotX = VERTICAL;
				otsPivotX.localRotation = Quaternion.Euler(rotX, 0f, 0f);
			}
		}
		else if ( rotX < 330 )
		{
			rotX = - VERTICAL;
			otsPivotX.localRotation = Quaternion.Euler(rotX, 0f, 0f);
		}
	}
	
	/// <summary>
	/// Same scheme for yaw with a 45-degree limit: 60 clamps to 45, 200 becomes 315 and 330 is left
	/// alone.
	/// </summary>
	private void TestHorizontal()
	{
		float rotY = otsPivotY.localEulerAngles.y;
		
		if (rotY < 180)
		{
			if ( rotY > HORIZONTAL)
			{
				rotY = HORIZONTAL;
				otsPivotY.localRotation = Quaternion.Euler(0, rotY, 0);
			}
		}
		else if ( rotY < 360 - HORIZONTAL )
		{
			rotY = 360 - HORIZONTAL;
			otsPivotY.localRotation = Quaternion.Euler(0, rotY, 0);
		}
	}
	
	private void SetRightFingerUp()
	{
		if(! isRightFingerUp)
		{
			isRightFingerUp = true;
			playerManager.SetFingerUp();
		}
	}
	
	/// <summary>
	/// Only tracks state; unlike the right pad, lifting the left finger notifies nothing.
	/// </summary>
	private void SetLeftFingerUp()
	{
		if(! isLeftFingerUp)
		{
			isLeftFingerUp = true;
		}
	}
	
	/// <summary>
	/// When a pad is switched off, TouchManager ignores it completely, including its release.
	/// </summary>
	public bool IsRightTouchPadEnabled
	{
		get
		{
			return isRightTouchPadEnabled;
		}
		set
		{
			isRightTouchPadEnabled = value;
		}
	}
	
	public bool IsLeftTouchPadEnabled
	{
		get
		{
			return isLeftTouchPadEnabled;
		}
		set
		{
			isLeftTouchPadEnabled = value;
		}
	}
	
	Vector2 lastTouchPosition = Vector2.zero;
	
	private PlayerManager playerManager;
	
	private Transform myTransform;
	private Transform fpsCameraTransform;
	
	private FpsCamera fpsCamera;
	private GameManager gameManager;
	
	private Touchpad leftTouchPad;
	private Touchpad rightTouchPad;
	
	private bool isRightTouchPadEnabled = true;
	private bool isLeftTouchPadEnabled = true;
	
	private bool isLeftFingerUp;
	private bool isRightFingerUp;
	
	private bool isMouse;
	private bool isLeftMouseDown;
	private bool isRightMouseDown;
	
	/// <summary>
	/// Accumulated horizontal drag, read by GetSwipeRotation.
	/// </summary>
	private float swipeMultiplier;
	
	private float recoil;
	private float recoilTime;
	
	
	
}
