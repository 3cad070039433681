// Stand-in for the Unity engine: Keyframe and AnimationCurve (Hermite interpolation, clamped ends).
using System.Collections.Generic;

namespace UnityEngine {
	public struct Keyframe {
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value, float inTangent, float outTangent) {
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	public class AnimationCurve {
		readonly List<Keyframe> m_keys = new List<Keyframe>();

		public AnimationCurve(params Keyframe[] keys) {
			foreach (Keyframe k in keys)
				AddKey(k);
		}

		/// <summary>Inserts the key in time order; returns its index, or -1 if a key already has that time.</summary>
		public int AddKey(Keyframe key) {
			int i = 0;
			while (i < m_keys.Count && m_keys[i].time < key.time)
				i++;
			if (i < m_keys.Count && m_keys[i].time == key.time)
				return -1;
			m_keys.Insert(i, key);
			return i;
		}

		public float Evaluate(float time) {
			int n = m_keys.Count;
			if (n == 0)
				return 0f;
			// Times outside the keys always give the end keys' values in this stub. Unity does so
			// only under its default clamp wrap modes, and can also loop or ping-pong.
			if (time <= m_keys[0].time)
				return m_keys[0].value;
			if (time >= m_keys[n - 1].time)
				return m_keys[n - 1].value;
			int i = 1;
			while (m_keys[i].time < time)
				i++;
			Keyframe k0 = m_keys[i - 1], k1 = m_keys[i];
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
				return k0.value;
			float dt = k1.time - k0.time;
			float t = (time - k0.time) / dt;
			float t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * k0.outTangent * dt
				+ (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * k1.inTangent * dt;
		}
	}
}
