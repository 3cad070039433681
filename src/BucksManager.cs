using UnityEngine;

/// <summary>
/// Keeps the bucks a match paid besides the score (rank rewards, daily reward) for the level
/// summary. On the object tagged "BucksManager"; PlayerPreferences resets it for each match.
/// </summary>
public class BucksManager : MonoBehaviour {

	public int RankBucks { get; private set; }
	public int DailyRewardBucks { get; private set; }

	/// <summary>
	/// Pays a rank reward to the player and keeps it for the summary.
	/// </summary>
	public void AddRankBucks(int bucks) {
		GameObject.FindWithTag("GameSettings").GetComponent<PlayerPreferences>().AddBucks(bucks);
		RankBucks += bucks;
	}

	/// <summary>
	/// Only keeps the amount: PlayerPreferences.GetDailyBonus pays it itself.
	/// </summary>
	public void AddDailyRewardBucks(int bucks) {
		DailyRewardBucks += bucks;
	}

	public void ResetBucksManager() {
		RankBucks = 0;
		DailyRewardBucks = 0;
	}
}
