/// <summary>
/// Multiplies the hand and aim accuracy of every weapon (WeaponInfo.LoadAttributes).
/// </summary>
public class AccuracyPerk : Perk {

	public float AccuracyMultiplier {
		get { return LevelMultiplier; }
	}
}
