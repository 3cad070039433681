using System.Globalization;
using UnityEngine;

/// <summary>
/// Helpers shared by the game's scripts.
/// </summary>
public static class Functions
{
	/// <summary>
	/// The amount with thousands separators, e.g. 10000 gives "10,000".
	/// </summary>
	public static string GetCurrencyFormat(this int value)
	{
		return value.ToString("#,0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Sets the layer of the object and of all its children.
	/// </summary>
	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform) {
			SetLayer(child.gameObject, layer);
		}
	}

	/// <summary>
	/// The developers' debug prints (MK, Tom, Evvetor) go to the console.
	/// </summary>
	public static void MK(string message)
	{
		MonoBehaviour.print(message);
	}

	public static void Tom(string message)
	{
		MonoBehaviour.print(message);
	}

	public static void EvvetorLog(string message)
	{
		MonoBehaviour.print(message);
	}
}
