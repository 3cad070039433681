/*
 * Drives enemy behaviour through WaveManager, spawns and HUD components in small scenes, stepping
 * frames at 30 fps unless a test passes another length. AB creates spawns under a shared "Spawns"
 * object that Level then looks up by name, so the spawns must exist before Level runs. Scarecrow
 * and Shooter build inactive objects, fill their fields and then either activate them or make them
 * prefabs. Kill reproduces a target's death through the game. The tests read
 * WaveManager.ActiveEnemies as a live list that grows and shrinks between frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Enemies: waves, spawns, targets, drones, turret fire, locators and health bars.
/// </summary>
public class EnemyTests : GameTest {
	/// <summary>
	/// Set by Level; Kill and the assertions on score and dead count use it.
	/// </summary>
	GameManager game;

	/// <summary>
	/// Places the object at a local position under the optional parent. Calls whose third argument
	/// is a string don't fit this overload and reach GameTest.Go, which sets a tag instead.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>The Match and GameMaster with its WaveManager over the spawns under "Spawns", spawning the prefab.</summary>
	WaveManager Level(GameObject prefab, int max, float delay = 2f) {
		// Match runs first: it builds the profile and the managers that the GameMaster looks up.
		Match();
		GameObject go = Go("GameMaster");
		go.tag = "GameMaster";
		game = go.AddComponent<GameMaster>();
		WaveManager waves = go.AddComponent<WaveManager>();
		waves.enemies = new[] { prefab.transform };
		// Find needs "Spawns" to exist already, so the tests call AB or build their own "Spawns"
		// before Level.
		waves.spawnParent = GameObject.Find("Spawns").transform;
		waves.maxActiveEnemies = max;
		waves.delayPerEnemy = delay;
		return waves;
	}

	/// <summary>A spawn 20 m ahead: the target rises 2 m, tilted back, and stands up facing the player.</summary>
	static SpawnAB AB(float x, bool loop = false, EnemyTypes type = EnemyTypes.ground) {
		// All spawns share one parent, created by the first call.
		GameObject spawns = GameObject.Find("Spawns") ?? Go("Spawns");
		// x spreads spawns sideways; z 20 puts them ahead of the origin, where the camera and
		// player stand in these scenes.
		SpawnAB s = Go("AB", spawns, x, 0, 20).AddComponent<SpawnAB>();
		s.availableType = type;
		s.isLoopable = loop;
		s.startPosition = Go("Start", s.gameObject, 0, -2).transform;
		// The start pose lies 2 m down and is tilted 80° back; yaw 180 turns the target toward the
		// origin.
		s.startPosition.rotation = Quaternion.Euler(80, 180, 0);
		s.endPosition = Go("End", s.gameObject).transform;
		// The end pose is the spawn itself, upright and facing the origin.
		s.endPosition.rotation = Quaternion.Euler(0, 180, 0);
		return s;
	}

	static EnemyScarecrow Scarecrow(float speed, float timeout, int loops = 3) {
		GameObject go = Go("Scarecrow");
		// Inactive, so the fields below are set before EnemyScarecrow wakes.
		go.SetActive(false);
		EnemyScarecrow e = go.AddComponent<EnemyScarecrow>();
		// Equal bounds make the timeout exact.
		e.spawnTimeoutMin = e.spawnTimeoutMax = timeout;
		e.moveSpeed = speed;
		// Turning speed is 90 times the move speed.
		e.rotateSpeed = 90 * speed;
		e.loopCount = loops;
		// Both parts count as main parts, so marking two of them dead ends the target.
		e.mainPartCount = 2;
		e.myParts = new[] { Go("Head", go, 0, 1.9f).AddComponent<EnemyPart>(), Go("Arm", go, 0.5f, 1.4f).AddComponent<EnemyPart>() };
		EngineHost.MakePrefab(go);
		return e;
	}

	/// <summary>A target done with: it frees its spawn and the game takes it out, as EnemyScarecrow.Die does.</summary>
	void Kill(BasicEnemyBehaviour e) {
		// The spawn is freed first so it can be used again; EnemyDied then counts the death and
		// takes the target out of ActiveEnemies.
		e.MySpawn.IsOccupied = false;
		game.EnemyDied(e);
	}

	[Fact]
	public void WavesSpawnAtFreeMatchingSpawnsWithinCapDelayAndCooldown() {
		// Three free ground spawns, one at x 12 already occupied and a flying one at x 18; only
		// the first three can take the ground prefab.
		AB(-6); AB(0); AB(6);
		AB(12).IsOccupied = true;
		AB(18, type: EnemyTypes.flying);
		EnemyScarecrow prefab = Scarecrow(0, 3);
		// A cap of 2 targets and 1 s between spawns.
		WaveManager waves = Level(prefab.gameObject, 2, 1);
		List<BasicEnemyBehaviour> active = waves.ActiveEnemies;
		Frames(1);
		Assert.Single(active);
		Assert.True(active[0].MySpawn.IsOccupied);
		Assert.Equal(active[0].MySpawn.GetSpawnPosition(), active[0].transform.position);
		// Through frame 86 (under 3 s) no second target is expected, although 1 s has passed: the
		// prefab's 3 s spawn timeout holds it back.
		Frames(85);
		Assert.Single(active);
		// With the timeout at 0, a second target arrives within ten frames, even though the delay
		// has just become 5 s.
		prefab.spawnTimeoutMin = prefab.spawnTimeoutMax = 0;
		waves.delayPerEnemy = 5;
		Frames(10);
		Assert.Equal(2, active.Count);
		// Ten more seconds still give two targets: the cap holds, and only spawns left of x 12 are
		// used.
		Frames(300);
		Assert.Equal(2, active.Count);
		foreach (BasicEnemyBehaviour e in active)
			Assert.True(e.MySpawn.transform.position.x < 12);

		BasicEnemyBehaviour first = active[0];
		// Kill drops the count to 1 and counts a death at once; by the next frame the killed
		// target is destroyed and a free spawn already holds a replacement.
		Kill(first);
		Assert.Equal(new[] { 1, 1 }, new[] { active.Count, game.DeadEnemies });
		Frames(1);
		Assert.True(first == null);
		Assert.Equal(2, active.Count);
		Kill(active[0]);
		// After the second kill the 5 s delay applies: one target through 100 frames (3.3 s), two
		// after 60 more (5.3 s).
		Frames(100);
		Assert.Single(active);
		Frames(60);
		Assert.Equal(2, active.Count);
	}

	[Fact]
	public void SpawnsHideTheirMarkers() {
		GameObject go = Go("Static");
		go.SetActive(false);
		go.AddComponent<SpawnStatic>();
		MeshRenderer marker = Go("Marker", go).AddComponent<MeshRenderer>();
		go.SetActive(true);
		// Activating the spawn is enough to disable its child marker's renderer.
		Assert.False(marker.enabled);
	}

	[Fact]
	public void ScarecrowShowsItsScoreAtTheEndPoseLoopsThenLeaves() {
		SpawnAB spawn = AB(0, true);
		// Speed 4 for quick moves, a 1000 s timeout, and two loops on a loopable spawn.
		WaveManager waves = Level(Scarecrow(4, 1000, 2).gameObject, 1);
		Frames(1);
		EnemyScarecrow e = (EnemyScarecrow)waves.ActiveEnemies[0];
		EnemyPart head = e.myParts[0];
		int arrivals = 0;
		bool swayed = false, showing = false;
		// Up to 60 s at 30 fps, stopping once the target is destroyed.
		for (int i = 0; i < 60 * 30 && e != null; i++) {
			Frames(1);
			if (e == null) break;
			// Any frame with the head away from its rest position counts as sway.
			swayed |= head.transform.localPosition != new Vector3(0, 1.9f, 0);
			bool atEnd = e.transform.position == spawn.GetSpawnEndPosition() && e.transform.rotation == spawn.GetSpawnEndRotation();
			// An arrival is a frame at the end pose where the score was not showing the frame
			// before; the assertion below allows the score to show only at the end pose.
			if (atEnd && !showing) arrivals++;
			showing = e.nGuiEnemyScore.IsShowing;
			Assert.True(!showing || atEnd);
		}
		Assert.True(e == null);
		// Two loops give three arrivals: the first rise plus one per loop.
		Assert.Equal(3, arrivals);
		Assert.True(swayed && head.IsDying && !spawn.IsOccupied);
		// Leaving counts a death but adds no score, since no part was shot, and the spawn is
		// freed.
		Assert.Equal(new[] { 1, 0, 0 }, new[] { game.DeadEnemies, game.Score, waves.ActiveEnemies.Count });
	}

	[Fact]
	public void ScarecrowDiesAfterOneVisitOfAFixedSpawnOrOnceItsMainPartsAreGone() {
		AB(-5); AB(5, true);
		// A cap of 2 and 0.1 s delays, so both spawns are filled within ten frames.
		WaveManager waves = Level(Scarecrow(4, 0.1f, 10).gameObject, 2, 0.1f);
		Frames(10);
		List<BasicEnemyBehaviour> first = new List<BasicEnemyBehaviour>(waves.ActiveEnemies);
		Assert.Equal(2, first.Count);
		Dictionary<BasicEnemyBehaviour, int> arrivals = new Dictionary<BasicEnemyBehaviour, int>();
		bool shot = false;
		// Unity's bool conversion of a destroyed object is false, so the loop runs until both
		// targets are gone or 12 s have passed.
		for (int i = 0; i < 12 * 30 && (first[0] || first[1]); i++) {
			Frames(1);
			foreach (EnemyScarecrow e in first)
				if (e && e.nGuiEnemyScore.IsShowing && !arrivals.ContainsKey(e)) {
					arrivals[e] = 1;
					// On its first showing, the target at the loopable spawn loses both main
					// parts; the target at the fixed spawn is left alone.
					if (e.MySpawn.isLoopable && !shot) {
						e.IncreaseDeadMainPart();
						e.IncreaseDeadMainPart();
						shot = true;
					}
				}
		}
		Assert.True(!first[0] && !first[1] && shot);
		// Both targets reached their end pose and showed a score before going.
		Assert.Equal(2, arrivals.Count);
		Assert.Equal(30, game.Score);
	}

	[Fact]
	public void DroneFliesItsPathWrappingToTheSecondPoint() {
		// The drone spawn is the "Spawns" object itself, so Level's lookup finds it as the spawn
		// parent.
		SpawnDrone spawn = Go("Spawns").AddComponent<SpawnDrone>();
		spawn.availableType = EnemyTypes.flying;
		// A path from the origin to (0, 0, 30), then to (30, 0, 30).
		spawn.path = new[] { Go("P0").transform, Go("P1", null, 0, 0, 30).transform, Go("P2", null, 30, 0, 30).transform };
		GameObject prefab = Go("Drone");
		prefab.SetActive(false);
		EnemyDrone drone = prefab.AddComponent<EnemyDrone>();
		drone.myType = EnemyTypes.flying;
		drone.moveSpeed = 10;
		drone.rotateSpeed = 3;
		EngineHost.MakePrefab(prefab);
		WaveManager waves = Level(prefab, 1);
		Frames(1);
		Transform t = waves.ActiveEnemies[0].transform;
		List<int> visits = new List<int>();
		int near = 0;
		// For 40 s, each frame where the drone is within 3 m of a path point it was not near on
		// the frame before is recorded as a visit.
		for (int i = 0; i < 40 * 30; i++) {
			Frames(1);
			int now = -1;
			for (int p = 0; p < 3; p++)
				if (Vector3.Distance(t.position, spawn.path[p].position) < 3) now = p;
			if (now >= 0 && now != near) visits.Add(now);
			near = now;
		}
		// After P2 the drone goes back to P1: the visits start 1, 2, 1, 2. Because near starts at
		// 0, being at P0 on the first frame is not a visit, and P0 is never reached again.
		Assert.Equal(new[] { 1, 2, 1, 2 }, visits.GetRange(0, 4));
		Assert.DoesNotContain(0, visits);
	}

	/// <summary>A shooter with two turrets, each with a muzzle flash, aiming at a target 50 m ahead.</summary>
	static T Shooter<T>(out MuzzleFlash[] flashes, out Transform target) where T : MonoBehaviour {
		// 10 m up, and inactive until the turret and target fields are set.
		GameObject go = Go("Shooter", null, 0, 10);
		go.SetActive(false);
		go.AddComponent<EnemyAttributes>();
		go.AddComponent<BulletTrail>();
		T fire = go.AddComponent<T>();
		flashes = new MuzzleFlash[2];
		Transform[] turrets = new Transform[2];
		for (int i = 0; i < 2; i++) {
			// Turrets at local x −1 and +1; each flash is a child of its turret, so a flash's
			// parent gives the position its trail starts from.
			turrets[i] = Go("Turret", go, i == 0 ? -1 : 1).transform;
			flashes[i] = Go("Flash", turrets[i].gameObject).AddComponent<MuzzleFlash>();
			flashes[i].gameObject.AddComponent<MeshRenderer>();
		}
		target = Go("Target", null, 0, 0, 50).transform;
		// Reflection is used because SharFire and SharkFire each declare public leftTurret,
		// rightTurret and myTarget fields.
		typeof(T).GetField("leftTurret").SetValue(fire, turrets[0]);
		typeof(T).GetField("rightTurret").SetValue(fire, turrets[1]);
		typeof(T).GetField("myTarget").SetValue(fire, target);
		go.SetActive(true);
		return fire;
	}

	[Fact]
	public void TurretsFireInTurnFlashingAndLayingTrailsToTheTarget() {
		MuzzleFlash[] shar, shark;
		Transform sharTarget, sharkTarget;
		BulletTrail trail = Shooter<SharFire>(out shar, out sharTarget).GetComponent<BulletTrail>();
		SharkFire sharkFire = Shooter<SharkFire>(out shark, out sharkTarget);
		BulletTrail sharkTrail = sharkFire.GetComponent<BulletTrail>();
		Assert.False(shar[0].GetComponent<MeshRenderer>().enabled);
		for (int i = 0; i < 4; i++) {
			// Frames of 0.1 s: SharFire is expected to fire every frame, alternating turrets and
			// starting with the left one.
			Frames(1, 0.1f);
			MuzzleFlash on = shar[i % 2];
			Assert.True(on.IsOn && on.GetComponent<MeshRenderer>().enabled && !shar[1 - i % 2].IsOn);
			// The newest trail runs from the firing turret to the target.
			BulletTrail.Trail last = trail.Trails[trail.Trails.Count - 1];
			Assert.Equal(new[] { on.transform.parent.position, sharTarget.position }, new[] { last.start, last.end });
		}
		// SharkFire lays no trail until Shooting is set; then it alternates left and right the
		// same way.
		Assert.Empty(sharkTrail.Trails);
		sharkFire.Shooting = true;
		Frames(1, 0.1f);
		Assert.True(shark[0].IsOn && !shark[1].IsOn);
		Frames(1, 0.1f);
		Assert.True(shark[1].IsOn && !shark[0].IsOn);
		Assert.Equal(sharkTarget.position, sharkTrail.Trails[0].end);
	}

	/// <summary>
	/// Main camera at the origin looking ahead; the HUD "NGUI_Game" (640 units high) with its locator prefab, and the
	/// GameMaster and the Match (no weapons) its start looks up.
	/// </summary>
	static NGuiGameManager Hud() {
		// With one argument this is the local Go, so the tag is set afterwards.
		Go("Main Camera").AddComponent<Camera>().tag = "MainCamera";
		Go("GameMaster", null, "GameMaster").AddComponent<GameMaster>();
		// An empty weapon list is enough for the HUD's start.
		Match(gs => gs.AddComponent<WeaponPreferences>().weaponsPrefabs = new Transform[0]);
		NGuiGameManager hud = NGuiGame();
		GameObject go = hud.gameObject;
		// The HUD is 640 units high: screen y maps to HUD y by subtracting 320, as the locator
		// tests assert.
		go.AddComponent<UIRoot>().manualHeight = 640;
		GameObject prefab = Go("Locator");
		NGuiEnemyLocator view = prefab.AddComponent<NGuiEnemyLocator>();
		view.pointer = Go("Pointer", prefab);
		view.airstrikePointer = Go("Airstrike", prefab);
		view.airstrikePointerContainer = Go("Arrows", prefab);
		// The arrow tween starts disabled; airstrike mode is expected to enable it.
		Go("Arrow", view.airstrikePointerContainer).AddComponent<TweenPosition>().enabled = false;
		EngineHost.MakePrefab(prefab);
		hud.enemyLocatorPrefab = prefab;
		// Activation comes last, so the HUD starts with the locator prefab already set.
		go.SetActive(true);
		return hud;
	}

	[Fact]
	public void LocatorFollowsTheHeadOnTheScreenEdgeAndTurnsAirstrike() {
		NGuiGameManager hud = Hud();
		GameObject enemy = Go("Enemy", null, 0, 0, 10);
		Go("Bip02 Head", Go("Body", enemy), 0, 1.9f);
		EnemyLocator locator = enemy.AddComponent<EnemyLocator>();
		Frames(1);
		// The view is created inactive; passing true lets GetComponentsInChildren include it.
		NGuiEnemyLocator view = hud.GetComponentsInChildren<NGuiEnemyLocator>(true)[0];
		Assert.False(view.gameObject.activeSelf);
		locator.SetNewTarget(enemy.transform.position, Go("Cover").transform);
		locator.SetActive(true);
		locator.Activate();
		Frames(1);
		// The locator reports the head's projected screen point.
		Vector3 head = Camera.main.WorldToScreenPoint(locator.GetTarget().position);
		Assert.Equal(new Vector2(head.x, head.y), locator.GetScreenPos());
		// GetVisible is false while the enemy is on screen, and the view sits at x 0 with its y
		// shifted down by 320.
		Assert.False(locator.GetVisible());
		Assert.Equal(new Vector3(0, head.y - 320, 0), view.transform.localPosition);
		Assert.True(view.pointer.activeSelf && !view.airstrikePointer.activeSelf);

		// Far to the right and below, the screen point is clamped to the corner (960, 0), and the
		// view is placed at (960 − 480, 0 − 320).
		enemy.transform.position = new Vector3(100, -50, 10);
		Frames(1);
		Assert.True(locator.GetVisible());
		Assert.Equal(new Vector2(960, 0), locator.GetScreenPos());
		Assert.Equal(new Vector3(480, -320, 0), view.transform.localPosition);

		locator.SetAirstrikeLocator(true);
		Frames(1);
		Assert.True(view.airstrikePointer.activeSelf && !view.pointer.activeSelf);
		Assert.True(view.GetComponentInChildren<TweenPosition>().enabled);
		// Destroying the enemy removes its view within two frames.
		Object.Destroy(enemy);
		Frames(2);
		Assert.True(view == null);
	}

	[Fact]
	public void HealthBarAndGrenadeLocatorShowTheirEnemy() {
		NGuiGameManager hud = Hud();
		GameObject point = Go("BarPoint", Go("Enemy", null, 0, 0, 10), 0, 2.5f);
		GameObject go = Go("Bar", point);
		go.SetActive(false);
		UISprite widget = go.AddComponent<UISprite>();
		NGuiEnemyHealthBar bar = go.AddComponent<NGuiEnemyHealthBar>();
		bar.enemyLevelLabel = Go("Level", go).AddComponent<UILabel>();
		bar.iconSprite = Go("Icon", go).AddComponent<UISprite>();
		go.SetActive(true);
		// Level 7 is shown as "07".
		bar.SetEnemyLevel(7);
		bar.SetBarIcon(EnemyIcon.sniper);
		bar.SetBarAlpha(0.4f);
		Frames(1);
		Vector3 screen = Camera.main.WorldToScreenPoint(point.transform.position);
		Assert.Equal(new[] { "07", "enemyBarIconSniper" }, new[] { bar.enemyLevelLabel.text, bar.iconSprite.spriteName });
		Assert.Equal(new[] { 0.4f, 1.13f }, new[] { widget.alpha, bar.iconSprite.transform.localScale.x });
		// The bar is expected at x 0, with y equal to the point's screen y less 320.
		Assert.Equal(new Vector3(0, screen.y - 320, 0), go.transform.position);
		Assert.True(widget.enabled);
		// With the point behind the camera, the bar's widget is disabled.
		point.transform.position = new Vector3(0, 0, -5);
		Frames(1);
		Assert.False(widget.enabled);

		NGuiEnemyGrenadeLocator grenade = Go("Grenade", hud.gameObject).AddComponent<NGuiEnemyGrenadeLocator>();
		grenade.icon = Go("Icon", grenade.gameObject);
		grenade.icon.AddComponent<UISprite>();
		grenade.pivot = Go("Pivot", grenade.gameObject);
		// Init picks the silhouette sprite that matches the grenade type.
		grenade.Init(GrenadeType.flashBang);
		Assert.Equal("supportFlashGrenadeSilhouette", grenade.icon.GetComponent<UISprite>().spriteName);
		float[] angles = new float[2];
		for (int i = 0; i < 2; i++) {
			// One position right of centre and one left; the pivot is expected at a different
			// angle for each.
			grenade.transform.localPosition = new Vector3(i == 0 ? 240 : -600, 0, 0);
			Frames(1);
			angles[i] = grenade.pivot.transform.localEulerAngles.z;
		}
		Assert.Equal(new[] { 337.5f, 146.25f }, angles);
	}
}
