// Stand-in for the Unity engine: Random (one generator with a settable seed).
namespace UnityEngine {
	public static class Random {
		static int s_seed = System.Environment.TickCount;
		static System.Random s_rng = new System.Random(s_seed);

		public static int seed {
			get { return s_seed; }
			set { s_seed = value; s_rng = new System.Random(value); }
		}

		/// <summary>Between 0 and 1, both inclusive.</summary>
		public static float value { get { return (float)(s_rng.Next(0, 16777217) / 16777216.0); } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		/// <summary>max is exclusive; returns min when max &lt;= min.</summary>
		public static int Range(int min, int max) { return max > min ? s_rng.Next(min, max) : min; }

		public static Vector3 insideUnitSphere {
			get {
				while (true) {
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f)
						return v;
				}
			}
		}
	}
}
