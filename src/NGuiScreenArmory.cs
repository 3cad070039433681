using UnityEngine;

/// <summary>
/// The armory screen (object "ScreenArmory"): the armor models for the NGuiArmor tiles and the
/// detail view a tile opens.
/// </summary>
public class NGuiScreenArmory : MonoBehaviour {

	public Transform[] armorPrefabs;
	public ArmorSubPreview subPreview;
	public GameObject subPreviewPanel;
	public UILabel subPreviewArmorName;

	ArmorPreferences playerArmorPreferences;
	PlayerPreferences playerPreferences;

	/// <summary>
	/// Taken from the GameSettings-tagged object on first use.
	/// </summary>
	public ArmorPreferences PlayerArmorPreferences {
		get {
			if (playerArmorPreferences == null)
				playerArmorPreferences = GameObject.FindGameObjectWithTag("GameSettings").GetComponent<ArmorPreferences>();
			return playerArmorPreferences;
		}
	}

	public PlayerPreferences PlayerPreferences {
		get {
			if (playerPreferences == null)
				playerPreferences = GameObject.FindGameObjectWithTag("GameSettings").GetComponent<PlayerPreferences>();
			return playerPreferences;
		}
	}

	/// <summary>
	/// Opens the detail view for the armor at this index.
	/// </summary>
	public void EnterToSubPreview(int armorIndex) {
		subPreviewArmorName.text = PlayerArmorPreferences.GetArmorNames()[armorIndex];
		NGUITools.SetActive(subPreviewPanel, true);
	}
}
