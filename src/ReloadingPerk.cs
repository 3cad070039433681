/// <summary>
/// Multiplies the reload speed of every weapon (WeaponInfo.LoadAttributes).
/// </summary>
public class ReloadingPerk : Perk {

	public float ReloadingSpeedMultiplier {
		get { return LevelMultiplier; }
	}
}
