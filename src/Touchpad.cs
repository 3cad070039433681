using UnityEngine;

/// <summary>
/// A touch region (GUI coordinates, origin top-left) where the left mouse button stands for the
/// finger; Position is in screen coordinates like Input.mousePosition.
/// </summary>
public class Touchpad : MonoBehaviour {

	private Rect region;
	private Vector2 position;

	/// <summary>
	/// Where the finger was last seen down on this pad.
	/// </summary>
	public Vector2 Position {
		get { return position; }
	}

	public void InitJoystick(Rect r) {
		region = r;
		enabled = true;
	}

	/// <summary>
	/// A disabled pad reports no finger.
	/// </summary>
	public void Disable() {
		enabled = false;
	}

	/// <summary>
	/// True while the finger is down inside the region.
	/// </summary>
	public bool IsFingerDown() {
		if (!enabled || !Input.GetMouseButton(0))
			return false;

		Vector3 finger = Input.mousePosition;
		if (!region.Contains(new Vector2(finger.x, Screen.height - finger.y)))
			return false;

		position = new Vector2(finger.x, finger.y);
		return true;
	}
}
