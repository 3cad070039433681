/// <summary>
/// Upgrade the given armor.
/// </summary>
public class UpgradedArmorMissionAttributes : MissionAttributes {
	public Armor.Type type;

	public UpgradedArmorMissionAttributes (MissionType type) : base (type) {}
}
