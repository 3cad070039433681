using UnityEngine;

/// <summary>
/// The rank table, on the GameSettings object. requiredXP is a running total: rankSettings[r] holds
/// the XP at which rank r is left, and the reward and supports paid when it is.
/// </summary>
public class RankPreferences : MonoBehaviour {

	public RankSettings[] rankSettings;

	[System.Serializable]
	public class RankSettings {
		public int requiredXP;
		public Currency currency;
		public int reward;
		public SupportsForRank[] supportsForRank = new SupportsForRank[0];

		[System.Serializable]
		public class SupportsForRank {
			public SupportType support;
			public int count;
		}
	}
}
