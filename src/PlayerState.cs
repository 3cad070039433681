using UnityEngine;

/// <summary>
/// The player's profile counters, edited in the inspector of PlayerPreferences and copied to and
/// from the save by PlayerPreferences.SaveData and LoadData.
/// </summary>
[System.Serializable]
public class PlayerState {
	public int bucksCount;
	public int OMCount;
	public int totalBucks;
	public int levelBucks;
	public int levelOM;
	public int currentXP;
	public int levelXP;
	public int xpNeeded;
	public int currentRank;
	public int starsCount;
	public int levelStarsCount;
	public int deadEnemies;
	public int deathsInRow;
	public int aftermatchNoTip;
	public float curHealth;
	public float curArmor;
	public bool omgRain;
	public RateUsManager.RateUs rateUs;
	public RegisterNotificationManager.RegisterNotification registerNotification;

	/// <summary>
	/// With ISDEBUG, LoadData takes the debug values instead of the saved ones.
	/// </summary>
	public bool ISDEBUG;
	public int debugBucks;
	public int debugOM;
	public int debugRank;
	public int debugStarsCount;
	public bool debugTutorialActive;

	/// <summary>
	/// Starts the player with full health and armor as the player prefab's attributes give them.
	/// </summary>
	public void InitUpgrades(Transform playerPrefab) {
		PlayerAttributes attributes = playerPrefab.GetComponent<PlayerAttributes>();
		curHealth = attributes.maxHealth;
		curArmor = attributes.maxArmor;
	}
}
