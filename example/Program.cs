// The start: stands in for Unity loading a level, running it and quitting the game.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads the level of Scenes, plays a minute of it at 30 frames a second, quits (the game saves) and
/// prints what the game did, read from its own components.
/// </summary>
public static class Program {

	const int FramesPerSecond = 30;
	const int Seconds = 60;

	public static int Main() {
		// Without a set save folder every run is a first start in a folder of its own (the cloud copy goes next to it).
		string folder = null;
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH"))) {
			folder = Path.Combine(Path.GetTempPath(), "example-" + Guid.NewGuid().ToString("N"));
			EngineHost.persistentDataPath = Path.Combine(folder, "PersistentData");
		}

		GameObject gameMaster = Scenes.BuildLevel();
		GameManager game = gameMaster.GetComponent<GameManager>();
		WaveManager waves = gameMaster.GetComponent<WaveManager>();
		PlayerPreferences player = GameObject.FindWithTag("GameSettings").GetComponent<PlayerPreferences>();
		Console.WriteLine("Level built: " + GameObject.Find("Spawns").transform.childCount + " spawns, enemy prefab "
			+ waves.enemies[0].name + ", first start " + SaveLoad.data.firstStart);

		HashSet<BasicEnemyBehaviour> arrived = new HashSet<BasicEnemyBehaviour>();
		for (int frame = 1; frame <= Seconds * FramesPerSecond; frame++) {
			EngineHost.Frame(1f / FramesPerSecond);
			foreach (BasicEnemyBehaviour enemy in waves.ActiveEnemies)
				if (enemy && enemy.transform.position == enemy.MySpawn.GetSpawnEndPosition()
						&& enemy.transform.rotation == enemy.MySpawn.GetSpawnEndRotation())
					arrived.Add(enemy);
			if (frame % (10 * FramesPerSecond) == 0)
				Console.WriteLine(string.Format("  {0,3:0} s: {1} on the field, {2} reached their end pose, {3} gone",
					Time.time, waves.ActiveEnemies.Count, arrived.Count, game.DeadEnemies));
		}

		Console.WriteLine(string.Format("After {0:0} s: {1} enemies spawned, {2} reached their spawn's end pose, {3} gone, {4} still on the field",
			Time.time, game.DeadEnemies + waves.ActiveEnemies.Count, arrived.Count, game.DeadEnemies, waves.ActiveEnemies.Count));
		Console.WriteLine(string.Format("Score {0}, bucks {1}, OM {2}, XP {3}, rank {4}",
			game.Score, player.BucksCount, player.OMCount, player.CurrentXP, player.CurrentRank));

		EngineHost.SendMessageToAll("OnApplicationQuit", null);
		string save = Path.Combine(EngineHost.persistentDataPath, "save.xml");
		Console.WriteLine(File.Exists(save) ? "Game saved on quit: " + new FileInfo(save).Length + " bytes" : "No save written");
		if (folder != null)
			Directory.Delete(folder, true);
		return 0;
	}
}
