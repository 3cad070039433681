using UnityEngine;

/// <summary>
/// The player's perks, on the GameSettings object; each perk is a Perk component on this object.
/// </summary>
public class PerkPreferences : MonoBehaviour {

	/// <summary>
	/// The perk of that type, null when there is none.
	/// </summary>
	public Perk GetPerk(PerkType type) {
		foreach (Perk perk in GetComponents<Perk>()) {
			if (perk.type == type) return perk;
		}
		return null;
	}
}
