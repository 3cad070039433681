using UnityEngine;

/// <summary>
/// A turret's muzzle flash: its renderers show for a moment after each shot.
/// </summary>
public class MuzzleFlash : MonoBehaviour {

	private const float FLASH_TIME = 0.05f;

	private Renderer[] flashRenderers;
	private float offTime;

	public bool IsOn { get; private set; }

	private void Awake() {
		flashRenderers = GetComponentsInChildren<Renderer>();
		SetVisible(false);
	}

	public void MuzzleOn() {
		offTime = Time.time + FLASH_TIME;
		SetVisible(true);
	}

	private void Update() {
		if (IsOn && Time.time >= offTime)
			SetVisible(false);
	}

	private void SetVisible(bool v) {
		IsOn = v;
		foreach (Renderer r in flashRenderers) {
			r.enabled = v;
		}
	}
}
