/*
 * Weapon-selection pop-up built on NGuiBasicWindow that lists equippable weapons in a grid, pauses
 * the game while open and equips the chosen weapon to slot 0. Init must run first to build the
 * grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class NGuiSelectWeapons : NGuiBasicWindow {

	WeaponPreferences weaponPreferences;
	GameObject grid;

	List<NGuiSelectWeapon> selectWeapons;

	public GameObject selectWeaponPrefab;

	GameManager gameManager;

	public void Init() {

		base.Init();

		selectWeapons = new List<NGuiSelectWeapon>();
		myTransform = transform;

		grid = myTransform.Find("Background/ScrollView/Grid").gameObject;

		gameManager = GameObject.FindGameObjectWithTag("GameMaster")
			.GetComponent<GameManager>();
		weaponPreferences = GameObject.FindGameObjectWithTag("GameSettings")
				.GetComponent<WeaponPreferences>();
		
		foreach (WeaponState ws in weaponPreferences.settings) {
			// Only weapons whose state is neither locked nor unlocked get an entry.
			if (ws.weaponState != EquipState.locked && ws.weaponState != EquipState.unlocked) {
				GameObject go = NGUITools.AddChild(grid, selectWeaponPrefab);
				
				go.GetComponent<NGuiSelectWeapon>()
					.SetSelectWeapon(ws.GetInfo().weaponID);
				
				selectWeapons.Add(go.GetComponent<NGuiSelectWeapon>());
			}
		}

		grid.GetComponent<UIGrid>().Reposition();
	}

	public void Activate() {

		base.Activate();

		// Time.timeScale is set to 0 on open and back to 1 on close, and gameManager.PauseGame is
		// called in both cases.
		ScaleTime(0);
		gameManager.PauseGame();
	}

	public void Deactivate() {

		base.Deactivate();

		ScaleTime(1);
		gameManager.PauseGame();
	}

	public void ActiveSelectedWeapon(WeaponID weaponID) {

		foreach (NGuiSelectWeapon sw in selectWeapons) {
			if (sw.WeaponID == weaponID) {

				sw.SelectWeaponVisual();

				weaponPreferences.EquipWeaponToSlot(0, weaponID, true);
				weaponPreferences.LoadEquippedWeaponTextures();

				break;
			}
		}
	}

	public void DeactiveSelectedWeapon() {

		// Only the first selected entry is cleared and closes the window; if none is selected the
		// window stays open.
		foreach (NGuiSelectWeapon sw in selectWeapons) {

			if (sw.IsSelected) {

				sw.DeselectWeaponVisual();
				Deactivate();
				break;
			}
		}
	}

	void ScaleTime(float scale) {
		Time.timeScale = scale;
	}
}
