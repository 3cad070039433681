using UnityEngine;

/// <summary>
/// The shop values of a weapon, on its shop prefab; WeaponInfo copies them and applies the perks.
/// </summary>
public class WeaponShopAttributes : MonoBehaviour {
	public WeaponID weaponID;
	public string weaponName = "Weapon";
	public string bundleName;
	public WeaponType weaponType;
	public WeaponSlotType weaponSlot;
	public WeaponCategory weaponCategory = WeaponCategory.none;
	public Crosshair crosshair;
	public CameraFOVs aimFov = CameraFOVs.normal;

	public float handAccuracy;
	public float aimAccuracy;
	public float recoil;
	public float handling;
	public float damage;
	public float push;
	public float firerate;
	public float reloadSpeed;

	/// <summary>
	/// Minutes from buying to delivery.
	/// </summary>
	public float deliveryTime;
	public int requiredRank;
	public int earlyAccessRank;

	public bool isBlackMarketWeapon;
	public float blackMarketCountdown;
	public float blackMarketSaleActivationCountdown;

	/// <summary>
	/// The sale is on from saleRequiredRank up to saleLimitedRank (0: no upper bound).
	/// </summary>
	public bool isSale;
	public int saleRequiredRank;
	public int saleLimitedRank;
	public float salePercent;
}
