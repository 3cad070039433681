using UnityEngine;

/// <summary>
/// On a weapon prefab; shopPrefab carries the weapon's WeaponShopAttributes.
/// </summary>
public class WeaponBasic : MonoBehaviour {
	public Transform shopPrefab;
}
