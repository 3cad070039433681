using UnityEngine;

/// <summary>
/// Class as container for currency data to use in UI elements.
/// </summary>
public class NGuiCurrency : MonoBehaviour {

	/// <summary>
	/// The currency.
	/// </summary>
	[HideInInspector]
	public Currency currency;
	/// <summary>
	/// The value of the currency.
	/// </summary>
	[HideInInspector]
	public int value;
	/// <summary>
	/// Currency icon.
	/// </summary>
	public UISprite icon;
	/// <summary>
	/// Currency glow.
	/// </summary>
	public UISprite glow;
	/// <summary>
	/// Currency label.
	/// </summary>
	public UILabel label;

	/// <summary>
	/// Color for currency bucks.
	/// </summary>
	public Color colorCurrencyBucks;
	/// <summary>
	/// Color for currency bucks glow.
	/// </summary>
	public Color colorCurrencyBucksGlow;
	/// <summary>
	/// Color for currency OM.
	/// </summary>
	public Color colorCurrencyOM;
	/// <summary>
	/// Color for currency OM glow.
	/// </summary>
	public Color colorCurrencyOMGlow;

	/// <summary>
	/// Sets the currency.
	/// </summary>
	/// <param name="currency">The currency of this container.</param>
	/// <param name="value">The currency value.</param>
	public void SetCurrency(Currency currency, int value) {
		// The raw value is kept for callers; only the label gets the formatted text.
		this.currency = currency;
		this.value = value;

		// Any currency other than BUCKS gets the OM icon and colours.
		if (currency == Currency.bucks) {
			icon.spriteName = "currencyCash";
			glow.color = colorCurrencyBucksGlow;
			label.color = colorCurrencyBucks;
		} else {
			icon.spriteName = "currencyOm";
			glow.color = colorCurrencyOMGlow;
			label.color = colorCurrencyOM;
		}

		// The label text is set after the colours, and only from the value passed in.
		label.text = Functions.GetCurrencyFormat(value);
	}
}
