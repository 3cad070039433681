/*
 * Drives the weapon-change button: it toggles the weapon-selection window and shows a silhouette
 * sprite of a weapon. Init finds the silhouette sprite and initializes the WeaponPrerenderLoader
 * on the object tagged "NGuiGame". ChangeSilhouette looks up the sprite name for a weapon and
 * shrinks wide sprites.
 */
using UnityEngine;

public class NGuiChangeWeapon : MonoBehaviour {

	UISprite silhouette;

	WeaponPrerenderLoader weaponPrerenderLoader;
	public NGuiSelectWeapons selectWeapons;

	public void Init() {

		silhouette = transform.Find("Background/WeaponSilhouette").GetComponent<UISprite>();

		weaponPrerenderLoader = GameObject.FindGameObjectWithTag("NGuiGame")
			.GetComponent<WeaponPrerenderLoader>();
		weaponPrerenderLoader.Init();
	}

	public void ExecuteChangeWeapon() {
		
		// selectWeapons is not assigned in this class, so it has to be set before this runs; each
		// call opens or closes the window depending on its IsActive.
		if (!selectWeapons.IsActive) {
			selectWeapons.Activate();
		} else {
			selectWeapons.Deactivate();
		}
	}

	public void ChangeSilhouette(WeaponID weaponID) {

		silhouette.spriteName 			= GetWeaponSilhouetteName(weaponID);
		// MakePixelPerfect resizes the sprite to its native size, so the width tested below is the
		// sprite's own pixel width.
		silhouette.MakePixelPerfect();

		// Sprites wider than 200 get scale 315 / width * 0.55, so a width of 400 gives 0.7875 *
		// 0.55 ≈ 0.43; narrower sprites keep scale 1.
		if (silhouette.width > 200) {

			float defaultWidth = 315;
			float silhouetteScale = 0.55f;

			float scale = (defaultWidth / silhouette.width) 
						* silhouetteScale;

			silhouette.transform.localScale 		= new Vector3(scale, scale, 1);
		} else {
			silhouette.transform.localScale 		= Vector3.one;
		}
	}

	string GetWeaponSilhouetteName(WeaponID weaponId) {
		
		string ret = string.Empty;

		switch (weaponId) {

			case WeaponID.M4A1:
				ret = "m4a1_s";
				break;

			case WeaponID.AA12:
				ret = "aa12_s";
				break;

			case WeaponID.AS50:
				ret = "as50_s";
				break;

			case WeaponID.DesertEagle:
				ret = "deserteagle_s";
				break;

			case WeaponID.FNF2000:
				ret = "fnf2000_s";
				break;

			case WeaponID.G36C:
				ret = "g36_s";
				break;

			case WeaponID.KrissVector:
				ret = "krissvector_s";
				break;

			case WeaponID.M32:
				ret = "m32_s";
				break;

			case WeaponID.MK14:
				ret = "mk14_s";
				break;

			case WeaponID.MK23:
				ret = "mk23_s";
				break;

			case WeaponID.Scar:
				ret = "scar_s";
				break;

			case WeaponID.AK47:
				ret = "ak47con_s";
				break;

			case WeaponID.M249:
				ret = "m249_s";
				break;

			case WeaponID.Magnum445:
				ret = "mag44_s";
				break;

			case WeaponID.MN79:
				ret = "mn79_s";
				break;

			case WeaponID.P90:
				ret = "p90_s";
				break;

			case WeaponID.PGSmg:
				ret = "pgsmg_s";
				break;

			case WeaponID.ACR:
				ret = "acr_s";
				break;

			case WeaponID.AK47Classic:
				ret = "ak47_s";
				break;

			case WeaponID.Barrett98b:
				ret = "barret98b_s";
				break;

			case WeaponID.GUSR:
				ret = "gus-r_s";
				break;

			case WeaponID.GUS1:
				ret = "gus1_s";
				break;

			case WeaponID.KSG12:
				ret = "ksg12_s";
				break;

			case WeaponID.L85A2:
				ret = "l85a2_s";
				break;

			case WeaponID.MP5:
				ret = "mp5_s";
				break;

			case WeaponID.PDR:
				ret = "pdr_s";
				break;

			case WeaponID.SG552:
				ret = "sg552_s";
				break;

			case WeaponID.SPAS12:
				ret = "spas12_s";
				break;

			case WeaponID.UMP45:
				ret = "ump45_s";
				break;

			case WeaponID.UZI:
				ret = "uzi_s";
				break;

			// Any id not listed above gets the same sprite as AK47Classic.
			default:
				ret = "ak47_s";
				break;
		}

		return ret;
	}
}
