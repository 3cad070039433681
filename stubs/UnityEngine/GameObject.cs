// Stand-in for the Unity engine: GameObject (components, active state, SendMessage, tag and name look-ups over the scene).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		/// <summary>A prefab (EngineHost.MakePrefab): outside the scene, never active, only copied.</summary>
		internal bool asset;
		readonly Transform m_transform;

		public GameObject(string name) {
			this.name = name;
			m_transform = new Transform();
			Attach(m_transform);
			EngineHost.scene.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy {
			get {
				for (Transform t = m_transform; t is not null; t = t.parentRaw)
					if (!t.gameObject.activeFlag || t.gameObject.asset || t.gameObject.destroyed)
						return false;
				return true;
			}
		}

		// Active by its own and its parents' flags, whether in the scene or a prefab.
		bool activeChain {
			get {
				for (Transform t = m_transform; t is not null; t = t.parentRaw)
					if (!t.gameObject.activeFlag)
						return false;
				return true;
			}
		}

		public void SetActive(bool value) {
			if (activeFlag == value)
				return;
			bool was = activeInHierarchy;
			activeFlag = value;
			if (was != activeInHierarchy)
				EngineHost.Propagate(this, !was);
		}

		internal void Attach(Component c) {
			c.owner = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds the [RequireComponent] types first; Awake and OnEnable run now if the object is active, else on activation.</summary>
		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.type != null && GetComponent(r.type) == null)
					AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour m && activeInHierarchy)
				EngineHost.Wake(m);
			return c;
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }

		public T[] GetComponents<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T t)
					found.Add(t);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive) where T : Component {
			if (!includeInactive && !activeChain)
				return;
			foreach (Component c in components)
				if (c is T t)
					found.Add(t);
			foreach (Transform child in m_transform.children)
				child.gameObject.Collect(found, includeInactive);
		}

		/// <summary>Depth first over this object and its children; active objects only.</summary>
		public T GetComponentInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			Collect(found, false);
			return found.Count > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component {
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		/// <summary>Calls the method of that name (public or not) on every MonoBehaviour of the object.</summary>
		public void SendMessage(string methodName) {
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m && EngineHost.FindMethod(m.GetType(), methodName) is MethodInfo method)
					EngineHost.Call(m, method, null);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		/// <summary>An active object by name, or by path "a/b" ("/a/b": a is a root object).</summary>
		public static GameObject Find(string name) {
			int slash = name.Length > 1 ? name.IndexOf('/', 1) : -1;
			string first = slash < 0 ? name.TrimStart('/') : name.Substring(0, slash).TrimStart('/');
			foreach (GameObject go in EngineHost.scene) {
				if (go.name != first || !go.activeInHierarchy || (name.StartsWith("/") && go.transform.parentRaw is not null))
					continue;
				if (slash < 0)
					return go;
				Transform t = go.transform.Find(name.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject go in EngineHost.scene)
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in EngineHost.scene)
				if (go.tag == tag && go.activeInHierarchy)
					found.Add(go);
			return found.ToArray();
		}
	}
}
