// Stand-in for the Unity engine: UnityEngine.Object (destroyed objects compare equal to null, deferred Destroy, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		string m_name = "";
		internal bool destroyed;

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return m_name; }
		internal virtual void SetName(string value) { m_name = value; }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b) {
			bool deadA = Dead(a), deadB = Dead(b);
			return deadA || deadB ? deadA && deadB : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Takes effect at the end of the current (or next) frame.</summary>
		public static void Destroy(Object obj) {
			if (obj)
				EngineHost.DestroyLater(obj);
		}

		/// <summary>Keeps the object's root game object through Application.LoadLevel.</summary>
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target is Component c ? c.gameObject : null);
			if (go)
				EngineHost.keep.Add(go.transform.root.gameObject);
		}

		/// <summary>Game objects or components of the type on active game objects, as an array of that type.</summary>
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineHost.scene) {
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c))
						found.Add(c);
			}
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Clone(original, position, rotation);
		}

		internal virtual Object CloneAsset() {
			Object copy = (Object)MemberwiseClone();
			copy.destroyed = false;
			return copy;
		}

		// Copies the whole hierarchy of a game object (or of a component's game object) with the field values of its
		// components; references into the copied hierarchy point at the copies. The copy is a root object.
		static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original is Component oc ? oc.gameObject : null);
			if (source == null)
				return original.CloneAsset();
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject root = CopyTree(source, null, map, sources);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = position ?? source.transform.position;
			root.transform.localRotation = rotation ?? source.transform.rotation;
			foreach (Component c in sources)
				CopyFields(c, map[c], map);
			if (root.activeInHierarchy)
				EngineHost.Propagate(root, true);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map, List<Component> sources) {
			GameObject g = new GameObject(s.name);
			g.tag = s.tag;
			g.layer = s.layer;
			g.activeFlag = s.activeFlag;
			Transform st = s.transform, gt = g.transform;
			map[s] = g;
			map[st] = gt;
			gt.SetParent(parent, false);
			gt.localPosition = st.localPosition;
			gt.localRotation = st.localRotation;
			gt.localScale = st.localScale;
			foreach (Component c in s.components) {
				if (c is Transform)
					continue;
				Component k = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b)
					((Behaviour)k).enabledFlag = b.enabledFlag;
				g.Attach(k);
				map[c] = k;
				sources.Add(c);
			}
			foreach (Transform child in st.children)
				CopyTree(child.gameObject, gt, map, sources);
			return g;
		}

		// Serialized state: every instance field below the engine's base classes except [NonSerialized] ones and delegates.
		static void CopyFields(object source, object dest, Dictionary<object, object> map) {
			for (Type t = source.GetType(); t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
					&& t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(dest, CopyValue(f.GetValue(source), map));
		}

		static bool OwnType(Type t) {
			string assembly = t.Assembly.GetName().Name;
			return !t.IsPrimitive && !t.IsEnum && assembly != "UnityEngine" && !assembly.StartsWith("System") && assembly != "mscorlib";
		}

		// Engine objects of the copied hierarchy map to their copies, other engine objects are shared; arrays, lists and
		// the game's serializable classes and structs are copied.
		static object CopyValue(object v, Dictionary<object, object> map) {
			if (v == null)
				return null;
			object mapped;
			if (map.TryGetValue(v, out mapped))
				return mapped;
			Type t = v.GetType();
			if (v is Object || v is string)
				return v;
			if (v is Array a) {
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = n;
				for (int i = 0; i < a.Length; i++)
					n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList n = (IList)Activator.CreateInstance(t);
				map[v] = n;
				foreach (object e in (IList)v)
					n.Add(CopyValue(e, map));
				return n;
			}
			if (!OwnType(t) || !(t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false)))
				return v;
			object copy = RuntimeHelpers.GetUninitializedObject(t);
			if (!t.IsValueType)
				map[v] = copy;
			CopyFields(v, copy, map);
			return copy;
		}
	}
}
