using UnityEngine;
using System.Collections;

/// <summary>
/// State of the level being played (play on, pause, score, enemies taken out) on the object tagged
/// "GameMaster"; the GameMaster there derives from this, so both lookups give the same component.
/// </summary>
public abstract class GameManager : MonoBehaviour {

	/// <summary>
	/// Seconds every enemy waits longer at each stop, so a missed shot can still be followed by another.
	/// </summary>
	public float addedTime = 0.5f;

	private PlayerManager playerManager;

	/// <summary>
	/// True from the level's first frame on; nothing in the game sets it back to false.
	/// </summary>
	public bool IsGame { get; set; }

	public bool IsPaused { get; private set; }

	/// <summary>
	/// The level's score; bonuses and enemies shot to pieces add to it.
	/// </summary>
	public int Score { get; private set; }

	/// <summary>
	/// Enemies taken out of the game so far, shot or gone.
	/// </summary>
	public int DeadEnemies { get; private set; }

	/// <summary>
	/// The PlayerManager on the object tagged "Player", found on first use.
	/// </summary>
	public PlayerManager PlayerManager {
		get {
			if (playerManager == null)
				playerManager = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
			return playerManager;
		}
	}

	/// <summary>
	/// Play is on; after the level's first frame the profile (PlayerPreferences on "GameSettings")
	/// finds the match's managers and resets the level's counters, health and armor.
	/// </summary>
	protected IEnumerator Start() {
		IsGame = true;
		yield return null;
		PlayerPreferences player = GameObject.FindWithTag("GameSettings").GetComponent<PlayerPreferences>();
		player.Init();
		player.ResetBucksManager();
		player.ResetLevelBucks();
		player.ResetLevelOM();
		player.ResetLevelXP();
		player.ResetLevelStarsCount();
		player.ResetHealth();
		player.ResetArmor();
	}

	/// <summary>
	/// Pauses a running game and resumes a paused one.
	/// </summary>
	public void PauseGame() {
		IsPaused = !IsPaused;
	}

	public void AddBonusScore(int s) {
		Score += s;
	}

	public float GetAddedTime() {
		return addedTime;
	}

	/// <summary>
	/// Takes a finished enemy out of the game: off the wave managers' active lists, so new ones can
	/// come, and its object destroyed. An enemy whose main parts were all shot gives its score.
	/// </summary>
	public void EnemyDied(BasicEnemyBehaviour enemy) {
		foreach (WaveManager waveManager in FindObjectsOfType(typeof(WaveManager))) {
			waveManager.ActiveEnemies.Remove(enemy);
		}

		if (enemy.GetDeadMainPartCount() >= enemy.mainPartCount)
			Score += enemy.scoreForAllParts;

		DeadEnemies++;
		Destroy(enemy.gameObject);
	}
}
