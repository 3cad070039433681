using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 10: the in-game HUD built as the scene would hold it (NGUI_Game, its children, which tween calls
/// which method), driven through the first commit's HUD code.
/// </summary>
public class HudTests : GameTest, IDisposable {

	// GameTest nulls static fields with initializers (re-invoking a type initializer does not run it
	// again), and leaves Localization's cache (no initializer) from test to test.
	public HudTests() { UICamera.list = new BetterList<UICamera>(); Texts(null); }

	void IDisposable.Dispose() { Texts(null); Dispose(); }

	static void Texts(string csv) {
		foreach (FieldInfo f in typeof(Localization).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			f.SetValue(null, null);
		if (csv != null)
			File.WriteAllText(Path.Combine(EngineHost.resourcesPath, "Localization.txt"), "KEY,English\n" + csv);
	}

	static GameObject Go(string name, GameObject parent = null, string tag = null) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		return go;
	}

	static T W<T>(string name, GameObject parent) where T : Component { return Go(name, parent).AddComponent<T>(); }

	/// <summary>A tween as the scene keeps it: off until the code plays it.</summary>
	static T Tw<T>(GameObject go, float duration = 0.2f) where T : UITweener {
		T t = go.AddComponent<T>();
		t.duration = duration;
		t.enabled = false;
		return t;
	}

	static SoundManager Sounds() {
		SoundManager s = Go("SoundManager").AddComponent<SoundManager>();
		s.popUp = AudioClip.Create("popUp", 10, 1, 10, false);
		s.levelUp = AudioClip.Create("levelUp", 10, 1, 10, false);
		s.missionComplete = AudioClip.Create("missionComplete", 10, 1, 10, false);
		return s;
	}

	static AudioClip Played(SoundManager s) { return s.GetComponent<AudioSource>().clip; }

	/// <summary>The "NGUI" object with the touch controller, one UI camera and the sound manager.</summary>
	static NGuiTouchController Ngui() {
		W<UICamera>("UICamera", null);
		GameObject ngui = Go("NGUI", null, "NGui");
		NGuiLoader loader = ngui.AddComponent<NGuiLoader>();
		loader.nGuiTouchController = ngui.AddComponent<NGuiTouchController>();
		Frames(1);
		return loader.nGuiTouchController;
	}

	/// <summary>A pop-up or window: Background (fading TweenAlpha) and GrayFader.</summary>
	static GameObject Window(string name, GameObject parent = null) {
		GameObject w = Go(name, parent);
		w.SetActive(false);
		TweenAlpha ta = Tw<TweenAlpha>(Go("Background", w), 0.5f);
		ta.gameObject.AddComponent<UISprite>();
		ta.from = 0;
		Tw<TweenAlpha>(Go("GrayFader", w));
		return w;
	}

	static GiftPopUpPart Gift() {
		GameObject p = Window("GiftPopUp");
		GameObject fg = Go("Foreground", p.transform.Find("Background").gameObject);
		W<UILabel>("Amount", fg);
		Go("Bucks", fg);
		Go("OMs", fg);
		NGuiGiftPopUp g = p.AddComponent<NGuiGiftPopUp>();
		g.SetGiftPopUp(new PopUp("500", PopUp.Type.BucksGift, PopUp.Scenes.BaseCamp));
		return new GiftPopUpPart { view = g, bg = p.transform.Find("Background").GetComponent<TweenAlpha>() };
	}

	class GiftPopUpPart { public NGuiGiftPopUp view; public TweenAlpha bg; }

	[Fact]
	public void PopUpBlocksInputWhileOpenAndIsDestroyedAfterItsFade() {
		NGuiTouchController touch = Ngui();
		SoundManager sounds = Sounds();
		ShopTutorialManager.Instance.SetState(ShopTutorialManager.ShopTutorialState.Done);
		GiftPopUpPart gift = Gift();
		Assert.True(gift.view.gameObject.activeSelf);
		Assert.False(touch.IsInputTouchesAllowed);
		Assert.Equal("popUp", Played(sounds).name);
		Assert.Equal("500", gift.view.transform.Find("Background/Foreground/Amount").GetComponent<UILabel>().text);
		Frames(20);
		Assert.Equal(1f, gift.bg.value);

		gift.view.Close();
		Frames(1);
		UICamera cam = UICamera.list.buffer[0];
		Assert.False(touch.IsTouchesAllowed);
		Assert.False(cam.useTouch);
		Frames(20);
		Assert.True(gift.view == null);
		Assert.True(touch.IsInputTouchesAllowed);
		Assert.True(cam.useTouch && cam.useKeyboard);
		Assert.False(cam.useMouse);
	}

	[Fact]
	public void ShopTutorialWaitingForUpgradeKeepsInputBlockedAfterClose() {
		NGuiTouchController touch = Ngui();
		Sounds();
		ShopTutorialManager.Instance.SetState(ShopTutorialManager.ShopTutorialState.WaitingForWeaponUpgrade);
		GiftPopUpPart gift = Gift();
		gift.view.Close();
		Frames(1);
		Assert.True(touch.IsTouchesAllowed);
		Frames(20);
		Assert.True(gift.view == null);
		Assert.False(touch.IsInputTouchesAllowed);
	}

	/// <summary>NGUI_Game with its HUD parts, the notification view and the kills combo, tweens wired as in the scene.</summary>
	static NGuiGameManager Hud() {
		GameObject root = Go("NGUI_Game");
		root.SetActive(false);
		NGuiGameManager hud = root.AddComponent<NGuiGameManager>();
		hud.aimButton = Go("AimButton", root);
		hud.aimButton.SetActive(false);
		hud.guiElements = new[] { Go("Ammo", root) };

		GameObject n = Go("Notification", root);
		Tw<TweenScale>(n);
		NGuiInGameNotification view = hud.nguiInGameNotification = n.AddComponent<NGuiInGameNotification>();
		GameObject bcg = Go("Notification bcg", n);
		Tw<TweenScale>(bcg).onFinished.Add(new EventDelegate(view.ActiveNotificationIconText));
		GameObject glow = Go("Glow", bcg);
		glow.AddComponent<UISprite>();
		Tw<TweenScale>(glow);
		Tw<TweenAlpha>(glow);
		view.notificationIcon = W<UISprite>("Icon", bcg).gameObject;
		view.notificationText = W<UILabel>("Text", bcg).gameObject;
		view.notificationRank = W<UILabel>("Rank", bcg).gameObject;
		n.SetActive(false);

		GameObject k = Go("KillsCombo", root);
		Tw<TweenScale>(k);
		NGuiKillsCombo combo = hud.nGuiKillsCombo = k.AddComponent<NGuiKillsCombo>();
		GameObject kb = Go("Background", k);
		Tw<TweenScale>(kb);
		Tw<TweenScale>(Go("Foreground", kb)).onFinished.Add(new EventDelegate(combo.ActivateText));
		Tw<TweenScale>(Go("Glow", kb.transform.Find("Foreground").gameObject));
		W<UILabel>("ComboTextLbl", Go("ComboText", kb));
		W<UILabel>("BucksReward", Go("Reward", kb));
		combo.Init();
		k.SetActive(false);
		root.SetActive(true);
		return hud;
	}

	/// <summary>GameSettings with one level whose missions are given.</summary>
	static GameObject Settings(params MissionAttributes[] missions) {
		SaveLoad.data.firstStart = false;
		SaveLoad.data.levels = new SL_Level[0];
		SaveLoad.data.missions = new[] { new SL_Mission[MissionsPreferences.SIZE] };
		GameObject gs = Go("GameSettings", null, "GameSettings");
		gs.SetActive(false);
		LevelSettings level = new LevelSettings();
		level.missionAtts.AddRange(missions);
		gs.AddComponent<LevelPreferences>().levelSettings.Add(level);
		gs.AddComponent<MissionsPreferences>();
		gs.SetActive(true);
		return gs;
	}

	[Fact]
	public void NotificationsShowOneAtATimeWithIconAndTextAfterTheOpening() {
		Texts("miss_fin_Headshots,Make {0} headshots\nlevel_up,Level up!");
		SoundManager sounds = Sounds();
		IntCountMissionAttributes headshots = new IntCountMissionAttributes(MissionType.Headshots);
		headshots.count = 15;
		Settings(headshots);
		NGuiInGameNotification view = Hud().nguiInGameNotification;
		InGameNotificationManager manager = Go("Notifications", null, "InGameNotificationManager").AddComponent<InGameNotificationManager>();

		manager.AddRankNotification(7);
		Frames(1);
		Assert.True(view.IsShowingNotification);
		Assert.Equal("7", view.notificationRank.GetComponent<UILabel>().text);
		Assert.Equal("Level up!", view.notificationText.GetComponent<UILabel>().text);
		Assert.Equal("rankIcon", view.notificationIcon.GetComponent<UISprite>().spriteName);
		Assert.Equal("levelUp", Played(sounds).name);
		Assert.False(view.notificationIcon.activeSelf);
		manager.AddMissionNotification(MissionType.Headshots);
		Frames(8);
		Assert.True(view.notificationIcon.activeSelf);
		Assert.False(view.notificationText.activeSelf);
		Frames(10);
		Assert.True(view.notificationText.activeSelf);
		Assert.Equal("rankIcon", view.notificationIcon.GetComponent<UISprite>().spriteName);

		Frames(75);
		Assert.Equal("Make 15 headshots", view.notificationText.GetComponent<UILabel>().text);
		Assert.Equal("starGold", view.notificationIcon.GetComponent<UISprite>().spriteName);
		Assert.False(view.notificationRank.activeSelf);
		Assert.Equal("missionComplete", Played(sounds).name);
		Frames(90);
		Assert.False(view.IsShowingNotification);
		Assert.False(view.gameObject.activeSelf);

		float full = view.TimeOfAnimation;
		manager.AddRankNotification(8);
		manager.AddRankNotification(9);
		Frames(1);
		Assert.Equal("8", view.notificationRank.GetComponent<UILabel>().text);
		Assert.True(view.TimeOfAnimation < full);
	}

	static GameMaster Master() {
		GameObject g = Go("GameMaster", null, "GameMaster");
		g.AddComponent<SlowMotionManager>();
		return g.AddComponent<GameMaster>();
	}

	/// <summary>Main camera and the player (its camera manager holds the touch pads).</summary>
	static GameObject Player() {
		EngineHost.deviceType = DeviceType.Desktop;
		Go("Main Camera", null, "MainCamera").AddComponent<Camera>();
		GameObject p = Go("Player", null, "Player");
		p.AddComponent<PlayerBehaviour>();
		p.AddComponent<PlayerEffectsManager>();
		p.AddComponent<MyThirdPersonControl>();
		Go("Camera", p).AddComponent<CameraManager>().enabled = false;
		return p;
	}

	static string Text(Component c, string path) { return c.transform.Find(path).GetComponent<UILabel>().text; }

	[Fact]
	public void KillsComboKeepsTheLargerComboUntilHiddenAndChangeComboRestartsTheTimer() {
		Texts("kill_combo,{0} KILLS\nkill_combo_max,MAX COMBO");
		NGuiKillsCombo combo = Hud().nGuiKillsCombo;
		combo.showingTime = 1;
		combo.ShowKillsCombo(new KillsComboGameNotification(10, 1500, false));
		Frames(3);
		combo.ShowKillsCombo(new KillsComboGameNotification(5, 300, false));
		Frames(10);
		Assert.True(combo.IsShowingKillsCombo && combo.IsMaximized);
		Assert.Equal("10 KILLS", Text(combo, "Background/ComboText/ComboTextLbl"));
		Assert.Equal("1,500", Text(combo, "Background/Reward/BucksReward"));
		Frames(26);
		Assert.False(combo.IsShowingKillsCombo);
		Assert.False(combo.gameObject.activeSelf);

		combo.ShowKillsCombo(new KillsComboGameNotification(3, 100, false));
		Frames(10);
		Assert.Equal("3 KILLS", Text(combo, "Background/ComboText/ComboTextLbl"));
		Frames(15);
		combo.ChangeCombo(new KillsComboGameNotification(20, 4000, true));
		Assert.Equal("MAX COMBO", Text(combo, "Background/ComboText/ComboTextLbl"));
		Assert.Equal("4,000", Text(combo, "Background/Reward/BucksReward"));
		Frames(25);
		Assert.True(combo.IsMaximized);
		Frames(15);
		Assert.False(combo.IsShowingKillsCombo);
	}

	[Fact]
	public void CinematicHidesTheHudAndNotificationThenRestoresItOnceTheTutorialIsDone() {
		Sounds();
		Settings();
		GameMaster master = Master();
		Player();
		NGuiGameManager hud = Hud();
		Go("Notifications", null, "InGameNotificationManager").AddComponent<InGameNotificationManager>().AddRankNotification(2);
		GameObject c = Go("Cinematic", hud.gameObject);
		c.SetActive(false);
		NGuiCinematicPanel panel = c.AddComponent<NGuiCinematicPanel>();
		Transform top = Tw<TweenPosition>(panel.topLine = Go("Top", c)).transform, bottom = Tw<TweenPosition>(panel.bottomLine = Go("Bottom", c)).transform;
		panel.nGuiGameManager = hud;
		Frames(1);
		Assert.True(hud.nguiInGameNotification.IsShowingNotification);

		Tutorial.TutorialState = TutorialState.done;
		panel.Activate();
		Assert.False(hud.guiElements[0].activeSelf);
		Frames(10);
		Assert.False(hud.nguiInGameNotification.gameObject.activeSelf);
		Assert.Equal(new Vector3(0, 360, 0), top.localPosition);
		Assert.Equal(new Vector3(0, -360, 0), bottom.localPosition);
		panel.Deactivate();
		Frames(10);
		Assert.Equal(new Vector3(0, 500, 0), top.localPosition);
		Assert.True(c.activeSelf);
		Frames(70);
		Assert.False(c.activeSelf || panel.IsActive);
		Assert.True(hud.guiElements[0].activeSelf);

		Tutorial.TutorialState = TutorialState.cinematicTutorial;
		panel.Activate();
		panel.Deactivate();
		Frames(80);
		Assert.False(hud.guiElements[0].activeSelf);

		GameObject f = Go("Fader", hud.gameObject);
		UISprite fade = W<UISprite>("Background", f);
		Tw<TweenAlpha>(fade.gameObject);
		Go("TimeOut", fade.gameObject);
		NGuiFader fader = f.AddComponent<NGuiFader>();
		fader.Init();
		fader.Fade(0, 1, 0.3f, 0.1f);
		Assert.True(fader.IsFading);
		Assert.Equal(0f, fade.alpha);
		Frames(14);
		Assert.False(fader.IsFading);
		Assert.Equal(1f, fade.alpha);

		NGuiSkipButton skip = Go("Skip", hud.gameObject).AddComponent<NGuiSkipButton>();
		Frames(1);
		master.SlowMotionManager.SetScaleNow(0.2f, false);
		skip.ExecuteSkip();
		Assert.True(master.SkippedScene);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(skip.gameObject.activeSelf);
	}
}
