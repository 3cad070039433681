/*
 * Tests saving, the cloud-save conflict, queued gift pop-ups, the tutorial state and the language
 * by building scene objects by hand and stepping frames. Settings assembles the GameSettings
 * object whose components load the save into the static SaveLoad.data. Restart ends a run, so a
 * second Settings call acts as the next game start. Camp and PopUpPrefab build the pop-up manager
 * and its prefabs, OtherDeviceSaved rewrites the stored cloud bytes, and Press, Shown and Label
 * click and read the pop-ups. Camp must run before Settings whenever a test expects the conflict
 * pop-up to appear.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Cloud;
using UnityEngine;
using Xunit;

/// <summary>Saving, the cloud-save conflict, pop-ups, tutorial state and language.</summary>
public class SaveTests : GameTest {
	/// <summary>
	/// Reads and writes the cloud bytes as XML SaveData for CloudCopy and OtherDeviceSaved.
	/// </summary>
	static readonly XmlSerializer xml = new XmlSerializer(typeof(SaveData));

	/// <summary>GameSettings as a scene holds it: the save, the preference components and what they find.</summary>
	static PlayerPreferences Settings() {
		GameObject player = new GameObject("Player");
		player.AddComponent<PlayerAttributes>();
		new GameObject("AchievementManager") { tag = "AchievementManager" }.AddComponent<AchievementManager>();
		ArmorAttributes armor = new GameObject("Armor").AddComponent<ArmorAttributes>();
		GameObject go = new GameObject("GameSettings") { tag = "GameSettings" };
		// Kept inactive so that every component and field below is in place before any of them
		// wakes; activating the object later wakes them together.
		go.SetActive(false);
		go.AddComponent<DontDestroyOnLoad>();
		go.AddComponent<SaveLoad>();
		// Two ranks, at 1000 and 3000 required XP.
		go.AddComponent<RankPreferences>().rankSettings = new[] { new RankPreferences.RankSettings { requiredXP = 1000 }, new RankPreferences.RankSettings { requiredXP = 3000 } };
		PlayerPreferences pp = go.AddComponent<PlayerPreferences>();
		pp.playerPrefab = player.transform;
		pp.settings = new PlayerState();
		pp.dailyBonus = new DailyBonus();
		LevelPreferences lp = go.AddComponent<LevelPreferences>();
		// Two levels, needing -1 and 5 stars; the count is set to match the two entries.
		lp.levelSettings.Add(new LevelSettings { neededStars = -1 });
		lp.levelSettings.Add(new LevelSettings { neededStars = 5 });
		lp.levelSettingsCount = 2;
		go.AddComponent<MissionsPreferences>();
		AchievementPreferences ap = go.AddComponent<AchievementPreferences>();
		ap.achievementAtts.Add(new IntCountAchievAttributes(Achievement.Type.Money) { count = 500, reward = 100, xp = 50 });
		ap.achievementAtts.Add(new IntCountAchievAttributes(Achievement.Type.KillEnemiesWithGrenade) { count = 10 });
		ArmorPreferences arp = go.AddComponent<ArmorPreferences>();
		arp.basicAttributes = armor;
		arp.armors = new[] { new Armor { attributes = armor } };
		go.SetActive(true);
		// Lets two frames pass so the newly woken components have started before the test reads
		// them.
		Frames(2);
		return pp;
	}

	/// <summary>The game quits and starts again: the engine's quit message, a fresh engine (and Tutorial's state), then the scene is built anew.</summary>
	static void Restart() {
		Quit();
		// Tutorial's state is static, so it is reset here; the tutorial test then shows that the
		// next Settings call restores the value from the save.
		Tutorial.TutorialState = TutorialState.introTutorial;
	}

	static SaveData CloudCopy() {
		// Valid only once something has been saved to the cloud, since the first test shows that
		// CloudStorage.Load returns null before the first pause.
		return (SaveData)xml.Deserialize(new MemoryStream(CloudStorage.Load()));
	}

	/// <summary>The cloud copy as another device saved it later.</summary>
	static void OtherDeviceSaved(int bucks, int rank) {
		SaveData d = CloudCopy();
		// An empty device name is shown as "progress_unknown_device" in the conflict pop-up.
		d.saveInfo.deviceName = "";
		// Adds 3600 to the saved timestamp, making this copy later than the local one.
		d.saveInfo.timestamp += 3600;
		d.playerPreferences.bucksCount = bucks;
		d.playerPreferences.currentRank = rank;
		d.playerPreferences.OMCount = 30;
		// Lets the conflict test check that choosing the cloud copy brings in its tutorial state.
		d.tutorialState = TutorialState.done;
		MemoryStream stream = new MemoryStream();
		xml.Serialize(stream, d);
		CloudStorage.Save(stream.ToArray());
	}

	static Transform Child(Transform t, string path) {
		// Finds or creates each path segment in turn, so existing parents are reused;
		// "Background/Foreground/Amount" on a new root creates three nested objects.
		foreach (string name in path.Split('/')) {
			Transform next = t.Find(name);
			if (next == null) {
				next = new GameObject(name).transform;
				next.parent = t;
			}
			t = next;
		}
		return t;
	}

	/// <summary>A pop-up prefab: faded Background/Foreground and GrayFader, a label or object at each path under Foreground.</summary>
	static GameObject PopUpPrefab<T>(params string[] paths) where T : NGuiBasicPopUp {
		GameObject go = new GameObject(typeof(T).Name);
		go.AddComponent<T>();
		// Both faders start fully transparent and fade over half a second; the gift test sees
		// alpha below 0.1 just after showing and 1 after 20 frames.
		foreach (string fader in new[] { "Background", "GrayFader" }) {
			Transform t = Child(go.transform, fader);
			t.gameObject.AddComponent<UISprite>();
			TweenAlpha ta = t.gameObject.AddComponent<TweenAlpha>();
			ta.from = 0f;
			ta.duration = 0.5f;
		}
		foreach (string path in paths)
			Child(go.transform, "Background/Foreground/" + path).gameObject.AddComponent<UILabel>();
		EngineHost.MakePrefab(go);
		return go;
	}

	/// <summary>The base camp's NGUI: loader with touch controller, sounds, the pop-up manager, the screens that start it.</summary>
	static NGuiTouchController Camp() {
		NGuiTouchController touch = Ngui();
		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		// The tests tell which sound played by these clip names.
		sound.popUp = AudioClip.Create("popUp", 44100, 1, 44100, false);
		sound.click01 = AudioClip.Create("click01", 4410, 1, 44100, false);
		NGuiPopUpManager manager = new GameObject("PopUps") { tag = "NGuiPopUpManager" }.AddComponent<NGuiPopUpManager>();
		manager.giftPopUpPrefab = PopUpPrefab<NGuiGiftPopUp>("Amount", "Bucks", "OMs");
		List<string> labels = new List<string>();
		// Ten label paths, the same five under Local and under Cloud, one for each side of the
		// conflict.
		foreach (string side in new[] { "Local/", "Cloud/" })
			foreach (string label in new[] { "DeviceName", "DateTime", "Rank/RankBar/Label", "Bucks/CurrencyBucksLabel", "OMs/CurrencyOmLabel" })
				labels.Add(side + label);
		manager.cloudSavePopUpPrefab = PopUpPrefab<NGuiCloudSavePopUp>(labels.ToArray());
		GameObject screens = new GameObject("NGuiScreens");
		// Inactive until every screen field is set; all seven fields share one placeholder
		// transform.
		screens.SetActive(false);
		NGuiScreens s = screens.AddComponent<NGuiScreens>();
		s.backgroundPanel = s.nGuiScreenMainMenu = s.nGuiScreenWeapons = s.nGuiScreenUpgrades = s.nGuiScreenStore = s.nGuiScreenProfile = s.nGuiScreenLevels = new GameObject("Screen").transform;
		screens.SetActive(true);
		return touch;
	}

	/// <summary>A button pressed in the next frame (NGUI runs its click inside the frame).</summary>
	class Button : MonoBehaviour {
		public Action onClick;
		void Update() {
			// Runs inside Update, as an NGUI click would, then removes the button so the action
			// fires only once.
			onClick();
			Destroy(gameObject);
		}
	}

	static void Press(Action onClick) {
		new GameObject("Button").AddComponent<Button>().onClick = onClick;
		// One frame is enough for the button's Update to run.
		Frames(1);
	}

	static T Shown<T>() where T : Component {
		// Returns null when the manager has no such pop-up among its active children, which the
		// tests use to assert that nothing is shown.
		return GameObject.FindWithTag("NGuiPopUpManager").GetComponentInChildren<T>();
	}

	static string Label(string path) {
		// Reads a label's text under the Foreground of the conflict pop-up that is being shown.
		return Shown<NGuiCloudSavePopUp>().transform.Find("Background/Foreground/" + path).GetComponent<UILabel>().text;
	}

	[Fact]
	public void PauseSavesToTheCloudAndTheNextStartCountsTheVisitAndKeepsTheFirstStartDate() {
		// The pause below stores 800, so the starting balance is 100 plus the 700 added here.
		Settings().AddBucks(700);
		Assert.Equal(1, SaveLoad.data.visitGameCount);
		DateTime firstStart = SaveLoad.data.firstStartDateTime;
		Assert.True((DateTime.Now - firstStart).TotalMinutes < 1);
		Assert.Null(CloudStorage.Load());
		// The pause message alone writes the save to the cloud.
		EngineHost.SendMessageToAll("OnApplicationPause", true);
		Assert.Equal(800, CloudCopy().playerPreferences.bucksCount);

		Restart();
		Settings();
		// The second start counts a second visit but keeps the first start date.
		Assert.Equal(2, SaveLoad.data.visitGameCount);
		Assert.Equal(firstStart, SaveLoad.data.firstStartDateTime);
	}

	[Fact]
	public void CloudConflictShowsBothSavesAndUseCloudRestartsWithTheCloudCopy() {
		Settings().AddBucks(700);
		Restart();
		// After the restart, the local save holds 800 and the cloud holds 9000 with a later
		// timestamp, which gives the conflict.
		OtherDeviceSaved(9000, 1);
		// Loading "Loader" builds settings anew, so choosing the cloud copy can be seen as a
		// reload.
		EngineHost.RegisterLevel("Loader", () => Settings());
		// Objects carrying the tags the cloud-choice code runs into during the reload.
		GameObject gameMaster = new GameObject("GameMaster") { tag = "GameMaster" };
		gameMaster.AddComponent<GameMaster>();
		gameMaster.AddComponent<SlowMotionManager>();
		new GameObject("BucksManager") { tag = "BucksManager" }.AddComponent<BucksManager>();
		new GameObject("OMsManager") { tag = "OMsManager" }.AddComponent<OMsManager>();
		new GameObject("InGameNotificationManager") { tag = "InGameNotificationManager" }.AddComponent<InGameNotificationManager>();
		gameMaster.AddComponent<NGuiSupportPulsingManager>();
		GameObject player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<PlayerBehaviour>();
		player.AddComponent<PlayerEffectsManager>();
		NGuiTouchController touch = Camp();
		Settings();

		NGuiCloudSavePopUp popUp = Shown<NGuiCloudSavePopUp>();
		Assert.True(popUp.IsShowingCloudSavePopUp);
		Assert.False(touch.IsInputTouchesAllowed);
		Assert.Equal("popUp", SoundManager.Instance.GetComponent<AudioSource>().clip.name);
		Assert.Equal(SystemInfo.deviceName, Label("Local/DeviceName"));
		Assert.Equal("progress_unknown_device", Label("Cloud/DeviceName"));
		Assert.Equal("800", Label("Local/Bucks/CurrencyBucksLabel"));
		// Cloud bucks are shown with digit grouping, as "9,000".
		Assert.Equal("9,000", Label("Cloud/Bucks/CurrencyBucksLabel"));
		Assert.Equal("1", Label("Cloud/Rank/RankBar/Label"));
		Assert.Equal("30", Label("Cloud/OMs/CurrencyOmLabel"));
		// Time runs at full speed through 55 frames and has slowed by frame 65.
		Frames(55);
		Assert.Equal(1f, Time.timeScale);
		Frames(10);
		Assert.True(Time.timeScale < 1f);

		// Choosing the cloud copy restores the time scale, reloads Loader and leaves exactly one
		// GameSettings, which holds the cloud's 9000 bucks and finished tutorial.
		Press(popUp.ExecuteCloudSave);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Loader", Application.loadedLevelName);
		Assert.Single(GameObject.FindGameObjectsWithTag("GameSettings"));
		Assert.Equal(9000, GameObject.FindWithTag("GameSettings").GetComponent<PlayerPreferences>().BucksCount);
		Assert.Equal(TutorialState.done, Tutorial.TutorialState);
	}

	[Fact]
	public void CloudCopyIsTakenWhenAloneKeptWhenEqualAndOverwrittenByUseLocal() {
		Settings().AddBucks(700);
		Restart();
		// With the local save gone, the cloud copy alone is taken without a pop-up.
		Directory.Delete(Application.persistentDataPath, true);
		Camp();
		PlayerPreferences pp = Settings();
		Assert.Equal(800, pp.BucksCount);
		Assert.Null(Shown<NGuiBasicPopUp>());
		Restart();
		// With the cloud copy gone, the next start writes the local 800 to the cloud without a
		// pause.
		Directory.Delete(Application.persistentDataPath + "-cloud", true);
		Camp();
		Settings();
		Assert.Equal(800, CloudCopy().playerPreferences.bucksCount);
		Restart();
		Camp();
		Settings();
		// Equal copies show no pop-up.
		Assert.Null(Shown<NGuiBasicPopUp>());

		Restart();
		OtherDeviceSaved(9000, 1);
		NGuiTouchController touch = Camp();
		pp = Settings();
		NGuiCloudSavePopUp popUp = Shown<NGuiCloudSavePopUp>();
		// Bucks gained while the pop-up is open are kept: choosing local writes 805 and this
		// device's name to the cloud.
		pp.AddBucks(5);
		Press(popUp.ExecuteLocalSave);
		Assert.Equal(805, CloudCopy().playerPreferences.bucksCount);
		Assert.Equal(SystemInfo.deviceName, CloudCopy().saveInfo.deviceName);
		Assert.Equal(805, SaveLoad.data.playerPreferences.bucksCount);
		Assert.Equal("click01", SoundManager.Instance.GetComponent<AudioSource>().clip.name);
		// By 20 frames the pop-up is destroyed and touches are allowed again.
		Frames(20);
		Assert.False(popUp);
		Assert.True(touch.IsInputTouchesAllowed);
	}

	[Fact]
	public void QueuedGiftsShowOneAtATimeThroughTheBasicPopUp() {
		// Gifts queued before the manager exists are shown once Camp builds it.
		PopUpManager.Instance.AddGiftPopUp(Currency.bucks, 10000);
		PopUpManager.Instance.AddGiftPopUp(Currency.om, 25);
		NGuiTouchController touch = Camp();
		Frames(1);
		NGuiGiftPopUp gift = Shown<NGuiGiftPopUp>();
		Transform foreground = gift.transform.Find("Background/Foreground");
		// Only one gift is shown at a time; the first is 10000 bucks.
		Assert.Single(GameObject.FindWithTag("NGuiPopUpManager").GetComponentsInChildren<NGuiGiftPopUp>());
		Assert.Equal("10,000", foreground.Find("Amount").GetComponent<UILabel>().text);
		Assert.True(foreground.Find("Bucks").gameObject.activeSelf);
		Assert.False(foreground.Find("OMs").gameObject.activeSelf);
		Assert.False(touch.IsInputTouchesAllowed);
		Assert.Equal("popUp", SoundManager.Instance.GetComponent<AudioSource>().clip.name);
		UISprite background = gift.transform.Find("Background").GetComponent<UISprite>();
		Assert.True(background.alpha < 0.1f);
		Frames(20);
		Assert.Equal(1f, background.alpha);

		// Closing fades the pop-up out: it still exists after 5 frames and is gone by 20, when the
		// queued 25 OM gift takes its place with touches still blocked.
		Press(gift.Close);
		Frames(5);
		Assert.True(background.alpha < 0.9f);
		Assert.True(gift);
		Frames(15);
		Assert.False(gift);
		gift = Shown<NGuiGiftPopUp>();
		Assert.Equal("25", gift.transform.Find("Background/Foreground/Amount").GetComponent<UILabel>().text);
		Assert.True(gift.transform.Find("Background/Foreground/OMs").gameObject.activeSelf);
		Assert.False(touch.IsInputTouchesAllowed);
	}

	[Fact]
	public void TutorialStartsAtTheIntroAndGoesOnFromTheSavedState() {
		Settings();
		// A fresh start begins at the intro tutorial.
		Assert.Equal(TutorialState.introTutorial, Tutorial.Current.GetTutorialState());
		Tutorial.TutorialState = TutorialState._3_droneTutorial;
		Restart();
		Settings();
		Assert.Equal(TutorialState._3_droneTutorial, Tutorial.TutorialState);
	}

	static UIPopupList LanguageList() {
		GameObject go = new GameObject("Language");
		// The popup list is added before the language selection component wakes.
		go.SetActive(false);
		UIPopupList list = go.AddComponent<UIPopupList>();
		go.AddComponent<NGuiPopupLanguageSelection>();
		go.SetActive(true);
		Frames(1);
		return list;
	}

	[Fact]
	public void LanguageChosenInThePopupListIsSetAndShownAgainAfterARestart() {
		// A localization table with English and Spanish columns and one key, "play".
		File.WriteAllText(Path.Combine(EngineHost.resourcesPath, "Localization.txt"), "KEY,English,Spanish\nplay,Play,Jugar");
		Settings();
		UIPopupList list = LanguageList();
		// The list shows the current language in capitals.
		Assert.Equal("ENGLISH", list.value);
		// Setting the list's value switches Localization and stores the language in the save, so
		// after the restart the list again shows Spanish and "play" reads "Jugar".
		list.value = "ESPAÑOL";
		Assert.Equal("Spanish", Localization.language);
		Assert.Equal(SystemLanguage.Spanish, SaveLoad.data.language);
		Restart();
		Settings();
		Assert.Equal("ESPAÑOL", LanguageList().value);
		Assert.Equal("Jugar", Localization.Get("play"));
	}
}
