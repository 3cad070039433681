// Stands in for NGUI's NGUITools: helpers for children, activation and cameras.
using UnityEngine;

public static class NGUITools {
	/// <summary>
	/// Instantiates the prefab under parent, with the parent's layer and an identity local transform.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null) {
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>
	/// Destroys the object at the end of the frame; a game object leaves its parent at once,
	/// so a grid repositioned meanwhile no longer counts it.
	/// </summary>
	public static void Destroy(Object obj) {
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	/// <summary>
	/// The first active camera whose culling mask takes the layer, else the first camera on that layer.
	/// </summary>
	public static Camera FindCameraForLayer(int layer) {
		int layerMask = 1 << layer;
		Object[] cameras = Object.FindObjectsOfType(typeof(Camera));
		foreach (Object o in cameras) {
			Camera cam = (Camera)o;
			if ((cam.cullingMask & layerMask) != 0) return cam;
		}
		foreach (Object o in cameras) {
			Camera cam = (Camera)o;
			if (cam.gameObject.layer == layer) return cam;
		}
		return null;
	}

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	/// <summary>
	/// Random integer from min to max, both included.
	/// </summary>
	public static int RandomRange(int min, int max) {
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}

	/// <summary>
	/// Activates or deactivates the object. Activating also activates its children when all of
	/// them are inactive (down the hierarchy); children left active keep their own states.
	/// </summary>
	public static void SetActive(GameObject go, bool state) {
		if (go == null) return;
		if (state) Activate(go.transform);
		else SetActiveSelf(go, false);
	}

	static void Activate(Transform t) {
		SetActiveSelf(t.gameObject, true);
		for (int i = 0; i < t.childCount; ++i)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; ++i)
			Activate(t.GetChild(i));
	}

	public static void SetActiveSelf(GameObject go, bool state) { go.SetActive(state); }
}
