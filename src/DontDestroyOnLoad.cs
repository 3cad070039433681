using UnityEngine;

/// <summary>
/// Script to destroy duplicate instances with tag and this script enabled.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour {

	private void Awake() {
		DontDestroyOnLoad (this);

		// The count includes this object, so the newcomer destroys itself and the first instance
		// is kept.
		if (GameObject.FindGameObjectsWithTag (this.gameObject.tag).Length > 1) {
			//Destroy all duplicates to prevent spawning of more than one instance of each unique object
			Destroy (this.gameObject);
		}
	}
}
