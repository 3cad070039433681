using UnityEngine;

/// <summary>
/// One weapon entry of the NGuiSelectWeapons picker: shows the weapon's name and a selection mark.
/// A click chooses the weapon in the picker above it.
/// </summary>
public class NGuiSelectWeapon : MonoBehaviour {

	public UILabel weaponName;
	public GameObject selectedMark;

	public WeaponID WeaponID { get; private set; }
	public bool IsSelected { get; private set; }

	public void SetSelectWeapon(WeaponID weaponID) {
		WeaponID = weaponID;
		weaponName.text = GameObject.FindGameObjectWithTag("GameSettings").GetComponent<WeaponPreferences>().GetWeaponName(weaponID);
		DeselectWeaponVisual();
	}

	/// <summary>
	/// Only one entry is selected at a time, so the other entries of the grid are deselected.
	/// </summary>
	public void SelectWeaponVisual() {
		foreach (Transform sibling in transform.parent) {
			NGuiSelectWeapon other = sibling.GetComponent<NGuiSelectWeapon>();
			if (other != null && other != this)
				other.DeselectWeaponVisual();
		}
		IsSelected = true;
		NGUITools.SetActive(selectedMark, true);
	}

	public void DeselectWeaponVisual() {
		IsSelected = false;
		NGUITools.SetActive(selectedMark, false);
	}

	void OnClick() {
		for (Transform t = transform.parent; t != null; t = t.parent) {
			NGuiSelectWeapons picker = t.GetComponent<NGuiSelectWeapons>();
			if (picker != null) {
				picker.ActiveSelectedWeapon(WeaponID);
				return;
			}
		}
	}
}
