// Stand-in for the Unity engine: AudioSource (no sound output), Animator, ParticleSystem, colliders (BoxCollider: a box Physics.Raycast tests).
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioSource : Behaviour {
		bool m_played;
		// Real time at which the (delayed) clip ends.
		float m_end;

		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }

		/// <summary>As in Unity, true from PlayDelayed on (the delay included) until the clip's length at the pitch then set has
		/// passed; a looping source keeps playing.</summary>
		public bool isPlaying { get { return m_played && clip != null && (loop || Time.realtimeSinceStartup < m_end); } }

		public void PlayDelayed(float delay) {
			m_played = true;
			m_end = Time.realtimeSinceStartup + delay + (clip != null && pitch > 0f ? clip.length / pitch : 0f);
		}

		public void Play() { PlayDelayed(0f); }
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, int> m_integers = new Dictionary<string, int>();
		public void SetInteger(string name, int value) { m_integers[name] = value; }
	}

	public struct AnimatorStateInfo {
	}

	public class ParticleSystem : Component {
		public float emissionRate { get; set; } = 10f;
		public float playbackSpeed { get; set; } = 1f;
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
	}

	/// <summary>A box of the given size around center, in its object's space (moved, turned and scaled with it).</summary>
	public class BoxCollider : Collider {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		/// <summary>How far along the ray (direction of length 1) it enters the box; -1 when it misses it or starts inside.</summary>
		internal float Enter(Vector3 origin, Vector3 direction) {
			Vector3 o = transform.InverseTransformPoint(origin);
			Vector3 d = transform.InverseTransformPoint(origin + direction) - o;
			o -= center;
			float[] from = { o.x, o.y, o.z }, along = { d.x, d.y, d.z }, half = { size.x / 2f, size.y / 2f, size.z / 2f };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				if (along[i] == 0f) {
					if (Mathf.Abs(from[i]) > half[i])
						return -1f;
					continue;
				}
				float a = (-half[i] - from[i]) / along[i], b = (half[i] - from[i]) / along[i];
				near = Mathf.Max(near, Mathf.Min(a, b));
				far = Mathf.Min(far, Mathf.Max(a, b));
			}
			return near >= 0f && near <= far ? near : -1f;
		}
	}
}
