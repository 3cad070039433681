using UnityEngine;

/// <summary>
/// Class to handle layer of the similar named GameObject.
/// </summary>
public class NGuiLayerController : MonoBehaviour {

	/// <summary>
	/// The layer.
	/// </summary>
	public int layer;

	/// <summary>
	/// Caching the gameobject in Start().
	/// </summary>
	private GameObject cachedGameObject;

	/// <summary>
	/// Called by Unity.
	/// </summary>
	void Start () {
		cachedGameObject = gameObject;
	}
	
	/// <summary>
	/// Called by Unity.
	/// </summary>
	void Update () {
		// Checked every frame, so a layer changed elsewhere is set back to the configured one on
		// the next frame.
		if (cachedGameObject != null && cachedGameObject.layer != layer) {
			Functions.SetLayer (cachedGameObject, layer);
			Functions.EvvetorLog("layer changed");
		}
	}
}
