/*
 * Exercises weather, sky, material and NGUI example components by building small scenes and
 * stepping the engine frame by frame. Level and Make set up shared objects: Make returns its
 * component on an inactive object, so a test can fill fields before the component wakes. Prefabs
 * go through EngineHost.MakePrefab before a spawner uses them. Each test asserts the state
 * expected after a chosen number of frames of a chosen length, so the timings in the assertions
 * follow from F and the frame counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Weather, sky and material effects, and the NGUI example scripts.</summary>
public class EffectsTests : GameTest {
	/// <summary>
	/// Frame length in seconds for most tests here: four frames make one second of game time.
	/// </summary>
	const float F = 0.25f;

	/// <summary>The Match, GameMaster, the player and the main camera at the origin looking along +z.</summary>
	static GameMaster Level() {
		// Match builds the profile, managers and HUD pulses from GameTest; the tagged objects
		// below are found by tag, e.g. the player through FindWithTag.
		Match();
		// A new camera sits at the origin with identity rotation, so it looks along +z.
		Go("MainCamera", null, "MainCamera").AddComponent<Camera>();
		Go("Player", null, "Player");
		return Go("GameMaster", null, "GameMaster").AddComponent<GameMaster>();
	}

	/// <summary>An inactive object with a renderer whose material holds the given colour and float properties.</summary>
	static T Make<T>(string name, string colour = "_TintColor", params string[] floats) where T : Component {
		GameObject go = new GameObject(name);
		// Components added to an inactive object do not wake until the object is activated, which
		// lets the test set public fields first.
		go.SetActive(false);
		// Reading material gives this renderer its own instance, so the mid-grey set below is the
		// starting value the assertions compare against.
		Material m = go.AddComponent<MeshRenderer>().material;
		m.SetColor(colour, new Color(0.5f, 0.5f, 0.5f, 1f));
		foreach (string f in floats)
			m.SetFloat(f, 0.5f);
		// The audio source is what the thunder tests check with isPlaying.
		go.AddComponent<AudioSource>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// A renderer on a new child of the component's object, used as the halo or glow that the
	/// component switches or fades.
	/// </summary>
	static MeshRenderer Child(Component parent, string name) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<MeshRenderer>();
	}

	/// <summary>
	/// A one-second mono clip: 44100 samples at 44100 Hz.
	/// </summary>
	static AudioClip[] Thunder() { return new[] { AudioClip.Create("thunder", 44100, 1, 44100, false) }; }

	[Fact]
	public void Lightning_ManagerSpawnsAFlashInFrontOfTheCameraThatIsGoneAfterItsThunder() {
		Level();
		Lightning prefab = Make<Lightning>("Lightning");
		prefab.sounds = Thunder();
		prefab.colorIntensities = new[] { new Vector2(2f, 2f) };
		prefab.timers = new[] { new Vector2(0.5f, 0.5f) };
		prefab.myHalo = Child(prefab, "Halo");
		EngineHost.MakePrefab(prefab.gameObject);
		LightningManager lm = new GameObject("Lightnings").AddComponent<LightningManager>();
		lm.lightningPrefabs = new[] { prefab.transform };
		lm.minDelay = lm.maxDelay = 1f;
		Frames(1, F);
		// The test expects the wait drawn on the first frame to be 1 s: no flash at 1.25 s, one by
		// 1.75 s. Raising both bounds to 10 s afterwards keeps any second flash out of the test.
		lm.minDelay = lm.maxDelay = 10f;
		Frames(4, F);
		Assert.Equal(0, lm.transform.childCount);
		Frames(2, F);
		Lightning flash = lm.GetComponentInChildren<Lightning>();
		Material mat = flash.GetComponent<MeshRenderer>().material;
		// The flash is expected 800 units along the camera's +z, with its halo on, thunder playing
		// and the tint at full white.
		Assert.Equal(800f, flash.transform.position.z, 2);
		Assert.True(flash.myHalo.enabled && flash.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(Color.white, mat.GetColor("_TintColor"));
		// With its 0.5 s timer, two more frames turn the halo off and the tint to transparent
		// black.
		Frames(2, F);
		Assert.False(flash.myHalo.enabled);
		Assert.Equal(new Color(0f, 0f, 0f, 0f), mat.GetColor("_TintColor"));
		// The flash outlives its light until the one-second thunder has played: it is still there
		// two frames later and gone after one more; == null uses Unity's equality for destroyed
		// objects.
		Frames(2, F);
		Assert.True(flash != null);
		Frames(1, F);
		Assert.True(flash == null);
	}

	[Fact]
	public void LightningCloud_SparksAfterItsDelayEveryFewSecondsButNotWhilePaused() {
		GameMaster gm = Level();
		LightningCloud cloud = Make<LightningCloud>("Cloud");
		cloud.sounds = Thunder();
		cloud.colorIntensities = new[] { new Vector2(1f, 1f) };
		cloud.timers = new[] { new Vector2(0.1f, 0.1f) };
		// Trace: the first spark is due at the 1 s delay, i.e. on the fifth frame of 0.25 s, then
		// every 0.5 s; the 0.1 s timer has the halo off again one frame later.
		cloud.delay = 1f;
		cloud.minDelay = cloud.maxDelay = 0.5f;
		MeshRenderer flash = Child(cloud, "Halo");
		cloud.gameObject.SetActive(true);
		Frames(4, F);
		Assert.False(flash.enabled);
		// Only the child halo flashes; the cloud's own renderer stays on.
		Assert.True(cloud.GetComponent<MeshRenderer>().enabled);
		Frames(1, F);
		Assert.True(flash.enabled && cloud.GetComponent<AudioSource>().isPlaying);
		Frames(1, F);
		Assert.False(flash.enabled);
		// PauseGame toggles: the first call pauses, and eight frames (2 s) bring no spark; the
		// second call resumes, and a spark is expected on the next frame.
		gm.PauseGame();
		Frames(8, F);
		Assert.False(flash.enabled);
		gm.PauseGame();
		Frames(1, F);
		Assert.True(flash.enabled);
	}

	[Fact]
	public void Rain_FollowsThePlayerAndSplashesFadeInAfterTheDelay() {
		GameObject rain = new GameObject("Rain");
		rain.transform.position = new Vector3(0f, 10f, 0f);
		rain.AddComponent<Rain>();
		// Two frames run with no player in the scene yet, before Level adds one.
		Frames(2, F);
		GameMaster gm = Level();
		GameObject.FindWithTag("Player").transform.position = new Vector3(5f, 1f, 3f);
		Frames(2, F);
		// The rain keeps its 10 m height above the player: (5, 1, 3) plus (0, 10, 0).
		Assert.Equal(new Vector3(5f, 11f, 3f), rain.transform.position);

		RainsplashManager manager = new GameObject("Splashes").AddComponent<RainsplashManager>();
		manager.delay = 2f;
		// The splash material carries _Color and _Alpha, both starting from Make's values.
		RainsplashBox box = Make<RainsplashBox>("Box", "_Color", "_Alpha");
		box.gameObject.AddComponent<MeshFilter>();
		box.transform.parent = manager.transform;
		box.gameObject.SetActive(true);
		MeshRenderer mr = box.GetComponent<MeshRenderer>();
		Frames(1, F);
		Assert.False(mr.enabled);
		Assert.Equal(0f, mr.material.GetFloat("_Alpha"));
		// Each box is expected to share the manager's pregenerated mesh rather than hold a mesh of
		// its own.
		Assert.Same(manager.GetPreGennedMesh(), box.GetComponent<MeshFilter>().sharedMesh);
		Frames(3, F);
		Assert.True(mr.enabled);
		Frames(20, F);
		// The alpha is expected to reach 0.125 after 20 more frames, and 20 paused frames leave it
		// unchanged.
		Assert.Equal(0.125f, mr.material.GetFloat("_Alpha"), 3);
		gm.PauseGame();
		Frames(20, F);
		Assert.Equal(0.125f, mr.material.GetFloat("_Alpha"), 3);
	}

	[Fact]
	public void SkyAndMaterials_ScrollBlendFadeAndSetProbeIntensity() {
		Level();
		Transform player = GameObject.FindWithTag("Player").transform;
		Skydome sky = Make<Skydome>("Sky");
		KominKour komin = Make<KominKour>("Chimney");
		Smoke smoke = Make<Smoke>("Smoke");
		Glow glow = Make<Glow>("Glow");
		Material glowMat = Child(glow, "Glow").material;
		ProbeIntensity probe = Make<ProbeIntensity>("Probe", "_Color", "_ProbeIntensity");
		// A renderer whose material lacks _ProbeIntensity; the probe must not add the property to
		// it.
		MeshRenderer plain = new GameObject("Plain").AddComponent<MeshRenderer>();
		probe.myRenderers = new[] { probe.GetComponent<MeshRenderer>(), plain };
		probe.mySkinnedRenderers = new SkinnedMeshRenderer[0];
		glow.fadeSpeed = 0.25f;
		smoke.smokeSpeed = 0.5f;
		foreach (Component c in new Component[] { sky, komin, smoke, glow, probe })
			c.gameObject.SetActive(true);
		player.position = new Vector3(1f, 2f, 3f);
		glow.StartFading();
		Frames(4, F);

		// Offsets grow by the speed once per frame, not per second: four frames give 4 × speed,
		// although only 1 s has passed.
		Assert.Equal(4 * sky.xSpeedFirst, sky.renderer.material.GetTextureOffset("_Texture2").x, 6);
		Assert.Equal(4 * komin.ySpeedBottom, komin.renderer.material.GetTextureOffset("_Texture2").y, 6);
		// The skydome is expected to move onto the player's position.
		Assert.Equal(player.position, sky.transform.position);
		Assert.Equal(0.75f, smoke.renderer.material.GetFloat("_Blend"));
		Assert.Equal(1f, glowMat.color.a);
		Assert.False(glow.IsFading);
		Assert.Equal(0.4f, probe.renderer.material.GetFloat("_ProbeIntensity"));
		Assert.False(plain.material.HasProperty("_ProbeIntensity"));
	}

	[Fact]
	public void ParticlesAndQuality_ThrustersFollowMovementAndSettingsApply() {
		GameObject ship = new GameObject("Drone");
		ship.SetActive(false);
		ParticleController pc = ship.AddComponent<ParticleController>();
		// Every public field of ParticleController gets its own particle system, so the test
		// assumes all of them are ParticleSystem fields.
		foreach (FieldInfo f in typeof(ParticleController).GetFields())
			f.SetValue(pc, new GameObject(f.Name).AddComponent<ParticleSystem>());
		ship.AddComponent<ParticleSystem>();
		ship.AddComponent<ParticleAccelerator>().timeScale = 3f;
		ship.AddComponent<ShaderQuality>();
		ship.SetActive(true);
		// Level 1 is expected to bring Shader.globalMaximumLOD to 200 through ShaderQuality.
		QualitySettings.SetQualityLevel(1);
		Frames(1);
		ship.transform.position = new Vector3(-2f, 0f, 0f);
		Frames(1);
		// A 2 m step along −x in one frame: the right thrusters fire at 40, and the left, back and
		// down ones stay at 0.
		Assert.Equal(new[] { 0f, 40f, 40f, 0f, 0f }, new[] { pc.pLeft1, pc.pRight1, pc.pRight2, pc.pBack1, pc.pDown4 }.Select(p => p.emissionRate));
		ship.transform.position = new Vector3(-2f, 0f, -2f);
		Frames(1);
		Assert.Equal(new[] { 0f, 0f, 40f, 40f }, new[] { pc.pLeft2, pc.pRight1, pc.pBack3, pc.pDown1 }.Select(p => p.emissionRate));
		Frames(1);
		// A frame without movement turns the back thruster off.
		Assert.Equal(0f, pc.pBack2.emissionRate);
		ship.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		// After a 90° yaw the ship faces world +x, so a step along −x is backward in its own space
		// and a back thruster fires.
		ship.transform.position = new Vector3(-4f, 0f, -2f);
		Frames(1);
		Assert.Equal(40f, pc.pBack4.emissionRate, 3);
		// ParticleAccelerator's timeScale of 3 becomes the system's playback speed.
		Assert.Equal(3f, ship.GetComponent<ParticleSystem>().playbackSpeed);
		Assert.Equal(200, Shader.globalMaximumLOD);
	}

	[Fact]
	public void NguiExamples_EquipItemsYawViewportAndOrthoCamera() {
		GameObject db = new GameObject("Db");
		db.AddComponent<InvDatabase>().items.Add(new InvBaseItem { id16 = 3, slot = InvBaseItem.Slot.Weapon, minItemLevel = 5, maxItemLevel = 5 });
		GameObject hero = new GameObject("Hero");
		hero.SetActive(false);
		// Id 99 is not in the database; the test expects equipping to proceed anyway and
		// EquipItems to remove itself after adding InvEquipment.
		hero.AddComponent<EquipItems>().itemIDs = new[] { 3, 99 };
		hero.SetActive(true);
		Frames(1);
		Assert.True(hero.GetComponent<InvEquipment>() != null && hero.GetComponent<EquipItems>() == null);

		Camera cam = Go("MainCamera", null, "MainCamera").AddComponent<Camera>();
		GameObject window = new GameObject("Window");
		window.transform.position = new Vector3((float)Math.Tan(Math.PI / 6) * 0.75f, 0f, 1f);
		window.AddComponent<WindowAutoYaw>().uiCamera = cam;
		GameObject view = new GameObject("View");
		Camera viewCam = view.AddComponent<Camera>();
		UIViewport vp = view.AddComponent<UIViewport>();
		vp.topLeft = new GameObject("TL").transform;
		vp.bottomRight = new GameObject("BR").transform;
		// The corners come from screen points at depth 10. On the 960 × 640 screen these tests
		// expect, x 96 gives rect.x 96 / 960 = 0.1, and the span from 512 to 192 gives a height of
		// 320 / 640 = 0.5.
		vp.topLeft.position = cam.ScreenToWorldPoint(new Vector3(96f, 512f, 10f));
		vp.bottomRight.position = cam.ScreenToWorldPoint(new Vector3(480f, 192f, 10f));
		GameObject ortho = new GameObject("Ortho");
		// With this y scale of 2, the orthographic camera is expected in orthographic mode at size
		// 640.
		ortho.transform.localScale = new Vector3(1f, 2f, 1f);
		ortho.AddComponent<UIOrthoCamera>();
		Frames(1);
		Assert.Equal(10f, window.transform.localEulerAngles.y, 2);
		Assert.Equal(0.1f, viewCam.rect.x, 3);
		Assert.Equal(0.5f, viewCam.rect.height, 3);
		Assert.Equal(0.5f, viewCam.orthographicSize, 3);
		Assert.True(ortho.GetComponent<Camera>().orthographic);
		Assert.Equal(640f, ortho.GetComponent<Camera>().orthographicSize);
	}
}
