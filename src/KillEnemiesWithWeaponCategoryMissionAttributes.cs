/// <summary>
/// Kill count enemies with a weapon of the given category.
/// </summary>
public class KillEnemiesWithWeaponCategoryMissionAttributes : IntCountMissionAttributes {
	public WeaponCategory weaponCategory;

	public KillEnemiesWithWeaponCategoryMissionAttributes (MissionType type) : base (type) {}
}
