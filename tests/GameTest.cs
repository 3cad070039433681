using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine, the game's statics as at a new start of the program and fresh
/// folders for persistentDataPath, Resources and the download server.
/// </summary>
public abstract class GameTest : IDisposable {
	static readonly Dictionary<FieldInfo, object> startValues = new Dictionary<FieldInfo, object>();
	protected readonly string dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

	static GameTest() {
		foreach (Type type in typeof(PlayerPreferences).Assembly.GetTypes()) {
			if (type.ContainsGenericParameters)
				continue;
			RuntimeHelpers.RunClassConstructor(type.TypeHandle);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!field.IsLiteral)
					startValues[field] = field.GetValue(null);
		}
	}

	static void FreshStatics() {
		foreach (KeyValuePair<FieldInfo, object> start in startValues) {
			object value = start.Value;
			if (value != null && !(value is string) && !value.GetType().IsValueType) {
				if (start.Key.IsInitOnly) {
					MethodInfo clear = value.GetType().GetMethod("Clear", Type.EmptyTypes);
					if (clear != null)
						clear.Invoke(value, null);
					continue;
				}
				if (value.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
					value = Activator.CreateInstance(value.GetType(), true);
			}
			if (!start.Key.IsInitOnly)
				start.Key.SetValue(null, value);
		}
	}

	protected GameTest() {
		FreshStatics();
		EngineHost.persistentDataPath = Directory.CreateDirectory(Path.Combine(dir, "persistent")).FullName;
		EngineHost.resourcesPath = Directory.CreateDirectory(Path.Combine(dir, "Resources")).FullName;
		EngineHost.downloadServerPath = Directory.CreateDirectory(Path.Combine(dir, "server")).FullName;
		EngineHost.Reset();
	}

	public void Dispose() {
		EngineHost.Reset();
		Directory.Delete(dir, true);
	}

	/// <summary>A scene object as the host builds it.</summary>
	protected static GameObject Go(string name, GameObject parent = null, string tag = null, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		go.SetActive(active);
		return go;
	}

	protected static T Add<T>(string name, GameObject parent = null) where T : Component {
		return Go(name, parent).AddComponent<T>();
	}

	/// <summary>A tween as the scene holds it: disabled until the code plays it.</summary>
	protected static T Tween<T>(GameObject go, float duration = 0.2f) where T : UITweener {
		return Scenes.Tween<T>(go, duration);
	}

	/// <summary>
	/// GameSettings with the profile and saved components, and the achievement and notification managers: rank 0
	/// is left at 100 XP and pays 40 bucks; the tutorial is done. setUp adds to GameSettings before it wakes.
	/// </summary>
	protected static PlayerPreferences Profile(Action<GameObject> setUp, params AchievementAttributes[] achievements) {
		GameObject player = new GameObject("Player");
		player.AddComponent<PlayerAttributes>();
		ArmorAttributes armor = player.AddComponent<ArmorAttributes>();
		GameObject gs = Go("GameSettings", null, "GameSettings", false);
		PlayerPreferences pp = gs.AddComponent<PlayerPreferences>();
		pp.playerPrefab = player.transform;
		pp.settings = new PlayerState();
		pp.dailyBonus = new DailyBonus();
		gs.AddComponent<RankPreferences>().rankSettings = new[] {
			new RankPreferences.RankSettings { requiredXP = 100, reward = 40 }, new RankPreferences.RankSettings { requiredXP = 1000 } };
		ArmorPreferences ap = gs.AddComponent<ArmorPreferences>();
		ap.basicAttributes = armor;
		ap.armors = new[] { new Armor { attributes = armor } };
		gs.AddComponent<AchievementPreferences>().achievementAtts.AddRange(achievements);
		gs.AddComponent<LevelPreferences>();
		gs.AddComponent<MissionsPreferences>();
		gs.AddComponent<SaveLoad>();
		Go("AchievementManager", null, "AchievementManager").AddComponent<AchievementManager>();
		Go("InGameNotificationManager", null, "InGameNotificationManager").AddComponent<InGameNotificationManager>();
		setUp?.Invoke(gs);
		gs.SetActive(true);
		EngineHost.Frame(1 / 30f);
		Tutorial.TutorialState = TutorialState.done;
		return pp;
	}

	/// <summary>
	/// What GameManager.Start finds in a level besides GameMaster: the Profile (setUp and achievements as
	/// there), the tagged bucks and OM managers and the HUD's support pulses.
	/// </summary>
	protected static PlayerPreferences Match(Action<GameObject> setUp = null, params AchievementAttributes[] achievements) {
		Go("BucksManager", null, "BucksManager").AddComponent<BucksManager>();
		Go("OMsManager", null, "OMsManager").AddComponent<OMsManager>();
		Go("Supports").AddComponent<NGuiSupportPulsingManager>();
		return Profile(setUp, achievements);
	}

	/// <summary>The program quits (the save is written) and starts anew: a fresh engine and the game's statics.</summary>
	protected static void Quit() {
		EngineHost.SendMessageToAll("OnApplicationQuit", null);
		EngineHost.Reset();
		FreshStatics();
	}

	/// <summary>The "NGUI" object: the screen loader with its touch controller.</summary>
	protected static NGuiTouchController Ngui() {
		NGuiLoader loader = Go("NGUI", null, "NGui").AddComponent<NGuiLoader>();
		return loader.nGuiTouchController = loader.gameObject.AddComponent<NGuiTouchController>();
	}

	/// <summary>
	/// "NGUI_Game" as the level holds it (Scenes.HudWidgets and an aim button), inactive for the test to add to, and
	/// the "NGUI" loader. The GameMaster and GameSettings (with WeaponPreferences) that its start looks up are the test's.
	/// </summary>
	protected static NGuiGameManager NGuiGame() {
		Ngui();
		NGuiGameManager hud = Go("NGUI_Game", null, "NGuiGame", false).AddComponent<NGuiGameManager>();
		hud.aimButton = Go("AimButton", hud.gameObject, null, false);
		Scenes.HudWidgets(hud);
		return hud;
	}

	/// <summary>Runs n frames of the given real duration.</summary>
	protected static void Frames(int n, float seconds = 1 / 30f) {
		for (int i = 0; i < n; i++)
			EngineHost.Frame(seconds);
	}
}
