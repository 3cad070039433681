using UnityEngine;

/// <summary>
/// Reports achievements to the platform's game centre through Social. A plain object made on first
/// use, so it works in every scene.
/// </summary>
public class GCAchievements {

	static GCAchievements instance;

	public static GCAchievements Instance {
		get {
			if (instance == null) {
				instance = new GCAchievements();
			}
			return instance;
		}
	}

	/// <summary>
	/// Reports as done every BuyWeapon achievement whose weapon the player owns (bought, delivered
	/// or equipped).
	/// </summary>
	public void ShowWeaponsInGCAchivements() {
		GameObject gameSettings = GameObject.FindWithTag("GameSettings");
		AchievementPreferences achievementPreferences = gameSettings.GetComponent<AchievementPreferences>();
		WeaponPreferences weaponPreferences = gameSettings.GetComponent<WeaponPreferences>();

		foreach (Achievement achievement in achievementPreferences.achievements) {
			if (achievement.GetType() != Achievement.Type.BuyWeapon) continue;

			EquipState state = weaponPreferences.GetWeaponState((achievement.AchievementAttributes as BuyWeaponAchievAttributes).weapon);
			if (state != EquipState.bought && state != EquipState.delivered && state != EquipState.equipped) continue;

			Social.ReportProgress(achievementPreferences.GetAchievementGCID(achievement), 100.0, success => { });
		}
	}
}
