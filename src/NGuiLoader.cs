using UnityEngine;

/// <summary>
/// Sits on the object "NGUI" (tag "NGui") and gives the screens and pop-ups the touch controller.
/// </summary>
public class NGuiLoader : MonoBehaviour {

	public NGuiTouchController nGuiTouchController;
	/// <summary>
	/// How long touches stay off while one screen is switched for another.
	/// </summary>
	public float switchScreenTime = 0.5f;

	/// <summary>
	/// A screen switch is starting: touches are off until it is done.
	/// </summary>
	public void SetReadyForSwitchScreen() {
		nGuiTouchController.DisableTouchesForTime(switchScreenTime);
	}
}
