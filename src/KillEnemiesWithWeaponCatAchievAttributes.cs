/// <summary>
/// Holds the settings of a kill-count achievement limited to one weapon category.
/// </summary>
public class KillEnemiesWithWeaponCatAchievAttributes : IntCountAchievAttributes {
	public WeaponCategory weaponCategory;

	public KillEnemiesWithWeaponCatAchievAttributes (Achievement.Type type) : base (type) {}
}
