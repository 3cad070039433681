using UnityEngine;

/// <summary>
/// Settings of the armory's detail view: the price colours per currency and whether dragging may
/// turn the armor model.
/// </summary>
[System.Serializable]
public class ArmorSubPreview {

	public Color colorCurrencyBucks;
	public Color colorCurrencyGlowBucks;
	public Color colorCurrencyOM;
	public Color colorCurrencyGlowOM;

	public bool AllowArmorRotation { get; set; }
}
