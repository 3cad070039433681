using UnityEngine;

/// <summary>
/// The armory: every armor with its state, on the GameSettings object. The equipped armor gives the
/// player's maximum health and armor (PlayerPreferences.RefreshArmorData).
/// </summary>
public class ArmorPreferences : MonoBehaviour {

	/// <summary>
	/// The player's attributes without armor.
	/// </summary>
	public ArmorAttributes basicAttributes;
	public Armor[] armors;

	void Awake() {
		foreach (Armor armor in armors) {
			armor.basicAttributes = basicAttributes;
			if (armor.ArmorAttributes.defaultBought && armor.EquipState < EquipState.bought) {
				armor.EquipState = EquipState.bought;
			}
		}
	}

	public Armor[] GetArmors {
		get { return armors; }
	}

	/// <summary>
	/// The equipped armor; the first armor while none is equipped.
	/// </summary>
	public Armor CurrentArmor {
		get {
			foreach (Armor armor in armors) {
				if (armor.EquipState == EquipState.equipped) return armor;
			}
			return armors[0];
		}
	}

	public string GetArmorName(Armor.Type type) {
		return Localization.Get("armor_" + ((int)type + 1));
	}

	public string[] GetArmorNames() {
		string[] names = new string[armors.Length];
		for (int i = 0; i < armors.Length; i++) {
			names[i] = armors[i].ArmorAttributes.name;
		}
		return names;
	}
}
