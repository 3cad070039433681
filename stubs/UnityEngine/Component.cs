// Stand-in for the Unity engine: Component and Behaviour.
namespace UnityEngine {
	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		internal override string GetName() { return owner.name; }
		internal override void SetName(string value) { owner.name = value; }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return owner.GetComponentsInChildren<T>(includeInactive); }

		public Renderer renderer { get { return owner.renderer; } }
		public Camera camera { get { return owner.camera; } }
		public Collider collider { get { return owner.collider; } }
	}

	public class Behaviour : Component {
		internal bool enabledFlag = true;

		/// <summary>Enabling calls OnEnable and disabling OnDisable on an active object; disabled behaviours get no Update.</summary>
		public bool enabled {
			get { return enabledFlag; }
			set {
				if (enabledFlag == value)
					return;
				enabledFlag = value;
				// Only MonoBehaviours react here. A disabled AudioSource only flips its flag and
				// keeps reporting isPlaying, whereas Unity stops its sound.
				if (this is MonoBehaviour m)
					EngineHost.EnabledChanged(m);
			}
		}
	}
}
