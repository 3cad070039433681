/// <summary>
/// One armor of the armory: its attributes, its shop state and its delivery timer.
/// </summary>
[System.Serializable]
public class Armor {

	/// <summary>
	/// The armor kinds; the name key of a kind is "armor_" + (value + 1).
	/// </summary>
	public enum Type {
		armor_1,
		armor_2
	}

	public ArmorAttributes attributes;
	public EquipState equipState;

	/// <summary>
	/// Runs while the armor is delivering.
	/// </summary>
	[System.NonSerialized]
	public WaitingTimer timer = new WaitingTimer();

	/// <summary>
	/// The player's own attributes, set by ArmorPreferences.
	/// </summary>
	[System.NonSerialized]
	public ArmorAttributes basicAttributes;

	public ArmorAttributes ArmorAttributes {
		get { return attributes; }
	}

	public EquipState EquipState {
		get { return equipState; }
		set { equipState = value; }
	}

	/// <summary>
	/// What the player has wearing this armor: the player's own attributes plus the armor's.
	/// </summary>
	public ArmorAttributes TotalArmorAttributes {
		get { return basicAttributes + attributes; }
	}
}
