// Stand-in for the Unity engine: the host's part - the scene, the frame loop and life cycle, and what the device reports.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public static class EngineHost {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly HashSet<GameObject> keep = new HashSet<GameObject>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool inFrame;
		static string pendingLevel;

		public static DeviceType deviceType;
		public static RuntimePlatform platform;
		public static NetworkReachability internetReachability;
		public static bool isEditor;
		public static string persistentDataPath = Folder("UNITY_PERSISTENT_DATA_PATH", "PersistentData");
		public static string resourcesPath = Folder("UNITY_RESOURCES_PATH", "Resources");
		public static string downloadServerPath = Folder("UNITY_DOWNLOAD_SERVER_PATH", "DownloadServer");
		/// <summary>What Social.ReportProgress recorded: achievement id to progress.</summary>
		public static readonly Dictionary<string, double> reportedAchievements = new Dictionary<string, double>();

		static EngineHost() { Defaults(); }

		static string Folder(string variable, string name) {
			string path = Environment.GetEnvironmentVariable(variable);
			return string.IsNullOrEmpty(path) ? Path.Combine(Path.GetTempPath(), "UnityEngineStandIn", name) : path;
		}

		static void Defaults() {
			Time.Reset();
			Input.Reset();
			SetScreen(960, 640);
			deviceType = DeviceType.Handheld;
			platform = RuntimePlatform.Android;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			isEditor = false;
			Application.loadedLevelName = "";
			pendingLevel = null;
		}

		/// <summary>Destroys every object at once (OnDisable/OnDestroy run) and restores the start state of time, input and device.</summary>
		public static void Reset() {
			try {
				foreach (GameObject go in scene.ToArray())
					if (go.transform.parentRaw is null)
						DestroyNow(go);
			} finally {
				scene.Clear();
				keep.Clear();
				doomed.Clear();
				routines.Clear();
				levels.Clear();
				reportedAchievements.Clear();
				inFrame = false;
				Defaults();
			}
		}

		public static void SetScreen(int width, int height) {
			Screen.width = width;
			Screen.height = height;
		}

		/// <summary>Input.GetMouseButtonDown/Up report the change of a button between the frames.</summary>
		public static void SetMouse(Vector3 position, bool left, bool right) {
			Input.position = position;
			Input.held[0] = left;
			Input.held[1] = right;
		}

		/// <summary>Takes the object out of the scene as a prefab: no life cycle, not found, kept through level loads; Instantiate copies it active.</summary>
		public static void MakePrefab(GameObject go) {
			bool was = go.activeInHierarchy;
			go.asset = true;
			go.activeFlag = true;
			if (was)
				Propagate(go, false);
		}

		public static void RegisterLevel(string name, Action build) { levels[name] = build; }

		/// <summary>Calls the method (public or not, with the argument if it takes one) on every MonoBehaviour of every active object.</summary>
		public static void SendMessageToAll(string methodName, object arg) {
			foreach (MonoBehaviour m in Behaviours()) {
				MethodInfo method = FindMethod(m.GetType(), methodName);
				if (method != null && !m.destroyed)
					Call(m, method, arg);
			}
		}

		/// <summary>One frame of the given real duration: Start, Update, coroutines, LateUpdate, end-of-frame coroutines, destroys.</summary>
		public static void Frame(float realSeconds) {
			inFrame = true;
			try {
				Time.Advance(realSeconds);
				Input.BeginFrame();
				List<MonoBehaviour> all = Behaviours();
				foreach (MonoBehaviour m in all) {
					if (m.live && !m.started) {
						m.started = true;
						if (Call(m, "Start") is IEnumerator routine)
							StartRoutine(m, routine, "Start");
					}
				}
				// Frame itself calls only Start, Update and LateUpdate by name. Unity's loop also
				// runs FixedUpdate and OnGUI.
				foreach (MonoBehaviour m in all)
					if (m.live && m.started)
						Call(m, "Update");
				RunRoutines(false);
				foreach (MonoBehaviour m in all)
					if (m.live && m.started)
						Call(m, "LateUpdate");
				RunRoutines(true);
				while (doomed.Count > 0) {
					Object[] batch = doomed.ToArray();
					doomed.Clear();
					foreach (Object o in batch)
						if (o)
							DestroyNow(o);
				}
			} finally {
				inFrame = false;
			}
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in scene)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour m)
							all.Add(m);
			return all;
		}

		/// <summary>Within a frame the level loads when the frame ends.</summary>
		internal static void LoadLevel(string name) {
			if (inFrame) {
				pendingLevel = name;
				return;
			}
			foreach (GameObject go in scene.ToArray())
				if (go.transform.parentRaw is null && !go.asset && !keep.Contains(go) && !go.destroyed)
					DestroyNow(go);
			Application.loadedLevelName = name;
			Action build;
			// An unregistered name still destroys the scene's objects and sets loadedLevelName in
			// this stub. Unity refuses a level missing from the build settings, logs an error and
			// leaves the scene as it was.
			if (levels.TryGetValue(name, out build))
				build();
		}

		// Life cycle ---------------------------------------------------------------------------------------

		internal static MethodInfo FindMethod(Type type, string name) {
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 0))
						found = m;
			methods[(type, name)] = found;
			return found;
		}

		internal static object Call(MonoBehaviour target, MethodInfo method, object arg) {
			object[] args = method.GetParameters().Length == 1 ? new object[] { arg } : null;
			// An exception thrown by a script escapes to the caller here, so Frame skips its
			// remaining callbacks, coroutines and destroys; only inFrame is cleared by its
			// finally. Unity logs such an exception and goes on with the other scripts.
			return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static object Call(MonoBehaviour target, string name) {
			MethodInfo method = FindMethod(target.GetType(), name);
			return method == null || method.GetParameters().Length > 0 ? null : Call(target, method, null);
		}

		/// <summary>Awake and OnEnable (or OnDisable, stopping coroutines) down the hierarchy of an object that changed activity.</summary>
		internal static void Propagate(GameObject go, bool active) {
			foreach (Component c in go.components.ToArray()) {
				if (go.activeInHierarchy != active)
					return;
				if (c is MonoBehaviour m) {
					if (active)
						Wake(m);
					else
						Sleep(m);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeFlag && go.activeInHierarchy == active)
					Propagate(child.gameObject, active);
		}

		internal static void Wake(MonoBehaviour m) {
			if (!m.awoken) {
				m.awoken = true;
				Call(m, "Awake");
			}
			if (m.enabledFlag && !m.live && !m.destroyed && m.gameObject.activeInHierarchy) {
				m.live = true;
				Call(m, "OnEnable");
			}
		}

		static void Sleep(MonoBehaviour m) {
			StopRoutines(m, null);
			Disable(m);
		}

		static void Disable(MonoBehaviour m) {
			if (m.live) {
				m.live = false;
				Call(m, "OnDisable");
			}
		}

		/// <summary>The enabled flag changed: OnEnable as on activation (once awoken), or OnDisable; coroutines run on.</summary>
		internal static void EnabledChanged(MonoBehaviour m) {
			if (!m.enabledFlag)
				Disable(m);
			else if (m.awoken)
				Wake(m);
		}

		internal static void DestroyLater(Object o) {
			if (!doomed.Contains(o))
				doomed.Add(o);
		}

		internal static void DestroyNow(Object o) {
			if (o.destroyed)
				return;
			if (o is GameObject go) {
				foreach (Component c in go.components.ToArray())
					if (!(c is Transform))
						DestroyNow(c);
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				go.destroyed = go.transform.destroyed = true;
				go.transform.SetParent(null, false);
				scene.Remove(go);
				keep.Remove(go);
			} else if (o is Transform) {
				// Destroying a Transform does nothing in this stub. Unity logs an error and keeps
				// the Transform.
				return;
			} else if (o is Component c) {
				if (c is MonoBehaviour m) {
					Sleep(m);
					if (m.awoken)
						Call(m, "OnDestroy");
				}
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		// Coroutines ---------------------------------------------------------------------------------------

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method) {
			if (routine == null || !owner.gameObject.activeInHierarchy)
				return null;
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.method = method;
			co.stack.Push(routine);
			routines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopRoutines(MonoBehaviour owner, string method) {
			foreach (Coroutine co in routines.ToArray())
				if (ReferenceEquals(co.owner, owner) && (method == null || co.method == method)) {
					co.stopped = true;
					routines.Remove(co);
				}
		}

		// Runs the coroutine to its next yield; a yielded IEnumerator runs nested.
		static void Step(Coroutine co) {
			while (!co.done && !co.stopped) {
				IEnumerator top = co.stack.Peek();
				if (!top.MoveNext()) {
					co.stack.Pop();
					if (co.stack.Count == 0) {
						co.done = true;
						routines.Remove(co);
					}
					continue;
				}
				if (top.Current is IEnumerator nested) {
					co.stack.Push(nested);
					continue;
				}
				co.wait = top.Current;
				co.frame = Time.frameCount;
				if (co.wait is WaitForSeconds w)
					co.until = Time.time + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame) {
			object wait = co.wait;
			if (wait is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame)
				return false;
			if (wait is Coroutine nested)
				return nested.done;
			if (co.frame == Time.frameCount)
				return false;
			if (wait is WaitForSeconds)
				return Time.time >= co.until;
			if (wait is AsyncOperation op)
				return op.isDone;
			return true;
		}

		static void RunRoutines(bool endOfFrame) {
			foreach (Coroutine co in routines.ToArray())
				if (!co.stopped && !co.done && Ready(co, endOfFrame))
					Step(co);
		}
	}
}
