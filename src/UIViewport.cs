using UnityEngine;

/// <summary>
/// This script handles the creation of an orthographic camera with the size of the target, set by the rectangle
/// specified by 2 objects at the top-left and the bottom-right of the rectangle.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// The source camera that houses the 2 objects.
	/// </summary>
	public Camera sourceCamera;

	/// <summary>
	/// Object marking the top-left corner of the viewport.
	/// </summary>
	public Transform topLeft;
	
	/// <summary>
	/// Object marking the bottom-right corner of the viewport.
	/// </summary>
	public Transform bottomRight;

	/// <summary>
	/// Full-size height, in pixels, of the resulting viewport.
	/// </summary>
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;

		// An unset source falls back to the main camera.
		if (sourceCamera == null)
			sourceCamera = Camera.main;
	}

	/// <summary>
	/// LateUpdate runs after every Update, so the marker objects have already moved this frame.
	/// </summary>
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom edge comes from bottomRight. For example, on a
			// 1000x800 screen with tl (100,600) and br (500,200), the rect is (0.1, 0.25, 0.4,
			// 0.5).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// For example, a fullSize of 1 and a rect height of 0.5 give 0.5.
			float y = fullSize * rect.height;

			// Values are assigned only when they changed.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != y) mCam.orthographicSize = y;
		}
	}
}
