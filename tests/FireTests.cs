using UnityEngine;
using Xunit;

/// <summary>
/// The fire pad: on the example's level the mouse aims and fires the equipped weapon.
/// </summary>
public class FireTests : GameTest {
	GameManager game;
	WaveManager waves;
	CameraManager cams;
	Vector3 mouse = new Vector3(480, 320, 0);

	void Level() {
		EngineHost.deviceType = DeviceType.Desktop;
		GameObject master = Scenes.BuildLevel();
		game = master.GetComponent<GameManager>();
		waves = master.GetComponent<WaveManager>();
		cams = GameObject.FindWithTag("Player").GetComponent<CameraManager>();
	}

	static float Angle(float euler) {
		return euler > 180 ? euler - 360 : euler;
	}

	/// <summary>One frame: the held right button drags the view onto the point (300 px a degree of yaw, 600 of
	/// pitch at the default sensitivity and 30 fps), the left one fires.</summary>
	void Aim(Vector3 point, bool fire) {
		Vector3 look = Quaternion.LookRotation(point - Camera.main.transform.position).eulerAngles;
		mouse += new Vector3(300 * (Angle(look.y) - Angle(cams.otsPivotY.localEulerAngles.y)),
			600 * (Angle(cams.otsPivotX.localEulerAngles.x) - Angle(look.x)), 0);
		EngineHost.SetMouse(mouse, fire, true);
		EngineHost.Frame(1 / 30f);
	}

	[Fact]
	public void HoldingFireOnATargetTakesItsPartsDownAndScores() {
		Level();
		// Fire at the sky until the first target stands at its end pose: nothing is hit.
		EnemyScarecrow target = null;
		for (int i = 0; i < 30 * 30 && (target == null || target.transform.position != target.MySpawn.GetSpawnEndPosition()); i++) {
			Aim(new Vector3(0, 100, 20), true);
			target = (EnemyScarecrow)waves.ActiveEnemies.Find(e => e is EnemyScarecrow);
		}
		Assert.Equal(0, game.Score + game.DeadEnemies);
		Assert.All(target.GetComponentsInChildren<EnemyPartAttributes>(), a => Assert.Equal(100f, a.health));

		// Fire at each part in turn until all are down; the target then leaves and scores.
		for (int i = 0; i < 10 * 30 && target; i++) {
			EnemyPart part = System.Array.Find(target.myParts, p => !p.IsDying);
			Aim(part ? part.transform.position : Vector3.zero, part != null);
		}
		Assert.True(target == null);
		Assert.Equal(target.scoreForAllParts, game.Score);
	}

	[Fact]
	public void HoldingFireOnADronesPathShootsItDown() {
		Level();
		EnemyDrone drone = null;
		for (int i = 0; i < 30 * 30 && drone == null; i++) {
			Frames(1);
			drone = (EnemyDrone)waves.ActiveEnemies.Find(e => e is EnemyDrone);
		}
		BasicSpawn spawn = drone.MySpawn;
		int dead = 0;
		for (int i = 0; i < 10 * 30 && drone; i++) {
			dead = game.DeadEnemies;
			Aim(spawn.transform.position, true);
		}
		Assert.True(drone == null);
		Assert.Equal(dead + 1, game.DeadEnemies);
		Assert.False(spawn.IsOccupied);
	}
}
