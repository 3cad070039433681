using UnityEngine;

/// <summary>
/// Completes the achievements whose target the player has reached, pays their reward and xp and
/// announces them. On the object tagged "AchievementManager".
/// </summary>
public class AchievementManager : MonoBehaviour {

	PlayerPreferences playerPreferences;
	AchievementPreferences achievementPreferences;

	void Start() {
		GameObject gameSettings = GameObject.Find("GameSettings");
		playerPreferences = gameSettings.GetComponent<PlayerPreferences>();
		achievementPreferences = gameSettings.GetComponent<AchievementPreferences>();
	}

	public void CheckMoney() {
		Check(Achievement.Type.Money, playerPreferences.TotalBucks);
	}

	public void CheckCollectStars() {
		Check(Achievement.Type.CollectStars, playerPreferences.StarsCount);
	}

	public void CheckRank() {
		Check(Achievement.Type.Rank, playerPreferences.CurrentRank);
	}

	/// <summary>
	/// An achievement is marked completed before it pays, so a reward that triggers the same check
	/// again does not complete it twice.
	/// </summary>
	void Check(Achievement.Type type, int reached) {
		foreach (Achievement achievement in achievementPreferences.achievements) {
			if (achievement.IsCompleted || achievement.GetType() != type) continue;
			if (reached < (achievement.AchievementAttributes as IntCountAchievAttributes).count) continue;

			achievement.IsCompleted = true;
			Social.ReportProgress(achievementPreferences.GetAchievementGCID(achievement), 100.0, success => { });
			AchievementAttributes attributes = achievement.AchievementAttributes;
			if (attributes.currency == Currency.bucks) {
				playerPreferences.AddBucks(attributes.reward);
			} else {
				playerPreferences.AddOM(attributes.reward, true);
			}
			playerPreferences.AddXP(attributes.xp, true);

			// Achievements completed outside a match (no notification manager there) are not announced.
			GameObject notifications = GameObject.FindWithTag("InGameNotificationManager");
			if (notifications != null) {
				notifications.GetComponent<InGameNotificationManager>().AddAchievementNotification(achievement);
			}
		}
	}
}
