// Stand-in for the Unity engine: AudioSource (no sound output), Animator, ParticleSystem, colliders.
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

	public class BoxCollider : Collider {
	}
}
