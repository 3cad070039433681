using UnityEngine;

/// <summary>
/// Ortho camera is one whose unit is measured in pixels. Using this makes it easy to position things on the screen.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Orthographic Camera")]
public class UIOrthoCamera : MonoBehaviour
{
	Camera mCam;
	Transform mTrans;

	/// <summary>
	/// Cached once, because reading camera and transform through properties on every frame is
	/// slower.
	/// </summary>
	void Start ()
	{
		mCam = camera;
		mTrans = transform;
		mCam.orthographic = true;
	}

	/// <summary>
	/// orthographicSize is half the viewport height in pixels, scaled by lossyScale.y. For example,
	/// a full-screen rect on a 1080 px screen at scale 1 gives 540.
	/// </summary>
	void Update ()
	{
		float y0 = mCam.rect.yMin * Screen.height;
		float y1 = mCam.rect.yMax * Screen.height;
		float halfSize = (y1 - y0) * 0.5f * mTrans.lossyScale.y;
		// Approximately skips a reassignment when the only difference is float noise.
		if (!Mathf.Approximately(mCam.orthographicSize, halfSize)) mCam.orthographicSize = halfSize;
	}
}
