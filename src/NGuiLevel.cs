using UnityEngine;

/// <summary>
/// One level tile of the level screen; NGuiScreenLevels shows and hides it.
/// </summary>
public class NGuiLevel : MonoBehaviour {

	public void Activate() {
		NGUITools.SetActive(gameObject, true);
	}

	public void Deactivate() {
		NGUITools.SetActive(gameObject, false);
	}
}
