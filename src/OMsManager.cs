using UnityEngine;

/// <summary>
/// Keeps the OM a match paid besides the score (rank rewards, daily reward) for the level summary.
/// On the object tagged "OMsManager".
/// </summary>
public class OMsManager : MonoBehaviour {

	public int RankOMs { get; private set; }
	public int DailyRewardOMs { get; private set; }

	/// <summary>
	/// Pays a rank reward to the player, also during the tutorial, and keeps it for the summary.
	/// </summary>
	public void AddRankOMs(int oms) {
		GameObject.FindWithTag("GameSettings").GetComponent<PlayerPreferences>().AddOM(oms, true);
		RankOMs += oms;
	}

	/// <summary>
	/// Only keeps the amount: PlayerPreferences.GetDailyBonus pays it itself.
	/// </summary>
	public void AddDailyRewardOMs(int oms) {
		DailyRewardOMs += oms;
	}
}
