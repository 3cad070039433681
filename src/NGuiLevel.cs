using UnityEngine;

/// <summary>
/// One level tile of the level screen; its lock shows while the level is not unlocked.
/// </summary>
public class NGuiLevel : MonoBehaviour {

	public int levelIndex;
	public GameObject lockIcon;

	public void Activate() {
		NGUITools.SetActive(gameObject, true);
		Level level = GameObject.FindGameObjectWithTag("GameSettings").GetComponent<LevelPreferences>().Levels[levelIndex];
		NGUITools.SetActive(lockIcon, !level.Unlocked);
	}

	public void Deactivate() {
		NGUITools.SetActive(gameObject, false);
	}
}
