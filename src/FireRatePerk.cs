/// <summary>
/// Multiplies the fire rate of every weapon (WeaponInfo.LoadAttributes).
/// </summary>
public class FireRatePerk : Perk {

	public float FireRateMultiplier {
		get { return LevelMultiplier; }
	}
}
