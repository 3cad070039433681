using UnityEngine;

/// <summary>
/// The weapon upgrades screen.
/// </summary>
public class NGuiScreenUpgrades : MonoBehaviour {
}
