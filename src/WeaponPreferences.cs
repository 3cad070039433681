using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's weapons, on the GameSettings object: settings[i] is the state of weaponsPrefabs[i].
/// </summary>
public class WeaponPreferences : MonoBehaviour {

	public Transform[] weaponsPrefabs;
	public List<WeaponState> settings = new List<WeaponState>();

	void Awake() {
		for (int i = 0; i < weaponsPrefabs.Length; i++) {
			if (i == settings.Count) settings.Add(new WeaponState());
			settings[i].prefab = weaponsPrefabs[i];
		}
	}

	public WeaponShopAttributes GetShopAttributes(int index) {
		return weaponsPrefabs[index].GetComponent<WeaponBasic>().shopPrefab.GetComponent<WeaponShopAttributes>();
	}

	/// <summary>
	/// Index of the weapon in weaponsPrefabs and settings, -1 when it is not there.
	/// </summary>
	public int GetWeaponIndex(WeaponID weaponID) {
		for (int i = 0; i < weaponsPrefabs.Length; i++) {
			if (GetShopAttributes(i).weaponID == weaponID) return i;
		}
		return -1;
	}

	/// <summary>
	/// A weapon the player does not have in the list counts as locked.
	/// </summary>
	public EquipState GetWeaponState(WeaponID weaponID) {
		int index = GetWeaponIndex(weaponID);
		return index < 0 ? EquipState.locked : settings[index].weaponState;
	}

	public string GetWeaponName(WeaponID weaponID) {
		return GetShopAttributes(GetWeaponIndex(weaponID)).weaponName;
	}

	/// <summary>
	/// equip true puts the weapon into the slot, and the weapon that was there back to delivered;
	/// false takes the weapon out of the slot.
	/// </summary>
	public void EquipWeaponToSlot(int slot, WeaponID weaponID, bool equip) {
		WeaponState weapon = settings[GetWeaponIndex(weaponID)];
		if (!equip) {
			if (weapon.slot == slot) Unequip(weapon);
			return;
		}
		foreach (WeaponState ws in settings) {
			if (ws.slot == slot) Unequip(ws);
		}
		weapon.slot = slot;
		weapon.weaponState = EquipState.equipped;
	}

	void Unequip(WeaponState weapon) {
		weapon.slot = -1;
		weapon.weaponState = EquipState.delivered;
	}

	/// <summary>
	/// Loads the textures of the equipped weapons that are not loaded yet.
	/// </summary>
	public void LoadEquippedWeaponTextures() {
		for (int i = 0; i < settings.Count; i++) {
			if (settings[i].weaponState != EquipState.equipped) continue;
			foreach (TexturesLoader loader in weaponsPrefabs[i].gameObject.GetComponentsInChildren<TexturesLoader>(true)) {
				if (!loader.isLoaded) loader.LoadTextures();
			}
		}
	}
}
