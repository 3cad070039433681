using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The in-game HUD root, on the object "NGUI_Game" next to its UIRoot. It sets up its widgets when the
/// level starts, creates the enemy locators under itself and keeps them on their enemies, places health
/// bars and shows or hides the HUD.
/// </summary>
public class NGuiGameManager : MonoBehaviour {

	public enum EnemyScoreTextStyle {
		Borderlands_orig,
		Borderlands_Fontana,
		Borderlands_Fontana2,
		Fontana3Quick,
		SvisleNahoru,
		SvisleNahoru2,
		SvisleNahoru3
	}

	public NGuiInGameNotification nguiInGameNotification;
	public NGuiKillsCombo nGuiKillsCombo;
	/// <summary>
	/// The change-weapon button; its selectWeapons is the weapon picker it opens.
	/// </summary>
	public NGuiChangeWeapon nGuiChangeWeapon;
	public NGuiFader nGuiFader;
	public NGuiBulletsCount nGuiBulletsCount;
	public NGuiInGameTutorial nGuiInGameTutorial;

	/// <summary>
	/// Carries NGuiEnemyLocator with its pointer and airstrike pointer objects.
	/// </summary>
	public GameObject enemyLocatorPrefab;
	/// <summary>
	/// HUD parts that SetVisibilityGui switches (the aim button is kept apart).
	/// </summary>
	public GameObject[] guiElements;
	public GameObject aimButton;

	class Locator {
		public NGuiEnemyLocator view;
		public Transform anchor;
		public Camera camera;
	}

	List<Locator> locators = new List<Locator>();
	UIRoot root;

	bool guiVisible = true;
	bool previousGuiVisible = true;
	bool aimButtonVisible;

	void Awake() {
		root = GetComponent<UIRoot>();
		aimButtonVisible = aimButton.activeSelf;
	}

	/// <summary>
	/// The level starts: each widget finds its parts once, the weapon picker before the button that opens it
	/// (no widget's Init reads another's state).
	/// </summary>
	void Start() {
		nGuiChangeWeapon.selectWeapons.Init();
		nGuiChangeWeapon.Init();
		nGuiFader.Init();
		nGuiBulletsCount.Init();
		nGuiKillsCombo.Init();
		nGuiInGameTutorial.Init();
	}

	public GameObject CreateEnemyLocator(EnemyLocator enemyLocator, Transform target, Camera cam) {
		GameObject go = NGUITools.AddChild(gameObject, enemyLocatorPrefab);
		Locator locator = new Locator();
		locator.view = go.GetComponent<NGuiEnemyLocator>();
		locator.view.enemyLocator = enemyLocator;
		locator.anchor = target;
		locator.camera = cam;
		locators.Add(locator);
		return go;
	}

	/// <summary>
	/// From now on the locator follows the given head instead of the enemy's root.
	/// </summary>
	public void SetEnemyLocatorAnchor(GameObject locatorObject, Transform head) {
		foreach (Locator locator in locators) {
			if (locator.view.gameObject == locatorObject)
				locator.anchor = head;
		}
	}

	/// <summary>
	/// Shown locators sit at their anchor's screen place, clamped to the screen, with the airstrike or
	/// plain pointer; a locator whose enemy is gone is destroyed.
	/// </summary>
	void LateUpdate() {
		for (int i = locators.Count - 1; i >= 0; i--) {
			Locator locator = locators[i];
			if (locator.anchor == null || locator.view == null) {
				if (locator.view != null)
					Destroy(locator.view.gameObject);
				locators.RemoveAt(i);
				continue;
			}
			if (!locator.view.gameObject.activeSelf)
				continue;

			Vector3 screenPos = locator.camera.WorldToScreenPoint(locator.anchor.position);
			screenPos.x = Mathf.Clamp(screenPos.x, 0, Screen.width);
			screenPos.y = Mathf.Clamp(screenPos.y, 0, Screen.height);
			locator.view.transform.localPosition = ScreenToGui(screenPos);

			bool airstrike = locator.view.enemyLocator.IsAirstrikeLocator;
			if (airstrike != locator.view.airstrikePointer.activeSelf) {
				if (airstrike)
					locator.view.ActivateAirstrikePointer();
				else
					NGUITools.SetActive(locator.view.airstrikePointer, false);
				NGUITools.SetActive(locator.view.pointer, !airstrike);
			}
		}
	}

	/// <summary>
	/// The bar is a child of the point above its enemy; it is moved to that point's place on the
	/// HUD and is not drawn while the point is behind the main camera.
	/// </summary>
	public void UpdateHealthBarPosition(Transform healthBar, UIWidget widget) {
		Vector3 screenPos = Camera.main.WorldToScreenPoint(healthBar.parent.position);
		widget.enabled = screenPos.z > 0;
		healthBar.position = transform.TransformPoint(ScreenToGui(screenPos));
	}

	/// <summary>
	/// Screen pixels to HUD units around the screen centre (the UIRoot's active height spans the
	/// screen height).
	/// </summary>
	Vector3 ScreenToGui(Vector3 screenPos) {
		float unitsPerPixel = (float)root.activeHeight / Screen.height;
		return new Vector3((screenPos.x - Screen.width * 0.5f) * unitsPerPixel, (screenPos.y - Screen.height * 0.5f) * unitsPerPixel, 0f);
	}

	/// <summary>
	/// Remembers the visibility it replaces, for SetPreviousVisibilityGui.
	/// </summary>
	public void SetVisibilityGui(bool visible) {
		if (visible != guiVisible)
			previousGuiVisible = guiVisible;
		guiVisible = visible;
		foreach (GameObject element in guiElements)
			NGUITools.SetActive(element, visible);
		NGUITools.SetActive(aimButton, visible && aimButtonVisible);
	}

	public void SetPreviousVisibilityGui() {
		SetVisibilityGui(previousGuiVisible);
	}

	/// <summary>
	/// The aim button shows only while the rest of the HUD is visible too.
	/// </summary>
	public void SetVisibilityAimButton(bool visible) {
		aimButtonVisible = visible;
		NGUITools.SetActive(aimButton, visible && guiVisible);
	}
}
