/// <summary>
/// Kill count enemies with the given weapon.
/// </summary>
public class KillEnemiesWithSpeficitGunMissionAttributes : IntCountMissionAttributes {
	public WeaponID weapon;

	public KillEnemiesWithSpeficitGunMissionAttributes (MissionType type) : base (type) {}
}
