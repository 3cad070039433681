// Stand-in for the Unity engine: Camera (nothing is drawn; its projection between world, viewport and screen is real).
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView { get; set; } = 60f;
		/// <summary>The layers the camera sees, one bit a layer.</summary>
		public int cullingMask { get; set; } = -1;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		/// <summary>The part of the screen the camera fills, normalized.</summary>
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public float pixelWidth { get { return Screen.width * rect.width; } }
		public float pixelHeight { get { return Screen.height * rect.height; } }
		public float aspect { get { return pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; } }

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled)
						return c;
				}
				return null;
			}
		}

		// Half the view's height at distance z in front of the camera.
		float HalfHeight(float z) {
			return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		/// <summary>x, y in 0..1 over the camera's rect; z the distance along the camera's forward.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(p.z);
			if (h == 0f)
				return new Vector3(0.5f, 0.5f, p.z);
			return new Vector3(0.5f + p.x / (2f * h * aspect), 0.5f + p.y / (2f * h), p.z);
		}

		/// <summary>Pixels from the screen's bottom left; z the distance along the camera's forward.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(rect.x * Screen.width + v.x * pixelWidth, rect.y * Screen.height + v.y * pixelHeight, v.z);
		}

		/// <summary>The world point at the screen pixel x, y and the distance z along the camera's forward.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float vx = pixelWidth > 0f ? (position.x - rect.x * Screen.width) / pixelWidth : 0.5f;
			float vy = pixelHeight > 0f ? (position.y - rect.y * Screen.height) / pixelHeight : 0.5f;
			float h = HalfHeight(position.z);
			Vector3 local = new Vector3((vx - 0.5f) * 2f * h * aspect, (vy - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * local;
		}
	}
}
