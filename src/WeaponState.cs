using UnityEngine;

/// <summary>
/// The player's state of one weapon of WeaponPreferences (same index as weaponsPrefabs).
/// </summary>
[System.Serializable]
public class WeaponState {
	public EquipState weaponState;

	/// <summary>
	/// The slot the weapon is equipped in, -1 when none.
	/// </summary>
	public int slot = -1;

	[System.NonSerialized]
	public Transform prefab;
	WeaponInfo info;

	/// <summary>
	/// The weapon's shop values with the perks applied, made on first use.
	/// </summary>
	public WeaponInfo GetInfo() {
		if (info == null) {
			info = new WeaponInfo(prefab);
		}
		return info;
	}
}
