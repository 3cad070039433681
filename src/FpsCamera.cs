/*
 * Eases the main camera's field of view, and this camera's local position, toward values picked by
 * CameraFOVTarget on each LateUpdate while the game is not paused. Other code sets
 * CameraFOVTarget, and both easing steps read it every frame.
 */
using UnityEngine;

public class FpsCamera : MonoBehaviour 
{
	// FOV variables
	public int normal = 10;
	public int aim0x = 0;
	public int aim2x = 13;
	public int aim4x = 13;
	public int aim6x = 13;
	public int aim8x = 13;
	public int aimSnipe = 13;

	// fov view offsets
	Vector3 aimOffsetNormal = new Vector3(0.5f, 0, 0);	
	Vector3 aimOffsetFOV0 = new Vector3(0.6f, 0, 0.23f);	
	Vector3 aimOffsetFOV2 = new Vector3(0.66f, 0, 0.46f);	
	Vector3 aimOffsetFOV4 = new Vector3(0.81f, 0, 1.14f);	
	Vector3 aimOffsetFOV6 = new Vector3(1.01f, 0, 1.72f);	
	Vector3 aimOffsetFOV8 = new Vector3(1.18f, 0, 2.21f);	
	Vector3 aimOffsetFOV10 = new Vector3(1.35f, 0, 2.7f);
	Vector3 targetOffset = Vector3.zero;

	// variables
	Camera fpsCamera;
	Transform fpsCameraTransform;
	CameraFOVs cameraFOVTarget;
	GameManager gameManager;

	// properties section
	public CameraFOVs CameraFOVTarget
	{
		get
		{
			return cameraFOVTarget;
		}
		set
		{
			cameraFOVTarget = value;
		}
	}

	void Awake ()
	{
		fpsCameraTransform = this.transform;
		fpsCamera = this.GetComponent<Camera>();
	}
	
	void Start () 
	{
		// The scene needs an object tagged GameMaster that has a GameManager. LateUpdate uses
		// gameManager without a null check.
		gameManager = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameManager>();
	}

	void LateUpdate()
	{
		if(!gameManager.IsPaused)
		{
			CameraFOV();
			AimPivotOffsetUpdate();
		}
	}

	void CameraFOV()
	{
		// The enum's integer value is the base FOV. Each zoom level subtracts its own inspector
		// value, and cutscene subtracts 1.
		float newFOV = (int)cameraFOVTarget;
		switch(cameraFOVTarget)
		{
		case CameraFOVs.normal:
			newFOV -= normal;
			break;
			
		case CameraFOVs.aim2x:
			newFOV -= aim2x;
			break;
			
		case CameraFOVs.aim4x:
			newFOV -= aim4x;
			break;
			
		case CameraFOVs.aim6x:
			newFOV -= aim6x;
			break;
			
		case CameraFOVs.aim8x:
			newFOV -= aim8x;
			break;
			
		case CameraFOVs.aimSnipe:
			newFOV -= aimSnipe;
			break;
		
		case CameraFOVs.aim0x:
			newFOV -= aim0x;
			break;
		case CameraFOVs.cutscene:
			newFOV -= 1;
			break;
		}
		
		// Closes 35% of the remaining gap each frame, then snaps to the target within 0.05.
		// Example: 60 toward 50 becomes 56.5, then 54.23.
		Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, newFOV, 0.35f);

		if(Mathf.Abs(Camera.main.fieldOfView-newFOV) < 0.05f)
			Camera.main.fieldOfView = newFOV;
	}

	void AimPivotOffsetUpdate()
	{
		// Cutscene falls to the default, the same offset as aim0x.
		switch(cameraFOVTarget)
		{
		case CameraFOVs.normal:
			targetOffset = aimOffsetNormal;
			break;
			
		case CameraFOVs.aim2x:
			targetOffset = aimOffsetFOV2;
			break;
			
		case CameraFOVs.aim4x:
			targetOffset = aimOffsetFOV4;
			break;
			
		case CameraFOVs.aim6x:
			targetOffset = aimOffsetFOV6;
			break;
			
		case CameraFOVs.aim8x:
			targetOffset = aimOffsetFOV8;
			break;
			
		case CameraFOVs.aimSnipe:
			targetOffset = aimOffsetFOV10;
			break;
		
		case CameraFOVs.aim0x:
			targetOffset = aimOffsetFOV0;
			break;
			
		default:
			targetOffset = aimOffsetFOV0;
			break;
		}
		
		// Moves a quarter of the remaining distance each frame.
		fpsCameraTransform.localPosition = Vector3.Lerp(fpsCameraTransform.localPosition, targetOffset, 0.25f);
	}

	public Vector3 TargetOffset
	{
		get
		{
			return targetOffset;
		}
	}
}
