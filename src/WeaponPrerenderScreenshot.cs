using UnityEngine;

/// <summary>
/// Takes the weapon preview pictures (NGuiScreens.weaponPrerenderScreenshot).
/// </summary>
public class WeaponPrerenderScreenshot : MonoBehaviour {
}
