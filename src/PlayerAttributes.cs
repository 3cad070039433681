using UnityEngine;

/// <summary>
/// The player's maxima and regeneration rates, on the player prefab. PlayerPreferences.RefreshArmorData
/// sets them from the equipped armor.
/// </summary>
public class PlayerAttributes : MonoBehaviour {
	public float maxHealth = 100;
	public float maxArmor = 100;
	public float healthRegeneration;
	public float armorRegeneration;
}
