// Stand-in for the Unity engine: renderers, materials (property bags) and meshes; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
		const string Offset = "\0offset";

		internal Material() { }

		public Material(Material source) {
			name = source.name;
			foreach (KeyValuePair<string, object> p in source.m_values)
				m_values[p.Key] = p.Value;
		}

		internal override Object CloneAsset() { return new Material(this); }

		T Get<T>(string key) {
			object v;
			return m_values.TryGetValue(key, out v) && v is T t ? t : default(T);
		}

		/// <summary>True for a property this material holds.</summary>
		public bool HasProperty(string propertyName) {
			// Only keys written through the setters count here, whereas Unity answers from the
			// shader's properties, so a shader property that was never set gives false in this
			// stub.
			return m_values.ContainsKey(propertyName) || m_values.ContainsKey(propertyName + Offset);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string propertyName) { return Get<Color>(propertyName); }
		public void SetColor(string propertyName, Color color) { m_values[propertyName] = color; }
		public float GetFloat(string propertyName) { return Get<float>(propertyName); }
		public void SetFloat(string propertyName, float value) { m_values[propertyName] = value; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName); }
		public void SetTexture(string propertyName, Texture texture) { m_values[propertyName] = texture; }
		public Vector2 GetTextureOffset(string propertyName) { return Get<Vector2>(propertyName + Offset); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_values[propertyName + Offset] = offset; }
	}

	public class Mesh : Object {
		/// <summary>
		/// This stub stores and returns the same array, whereas Unity copies the mesh arrays on
		/// each get and set.
		/// </summary>
		public Vector3[] vertices { get; set; }
		public Vector2[] uv { get; set; }
		public int[] triangles { get; set; }
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh { get; set; }
	}

	public class Renderer : Component {
		Material[] m_materials = new Material[0];
		// Whether m_materials are this renderer's own copies.
		[NonSerialized] bool m_own;

		public bool enabled { get; set; } = true;

		void Own() {
			if (m_own)
				return;
			m_own = true;
			for (int i = 0; i < m_materials.Length; i++)
				if (m_materials[i] != null)
					m_materials[i] = new Material(m_materials[i]) { name = m_materials[i].name + " (Instance)" };
		}

		/// <summary>The first material, copied for this renderer on first access (a new one if it had none).</summary>
		public Material material {
			get {
				if (m_materials.Length == 0)
					m_materials = new Material[] { new Material() };
				Own();
				return m_materials[0];
			}
			set { materials = new Material[] { value }; }
		}

		/// <summary>All materials, copied for this renderer on first access.</summary>
		public Material[] materials {
			get {
				Own();
				return (Material[])m_materials.Clone();
			}
			set {
				m_materials = (Material[])value.Clone();
				m_own = true;
			}
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class SkinnedMeshRenderer : Renderer {
	}
}
