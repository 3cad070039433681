// Stand-in for the Unity engine: Transform (hierarchy, local and world pose).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Keeps a parent link and a child list, and builds world position, rotation and scale by
	/// composing each local pose up the parent chain. Reparenting with keepWorld recomputes the
	/// local pose so the world pose holds. It tells EngineHost when the move changes whether the
	/// object is active in the hierarchy.
	/// </summary>
	public class Transform : Component, IEnumerable {
		internal Transform parentRaw;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 m_position;
		Quaternion m_rotation = Quaternion.identity;
		Vector3 m_scale = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return m_position; } set { m_position = value; } }
		public Quaternion localRotation { get { return m_rotation; } set { m_rotation = value; } }
		public Vector3 localScale { get { return m_scale; } set { m_scale = value; } }
		public Vector3 localEulerAngles { get { return m_rotation.eulerAngles; } set { m_rotation = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return parentRaw is null ? m_position : parentRaw.TransformPoint(m_position); }
			set { m_position = parentRaw is null ? value : parentRaw.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentRaw is null ? m_rotation : parentRaw.rotation * m_rotation; }
			set { m_rotation = parentRaw is null ? value : Quaternion.Inverse(parentRaw.rotation) * value; }
		}

		/// <summary>
		/// Scales are multiplied axis by axis, and the parent's rotation is ignored. Unity takes
		/// lossyScale from the whole world matrix, so under a rotated, unevenly scaled parent Unity
		/// gives a different value.
		/// </summary>
		public Vector3 lossyScale { get { return parentRaw is null ? m_scale : Vector3.Scale(parentRaw.lossyScale, m_scale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>Setting it keeps the world position, rotation and (as far as possible) scale.</summary>
		public Transform parent { get { return parentRaw; } set { SetParent(value, true); } }

		public Transform root { get { return parentRaw is null ? this : parentRaw.root; } }

		internal void SetParent(Transform p, bool keepWorld) {
			if (ReferenceEquals(p, parentRaw))
				return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			if (parentRaw is not null)
				parentRaw.children.Remove(this);
			parentRaw = p;
			if (p is not null)
				p.children.Add(this);
			if (keepWorld) {
				position = pos;
				rotation = rot;
				m_scale = p is null ? scale : Divide(scale, p.lossyScale);
			}
			if (was != gameObject.activeInHierarchy)
				EngineHost.Propagate(gameObject, !was);
		}

		static Vector3 Divide(Vector3 a, Vector3 b) {
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}

		/// <summary>Rotates by Euler angles in local space.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) {
			m_rotation = m_rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 v = m_position + m_rotation * Vector3.Scale(m_scale, p);
			return parentRaw is null ? v : parentRaw.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			if (parentRaw is not null)
				p = parentRaw.InverseTransformPoint(p);
			return Divide(Quaternion.Inverse(m_rotation) * (p - m_position), m_scale);
		}

		/// <summary>A child, inactive ones too, by name or by path "a/b".</summary>
		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.name == part) {
						next = c;
						break;
					}
				if (next is null)
					return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }
		public Transform GetChild(int index) { return children[index]; }
		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
