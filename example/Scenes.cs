// Stands in for a Unity level scene: the objects, components and serialized values Unity would load from it.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a playable level as Unity loads one: every object is made inactive, gets its components and
/// serialized values, and the whole scene is activated at the end (Awake runs then), GameSettings first.
/// </summary>
public static class Scenes {

	static List<GameObject> roots;

	/// <summary>
	/// Builds the level and returns its GameMaster object. The seed fixes the game's random choices.
	/// </summary>
	public static GameObject BuildLevel(int seed = 1) {
		Random.seed = seed;
		roots = new List<GameObject>();

		PlayerPreferences playerPreferences = GameSettings();
		playerPreferences.playerPrefab = Player().transform;
		Root("BucksManager", "BucksManager").AddComponent<BucksManager>();
		Root("OMsManager", "OMsManager").AddComponent<OMsManager>();
		Root("AchievementManager", "AchievementManager").AddComponent<AchievementManager>();
		Root("InGameNotificationManager", "InGameNotificationManager").AddComponent<InGameNotificationManager>();
		Root("SoundManager", null).AddComponent<SoundManager>();
		GameObject gameMaster = GameMaster(Spawns(), EnemyScarecrow(), EnemyDrone());
		NGuiGame();

		foreach (GameObject go in roots)
			go.SetActive(true);
		roots = null;
		return gameMaster;
	}

	/// <summary>
	/// A scene root, inactive until the scene is complete.
	/// </summary>
	static GameObject Root(string name, string tag) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (tag != null)
			go.tag = tag;
		roots.Add(go);
		return go;
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	/// <summary>
	/// The profile, shop and level data, read by everything else; its playerPrefab is set once the player exists.
	/// </summary>
	static PlayerPreferences GameSettings() {
		GameObject go = Root("GameSettings", "GameSettings");
		go.AddComponent<SaveLoad>();

		PlayerPreferences player = go.AddComponent<PlayerPreferences>();
		player.settings = new PlayerState { bucksCount = 1000, OMCount = 10 };
		player.dailyBonus = new DailyBonus();

		go.AddComponent<RankPreferences>().rankSettings = new[] {
			Rank(100, Currency.bucks, 500),
			Rank(300, Currency.om, 5, new RankPreferences.RankSettings.SupportsForRank { support = SupportType.medkit, count = 1 }),
			Rank(700, Currency.bucks, 1000)
		};

		SupportPreferences supports = go.AddComponent<SupportPreferences>();
		supports.Supports[supports.GetSupportIndex(SupportType.medkit)].count = 2;
		supports.Supports[supports.GetSupportIndex(SupportType.armorkit)].count = 1;

		LevelPreferences levels = go.AddComponent<LevelPreferences>();
		levels.levelSettings.Add(Level(LevelSettings.Type.Slum1, LevelSettings.State.Unlocked,
			new IntCountMissionAttributes(MissionType.LevelKills) { count = 10 }, new MissionAttributes(MissionType.FinishLevel)));
		levels.levelSettings.Add(Level(LevelSettings.Type.Slum2, LevelSettings.State.Locked,
			new IntCountMissionAttributes(MissionType.Headshots) { count = 3 }));
		levels.levelSettingsCount = levels.levelSettings.Count;
		go.AddComponent<MissionsPreferences>();

		AchievementPreferences achievements = go.AddComponent<AchievementPreferences>();
		achievements.achievementAtts.Add(new IntCountAchievAttributes(Achievement.Type.Rank) { count = 2, currency = Currency.bucks, reward = 200, xp = 50 });
		achievements.achievementAtts.Add(new IntCountAchievAttributes(Achievement.Type.Money) { count = 5000, currency = Currency.om, reward = 5 });
		achievements.achievementCount = achievements.achievementAtts.Count;

		GameObject armory = Child(go, "Armory", Vector3.zero);
		ArmorPreferences armors = go.AddComponent<ArmorPreferences>();
		armors.basicAttributes = ArmorPart(armory, "Basic", Armor.Type.armor_1, 0, 100, false);
		armors.armors = new[] {
			new Armor { attributes = ArmorPart(armory, "Vest", Armor.Type.armor_1, 50, 0, true), equipState = EquipState.equipped },
			new Armor { attributes = ArmorPart(armory, "Plate", Armor.Type.armor_2, 120, 20, false) }
		};

		go.AddComponent<AccuracyPerk>().type = PerkType.Accuracy;
		go.AddComponent<FireRatePerk>().type = PerkType.FireRate;
		go.AddComponent<ReloadingPerk>().type = PerkType.Reloading;
		WeaponPreferences weapons = go.AddComponent<WeaponPreferences>();
		weapons.weaponsPrefabs = new[] { WeaponPrefab(WeaponID.AK47, "AK-47"), WeaponPrefab(WeaponID.M4A1, "M4A1"), WeaponPrefab(WeaponID.AS50, "AS50") };
		// Each weapon shoots ten times a second; two hits take a part down.
		foreach (Transform weapon in weapons.weaponsPrefabs) {
			WeaponShopAttributes stats = weapon.GetComponent<WeaponBasic>().shopPrefab.GetComponent<WeaponShopAttributes>();
			stats.firerate = 10f;
			stats.damage = 50f;
			stats.push = 0.5f;
			stats.recoil = 2f;
		}
		weapons.settings.Add(new WeaponState { weaponState = EquipState.equipped, slot = 0 });
		weapons.settings.Add(new WeaponState { weaponState = EquipState.delivered });
		weapons.settings.Add(new WeaponState { weaponState = EquipState.locked });
		go.AddComponent<PerkPreferences>();
		go.AddComponent<TryWeaponManager>();
		go.AddComponent<GamePreferences>();
		return player;
	}

	static RankPreferences.RankSettings Rank(int requiredXP, Currency currency, int reward, params RankPreferences.RankSettings.SupportsForRank[] supports) {
		return new RankPreferences.RankSettings { requiredXP = requiredXP, currency = currency, reward = reward, supportsForRank = supports };
	}

	static LevelSettings Level(LevelSettings.Type type, LevelSettings.State state, params MissionAttributes[] missions) {
		LevelSettings level = new LevelSettings { type = type, areaType = LevelSettings.AreaType.Slum, name = type.ToString(), state = state };
		level.availableSupportTypes = AvailableSupportType.all;
		level.missionAtts.AddRange(missions);
		return level;
	}

	/// <summary>
	/// A weapon prefab with its shop prefab, as WeaponPreferences.weaponsPrefabs holds them.
	/// </summary>
	public static Transform WeaponPrefab(WeaponID id, string weaponName) {
		GameObject shop = new GameObject("Shop " + id);
		WeaponShopAttributes attributes = shop.AddComponent<WeaponShopAttributes>();
		attributes.weaponID = id;
		attributes.weaponName = weaponName;
		GameObject weapon = new GameObject(id.ToString());
		weapon.AddComponent<WeaponBasic>().shopPrefab = shop.transform;
		EngineHost.MakePrefab(shop);
		EngineHost.MakePrefab(weapon);
		return weapon.transform;
	}

	static ArmorAttributes ArmorPart(GameObject armory, string name, Armor.Type type, float armor, float health, bool defaultBought) {
		ArmorAttributes a = Child(armory, name, Vector3.zero).AddComponent<ArmorAttributes>();
		a.type = type;
		a.armor = armor;
		a.health = health;
		a.defaultBought = defaultBought;
		return a;
	}

	/// <summary>
	/// The player with the camera rig: otsPivotY (yaw) holds otsPivotX (pitch), which holds the main camera.
	/// </summary>
	static GameObject Player() {
		GameObject go = Root("Player", "Player");
		PlayerAttributes attributes = go.AddComponent<PlayerAttributes>();
		attributes.maxHealth = 100f;
		attributes.maxArmor = 50f;
		go.AddComponent<PlayerManager>();
		go.AddComponent<PlayerBehaviour>();

		GameObject effects = Child(go, "PlayerEffects", new Vector3(0f, 1.6f, 0f));
		effects.AddComponent<PlayerEffectsManager>().mouthAudioSource = effects.AddComponent<AudioSource>();

		GameObject pivotY = Child(go, "otsPivotY", new Vector3(0f, 1.6f, 0f));
		GameObject pivotX = Child(pivotY, "otsPivotX", Vector3.zero);
		GameObject cam = Child(pivotX, "Main Camera", Vector3.zero);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<FpsCamera>();

		CameraManager cameraManager = go.AddComponent<CameraManager>();
		cameraManager.otsPivotX = pivotX.transform;
		cameraManager.otsPivotY = pivotY.transform;
		return go;
	}

	/// <summary>
	/// Three spawns 20 m in front of the player: two rise from the ground, one slides in from the side and loops.
	/// A drone's path crosses the view 25 m ahead and 4 m up, back and forth.
	/// </summary>
	static GameObject Spawns() {
		GameObject go = Root("Spawns", null);
		for (int i = 0; i < 3; i++) {
			GameObject s = Child(go, "SpawnAB" + i, new Vector3(-6f + 6f * i, 0f, 20f));
			SpawnAB spawn = s.AddComponent<SpawnAB>();
			spawn.availableType = EnemyTypes.ground;
			spawn.isLoopable = i == 2;
			spawn.startPosition = Child(s, "Start", i == 2 ? new Vector3(-4f, 0f, 0f) : new Vector3(0f, -2f, 0f)).transform;
			spawn.startPosition.localRotation = Quaternion.Euler(i == 2 ? 0f : 80f, 180f, 0f);
			spawn.endPosition = Child(s, "End", Vector3.zero).transform;
			spawn.endPosition.localRotation = Quaternion.Euler(0f, 180f, 0f);
		}
		SpawnDrone drone = Child(go, "SpawnDrone", new Vector3(0f, 4f, 25f)).AddComponent<SpawnDrone>();
		drone.availableType = EnemyTypes.flying;
		drone.path = new[] { Child(drone.gameObject, "P0", new Vector3(-12f, 0f, 0f)).transform,
			Child(drone.gameObject, "P1", new Vector3(12f, 0f, 0f)).transform, Child(drone.gameObject, "P2", new Vector3(-12f, 0f, 0f)).transform };
		drone.path[0].localRotation = Quaternion.Euler(0f, 90f, 0f);
		return go;
	}

	/// <summary>
	/// The target prefab: a body with loose parts that sway as it moves, each a box to shoot with its health.
	/// </summary>
	static GameObject EnemyScarecrow() {
		GameObject go = new GameObject("EnemyScarecrow");
		go.SetActive(false);
		List<EnemyPart> parts = new List<EnemyPart>();
		parts.Add(Part(go, "Body", new Vector3(0f, 1f, 0f), new Vector3(0.8f, 1f, 0.3f)));
		parts.Add(Part(go, "Head", new Vector3(0f, 1.9f, 0f), new Vector3(0.5f, 0.5f, 0.3f)));
		parts.Add(Part(go, "ArmL", new Vector3(-0.5f, 1.4f, 0f), new Vector3(0.2f, 0.8f, 0.2f)));
		parts.Add(Part(go, "ArmR", new Vector3(0.5f, 1.4f, 0f), new Vector3(0.2f, 0.8f, 0.2f)));

		EnemyScarecrow enemy = go.AddComponent<EnemyScarecrow>();
		enemy.myType = EnemyTypes.ground;
		enemy.category = EnemyCategory.regular;
		enemy.spawnTimeoutMin = 1f;
		enemy.spawnTimeoutMax = 2f;
		enemy.moveSpeed = 2f;
		enemy.rotateSpeed = 90f;
		enemy.loopCount = 2;
		enemy.mainPartCount = parts.Count;
		enemy.myParts = parts.ToArray();
		EngineHost.MakePrefab(go);
		return go;
	}

	/// <summary>
	/// A part of an enemy: a box to shoot, with its health.
	/// </summary>
	static EnemyPart Part(GameObject enemy, string name, Vector3 localPosition, Vector3 size) {
		GameObject go = Child(enemy, name, localPosition);
		go.AddComponent<BoxCollider>().size = size;
		go.AddComponent<EnemyPartAttributes>();
		return go.AddComponent<EnemyPart>();
	}

	/// <summary>
	/// The drone prefab: a flat box with its health; a bonus enemy, so its spawn cooldown is not the targets'.
	/// </summary>
	static GameObject EnemyDrone() {
		GameObject go = new GameObject("EnemyDrone");
		go.SetActive(false);
		go.AddComponent<BoxCollider>().size = new Vector3(1.5f, 0.5f, 1.5f);
		EnemyDrone drone = go.AddComponent<EnemyDrone>();
		drone.myAttributes = go.AddComponent<EnemyPartAttributes>();
		drone.myType = EnemyTypes.flying;
		drone.category = EnemyCategory.bonus;
		drone.spawnTimeoutMin = 10f;
		drone.spawnTimeoutMax = 15f;
		drone.moveSpeed = 4f;
		drone.rotateSpeed = 2f;
		EngineHost.MakePrefab(go);
		return go;
	}

	static GameObject GameMaster(GameObject spawns, GameObject enemyPrefab, GameObject dronePrefab) {
		GameObject go = Root("GameMaster", "GameMaster");
		go.AddComponent<GameMaster>();
		WaveManager waves = go.AddComponent<WaveManager>();
		waves.enemies = new[] { enemyPrefab.transform, dronePrefab.transform };
		waves.spawnParent = spawns.transform;
		waves.maxActiveEnemies = 4;
		go.AddComponent<BuffManager>();
		go.AddComponent<SlowMotionManager>();
		go.AddComponent<MissionsManager>();
		return go;
	}

	/// <summary>
	/// The in-game HUD: support buttons with their pulses, the aim button, the notification pop-up and the widgets
	/// of HudWidgets; and the "NGUI" loader whose touch controller its pop-up windows block.
	/// </summary>
	static void NGuiGame() {
		NGuiLoader loader = Root("NGUI", "NGui").AddComponent<NGuiLoader>();
		loader.nGuiTouchController = loader.gameObject.AddComponent<NGuiTouchController>();
		GameObject go = Root("NGUI_Game", "NGuiGame");
		go.AddComponent<UIRoot>().manualHeight = 640;

		GameObject hud = Child(go, "HUD", Vector3.zero);
		NGuiSupportPulsingManager pulsing = hud.AddComponent<NGuiSupportPulsingManager>();
		pulsing.medkitPulse = Pulse(Child(hud, "Medkit", new Vector3(400f, -200f, 0f)));
		pulsing.armorPulse = Pulse(Child(hud, "Armorkit", new Vector3(400f, -100f, 0f)));
		GameObject aim = Child(go, "AimButton", new Vector3(-400f, -200f, 0f));
		aim.AddComponent<UISprite>();

		GameObject popUp = Child(go, "Notification", new Vector3(0f, 200f, 0f));
		popUp.SetActive(false);
		NGuiInGameNotification notification = popUp.AddComponent<NGuiInGameNotification>();
		Tween<TweenScale>(popUp, 0.4f).from = Vector3.zero;
		GameObject bcg = Child(popUp, "Notification bcg", Vector3.zero);
		bcg.AddComponent<UISprite>();
		Tween<TweenScale>(bcg, 0.3f).from = new Vector3(0.5f, 0.5f, 1f);
		GameObject glow = Child(bcg, "Glow", Vector3.zero);
		glow.AddComponent<UISprite>();
		TweenScale glowScale = Tween<TweenScale>(glow, 0.5f);
		glowScale.to = new Vector3(1.5f, 1.5f, 1f);
		glowScale.AddOnFinished(notification.ActiveNotificationIconText);
		TweenAlpha glowAlpha = Tween<TweenAlpha>(glow, 0.5f);
		glowAlpha.from = 0.7f;
		glowAlpha.to = 0f;
		notification.notificationIcon = Child(popUp, "Icon", new Vector3(-150f, 0f, 0f));
		notification.notificationIcon.AddComponent<UISprite>();
		notification.notificationText = Child(popUp, "Text", Vector3.zero);
		notification.notificationText.AddComponent<UILabel>();
		notification.notificationRank = Child(popUp, "Rank", new Vector3(-150f, 0f, 0f));
		notification.notificationRank.AddComponent<UILabel>();

		NGuiGameManager manager = go.AddComponent<NGuiGameManager>();
		manager.guiElements = new[] { hud };
		manager.aimButton = aim;
		manager.nguiInGameNotification = notification;
		HudWidgets(manager);
	}

	/// <summary>
	/// The widgets NGuiGameManager sets up when the level starts, in their plainest form, under its object (built
	/// inactive), which gets the weapon preview loader: the weapon picker with its entry prefab and the change-weapon
	/// button that opens it, the fader, the bullets count, the kills combo and the tutorial overlay.
	/// </summary>
	public static void HudWidgets(NGuiGameManager manager) {
		GameObject go = manager.gameObject;
		go.AddComponent<WeaponPrerenderLoader>();

		GameObject window = Child(go, "SelectWeapons", Vector3.zero);
		window.SetActive(false);
		GameObject background = Child(window, "Background", Vector3.zero);
		background.AddComponent<UISprite>();
		Tween<TweenAlpha>(background, 0.3f).from = 0f;
		Child(Child(background, "ScrollView", Vector3.zero), "Grid", Vector3.zero).AddComponent<UIGrid>();
		NGuiSelectWeapons picker = window.AddComponent<NGuiSelectWeapons>();
		GameObject entry = new GameObject("SelectWeapon");
		entry.SetActive(false);
		NGuiSelectWeapon selectWeapon = entry.AddComponent<NGuiSelectWeapon>();
		selectWeapon.weaponName = Child(entry, "Name", Vector3.zero).AddComponent<UILabel>();
		selectWeapon.selectedMark = Child(entry, "Selected", Vector3.zero);
		EngineHost.MakePrefab(entry);
		picker.selectWeaponPrefab = entry;

		GameObject change = Child(go, "ChangeWeapon", new Vector3(-400f, 250f, 0f));
		Child(Child(change, "Background", Vector3.zero), "WeaponSilhouette", Vector3.zero).AddComponent<UISprite>();
		manager.nGuiChangeWeapon = change.AddComponent<NGuiChangeWeapon>();
		manager.nGuiChangeWeapon.selectWeapons = picker;

		GameObject fader = Child(go, "Fader", Vector3.zero);
		fader.SetActive(false);
		GameObject fade = Child(fader, "Background", Vector3.zero);
		fade.AddComponent<UISprite>();
		Tween<TweenAlpha>(fade, 1f);
		Child(fade, "TimeOut", Vector3.zero);
		manager.nGuiFader = fader.AddComponent<NGuiFader>();

		GameObject bullets = Child(go, "BulletsCount", new Vector3(400f, 250f, 0f));
		Child(bullets, "Bullets", Vector3.zero).AddComponent<UILabel>();
		manager.nGuiBulletsCount = bullets.AddComponent<NGuiBulletsCount>();

		GameObject combo = Child(go, "KillsCombo", new Vector3(0f, 100f, 0f));
		combo.SetActive(false);
		GameObject comboBackground = Child(combo, "Background", Vector3.zero);
		Child(Child(comboBackground, "Foreground", Vector3.zero), "Glow", Vector3.zero);
		Child(Child(comboBackground, "ComboText", Vector3.zero), "ComboTextLbl", Vector3.zero).AddComponent<UILabel>();
		Child(Child(comboBackground, "Reward", Vector3.zero), "BucksReward", Vector3.zero).AddComponent<UILabel>();
		manager.nGuiKillsCombo = combo.AddComponent<NGuiKillsCombo>();

		GameObject tutorial = Child(go, "InGameTutorial", Vector3.zero);
		tutorial.SetActive(false);
		manager.nGuiInGameTutorial = tutorial.AddComponent<NGuiInGameTutorial>();
		manager.nGuiInGameTutorial.tutorialtext = Child(tutorial, "Text", Vector3.zero);
		manager.nGuiInGameTutorial.tutorialtext.AddComponent<UILabel>();
	}

	static UITweener Pulse(GameObject button) {
		button.AddComponent<UISprite>();
		TweenScale pulse = Tween<TweenScale>(button, 0.6f);
		pulse.style = UITweener.Style.PingPong;
		pulse.to = new Vector3(1.2f, 1.2f, 1f);
		return pulse;
	}

	/// <summary>
	/// A tween that waits, disabled, until the code plays it.
	/// </summary>
	public static T Tween<T>(GameObject go, float duration) where T : UITweener {
		T tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.enabled = false;
		return tween;
	}
}
