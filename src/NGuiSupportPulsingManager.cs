using UnityEngine;

/// <summary>
/// Makes the HUD medkit and armor-kit buttons pulse while health or armor is low and the player
/// has that kit. On the match HUD; sets Instance in Awake.
/// </summary>
public class NGuiSupportPulsingManager : MonoBehaviour {

	public static NGuiSupportPulsingManager Instance { get; private set; }

	/// <summary>
	/// The buttons' pulse tweens (PingPong).
	/// </summary>
	public UITweener medkitPulse;
	public UITweener armorPulse;

	/// <summary>
	/// Pulsing starts below this fraction of the maximum.
	/// </summary>
	const float LOW_LEVEL = 0.5f;

	PlayerPreferences playerPreferences;
	SupportPreferences supportPreferences;

	void Awake() {
		Instance = this;
	}

	void Start() {
		GameObject gameSettings = GameObject.Find("GameSettings");
		playerPreferences = gameSettings.GetComponent<PlayerPreferences>();
		supportPreferences = gameSettings.GetComponent<SupportPreferences>();
	}

	void OnDestroy() {
		if (Instance == this) Instance = null;
	}

	public bool IsMedkitPulsing { get; private set; }
	public bool IsArmorPulsing { get; private set; }

	public void TryActivatePulsingOfMedkit() {
		if (!IsMedkitPulsing && HasSupport(SupportType.medkit)
			&& playerPreferences.GetCurrentHealth() < playerPreferences.GetMaxHealth() * LOW_LEVEL) {
			IsMedkitPulsing = SetPulse(medkitPulse, true);
		}
	}

	public void TryDeactivatePulsingOfMedkit() {
		if (IsMedkitPulsing) {
			IsMedkitPulsing = SetPulse(medkitPulse, false);
		}
	}

	public void TryActivatePulsingOfArmor() {
		if (!IsArmorPulsing && HasSupport(SupportType.armorkit)
			&& playerPreferences.GetCurrentArmor() < playerPreferences.GetMaxArmor() * LOW_LEVEL) {
			IsArmorPulsing = SetPulse(armorPulse, true);
		}
	}

	public void TryDeactivatePulsingOfArmor() {
		if (IsArmorPulsing) {
			IsArmorPulsing = SetPulse(armorPulse, false);
		}
	}

	bool HasSupport(SupportType type) {
		return supportPreferences.Supports[supportPreferences.GetSupportIndex(type)].count > 0;
	}

	/// <summary>
	/// Starts the pulse from its beginning, or stops it back at its beginning.
	/// </summary>
	bool SetPulse(UITweener pulse, bool on) {
		pulse.ResetToBeginning();
		if (on) {
			pulse.PlayForward();
		} else {
			pulse.enabled = false;
		}
		return on;
	}
}
