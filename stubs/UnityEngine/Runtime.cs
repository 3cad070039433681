// Stand-in for the Unity engine: Time, Input, Screen, SystemInfo, Application, settings, Social, Gizmos, Physics (rays against the box
// colliders of active objects), enums, attributes.
using System;
using System.IO;

namespace UnityEngine {
	public static class Time {
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>Unscaled: the sum of the real durations of the frames run.</summary>
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float realSeconds) {
			frameCount++;
			realtimeSinceStartup += realSeconds;
			unscaledDeltaTime = realSeconds;
			deltaTime = realSeconds * timeScale;
			time += deltaTime;
		}

		internal static void Reset() {
			time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	public static class Input {
		internal static Vector3 position;
		internal static readonly bool[] held = new bool[3];
		static readonly bool[] s_now = new bool[3], s_last = new bool[3];

		public static Vector3 mousePosition { get { return position; } }
		public static bool GetMouseButton(int button) { return s_now[button]; }
		public static bool GetMouseButtonDown(int button) { return s_now[button] && !s_last[button]; }
		public static bool GetMouseButtonUp(int button) { return !s_now[button] && s_last[button]; }

		internal static void BeginFrame() {
			s_now.CopyTo(s_last, 0);
			held.CopyTo(s_now, 0);
		}

		internal static void Reset() {
			position = Vector3.zero;
			Array.Clear(held);
			Array.Clear(s_now);
			Array.Clear(s_last);
		}
	}

	public static class Screen {
		public static int width { get; internal set; } = 960;
		public static int height { get; internal set; } = 640;
	}

	public static class SystemInfo {
		public static DeviceType deviceType { get { return EngineHost.deviceType; } }
		public static string deviceName { get { return Environment.MachineName; } }
	}

	public static class Application {
		public static bool isEditor { get { return EngineHost.isEditor; } }
		/// <summary>The game runs whenever this engine runs it.</summary>
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get { return EngineHost.platform; } }
		public static NetworkReachability internetReachability { get { return EngineHost.internetReachability; } }
		public static string loadedLevelName { get; internal set; } = "";

		public static string persistentDataPath {
			get {
				Directory.CreateDirectory(EngineHost.persistentDataPath);
				return EngineHost.persistentDataPath;
			}
		}

		/// <summary>Destroys all objects not kept by DontDestroyOnLoad and builds the level the host registered.</summary>
		public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }
	}

	public static class Shader {
		public static int globalMaximumLOD { get; set; } = int.MaxValue;
	}

	public static class QualitySettings {
		static int s_level = 2;
		public static int GetQualityLevel() { return s_level; }
		public static void SetQualityLevel(int index) { s_level = index; }
	}

	/// <summary>The game centre: progress reports are recorded in EngineHost.reportedAchievements and succeed.</summary>
	public static class Social {
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			EngineHost.reportedAchievements[achievementID] = progress;
			if (callback != null)
				callback(true);
		}
	}

	/// <summary>Editor drawing aids; nothing is drawn.</summary>
	public static class Gizmos {
		public static Color color { get; set; }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public struct RaycastHit {
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	/// <summary>There is no physics world: a ray is tested against the box colliders of the active objects.</summary>
	public static class Physics {
		/// <summary>Every layer but Ignore Raycast (2).</summary>
		public const int DefaultRaycastLayers = ~(1 << 2);

		/// <summary>The nearest enabled collider the ray enters within maxDistance, on an active object of a layer in the mask.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			hitInfo = new RaycastHit();
			direction.Normalize();
			foreach (GameObject go in EngineHost.scene) {
				if (!go.activeInHierarchy || (layerMask & 1 << go.layer) == 0)
					continue;
				foreach (BoxCollider box in go.GetComponents<BoxCollider>()) {
					float distance = box.Enter(origin, direction);
					if (box.enabled && distance >= 0f && distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
						hitInfo = new RaycastHit { point = origin + direction * distance, distance = distance, collider = box };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public enum DeviceType { Handheld = 1, Desktop = 3 }

	public enum RuntimePlatform {
		WindowsPlayer = 2, IPhonePlayer = 8, Android = 11
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage {
		Chinese = 6, English = 10, German = 15, Japanese = 22, Russian = 30, Spanish = 34
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	/// <summary>GameObject.AddComponent adds the required component first when it is missing.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		internal readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
