using UnityEngine;
using Cloud;

public class NGuiTouchController : MonoBehaviour
{
	public bool allowMultitouch = true;

	// Is touchs allowed
	private bool allowTouches = true;

	// Is touchs allowed for weapons. 
	private bool allowInputTouches = true;

	// remember what size and UI camera to detect UI resolution changes
	private int lastUiCameraSize;
	private UICamera lastUICamera;

	public bool IsTouchesAllowed
	{
		get
		{
			return allowTouches;
		}
	}

	public bool IsInputTouchesAllowed
	{
		get
		{
			// Weapon input needs both the general and the input flag.
			if(!allowInputTouches || !allowTouches)
				return false;

			return true;
		}
	}

	private void Update()
	{
		bool updateUI = false;

		// detect UI camera size change
		if (lastUiCameraSize != UICamera.list.size)
		{
			lastUiCameraSize = UICamera.list.size;
			updateUI = true;
		}

		// detect only first UI camera change
		if (UICamera.list.size > 0)
		{
			// The null test also catches a destroyed camera, which Unity compares equal to null.
			if (UICamera.list.buffer[0] != lastUICamera || lastUICamera == null)
			{
				lastUICamera = UICamera.list.buffer[0];
				updateUI = true;
			}
		}

		// if UI change detected re-update it with all settings
		if (updateUI == true)
		{
			AllowTouches (allowTouches);
		}

	}

	/// Temporary disable touches
	public void DisableTouchesForTime(float time)
	{
		StartCoroutine(Coroutine_DisableTouchesForTime(time));
	}

	/// Coroutiune of temporary disable touch event
	System.Collections.IEnumerator Coroutine_DisableTouchesForTime(float time)
	{
		// Disable touches
		AllowTouches (false);

		// Wait
		yield return new WaitForSeconds(time);

		// Enable touches
		AllowTouches (true);
	}

	/// Allow or disable touches event
	public void AllowTouches(bool allow)
	{
		allowTouches = allow;
		
		if (lastUICamera != null) 
		{
			lastUICamera.useTouch = lastUICamera.useMouse = lastUICamera.useKeyboard = lastUICamera.useController = allow;
			lastUICamera.allowMultiTouch = allowMultitouch;
			// Off desktop and outside the editor, mouse input stays off even when allow is true.
			if (!Application.isEditor && SystemInfo.deviceType != DeviceType.Desktop)
				lastUICamera.useMouse = false;
		}

		// Allow touches for alla UI cameras
		for(int i = 0; i < UICamera.list.size; ++i)
		{
			UICamera cam = UICamera.list.buffer[i];
			cam.useTouch = cam.useMouse = cam.useKeyboard = cam.useController = allow;
			cam.allowMultiTouch = allowMultitouch;
			if (!Application.isEditor && SystemInfo.deviceType != DeviceType.Desktop)
				cam.useMouse = false;
		}
	}

	/// Managing touch for weapons
	public void AllowInputTouches(bool allow)
	{
		allowInputTouches = allow;
	}
}
