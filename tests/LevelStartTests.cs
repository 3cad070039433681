using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The start: the level the example builds plays as a match.
/// </summary>
public class LevelStartTests : GameTest {

	[Fact]
	public void LevelSpawnsEnemiesThatReachTheirEndPoseAndLeave() {
		GameObject master = Scenes.BuildLevel();
		WaveManager waves = master.GetComponent<WaveManager>();
		HashSet<BasicEnemyBehaviour> arrived = new HashSet<BasicEnemyBehaviour>();
		for (int i = 0; i < 30 * 30; i++) {
			EngineHost.Frame(1 / 30f);
			foreach (BasicEnemyBehaviour e in waves.ActiveEnemies)
				if (e.transform.position == e.MySpawn.GetSpawnEndPosition() && e.transform.rotation == e.MySpawn.GetSpawnEndRotation())
					arrived.Add(e);
		}
		int gone = 0;
		foreach (BasicEnemyBehaviour e in arrived)
			if (e == null) gone++;
		Assert.True(gone >= 3, gone + " of " + arrived.Count);
		Assert.Equal(gone, master.GetComponent<GameManager>().DeadEnemies);

		// The match started: health is full and a rank-up pays its reward through the level's managers.
		PlayerPreferences player = GameObject.FindWithTag("GameSettings").GetComponent<PlayerPreferences>();
		Assert.Equal(100f, player.GetCurrentHealth());
		player.AddXP(100, true);
		Assert.Equal(new[] { 1, 1500, 500, 500 }, new[] { player.CurrentRank, player.BucksCount, player.LevelBucks,
			GameObject.FindWithTag("BucksManager").GetComponent<BucksManager>().RankBucks });
	}
}
