using UnityEngine;

/// <summary>
/// The player's touch control, on the object tagged "Player"; it switches the fire (right) touch pad
/// of the CameraManager on the player or one of its children.
/// </summary>
public class MyThirdPersonControl : MonoBehaviour {

	public bool IsRightTouchPadEnabled {
		get { return GetComponentInChildren<CameraManager>().IsRightTouchPadEnabled; }
		set { GetComponentInChildren<CameraManager>().IsRightTouchPadEnabled = value; }
	}
}
