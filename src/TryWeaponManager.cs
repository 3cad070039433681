using UnityEngine;

/// <summary>
/// Picks the weapon a try-weapon level lets the player try: the locked weapon with the lowest
/// required rank, the next one the player can get. On the GameSettings object.
/// </summary>
public class TryWeaponManager : MonoBehaviour {

	/// <summary>
	/// The weapon's index in WeaponPreferences, -1 when no weapon is left to try.
	/// </summary>
	public int ShowTryWeapon() {
		WeaponPreferences weaponPreferences = GetComponent<WeaponPreferences>();
		TryWeaponInfo next = new TryWeaponInfo { weaponIndex = -1 };

		for (int i = 0; i < weaponPreferences.settings.Count; i++) {
			if (weaponPreferences.settings[i].weaponState != EquipState.locked) continue;

			int rank = weaponPreferences.GetShopAttributes(i).requiredRank;
			if (next.weaponIndex == -1 || rank < next.weaponRank) {
				next = new TryWeaponInfo { weaponIndex = i, weaponRank = rank };
			}
		}
		return next.weaponIndex;
	}
}
