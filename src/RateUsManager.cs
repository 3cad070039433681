using System;

/// <summary>
/// When to ask the player to rate the game: not before waitingTime hours have passed since the last
/// request, and right after a rank-up. A plain object made on first use.
/// </summary>
public class RateUsManager {

	static RateUsManager instance;

	public static RateUsManager Instance {
		get {
			if (instance == null) {
				instance = new RateUsManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// Hours between two requests.
	/// </summary>
	public float waitingTime = 24f;

	/// <summary>
	/// Set by PlayerPreferences.AddXP on a rank-up.
	/// </summary>
	public bool JustRanked { get; set; }

	/// <summary>
	/// The saved rate-us state of the profile (PlayerState.rateUs).
	/// </summary>
	[Serializable]
	public class RateUs {
		public bool ratedUs;
		public int rateShowingCount;
		public DateTime lastRateShowingTime;
	}
}
