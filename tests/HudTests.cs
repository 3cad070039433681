/*
 * Builds HUD widgets of the game scene from bare GameObjects and tweens, drives them through their
 * own public methods, and checks what they show and which input they let through as frames pass.
 * Shared builders supply what each fact needs: Texts rewrites the localization table, Sounds gives
 * the SoundManager named clips, Hud assembles the in-game NGUI root with notification and
 * kills-combo tweens, and Settings and Master add the GameSettings match and the GameMaster. Facts
 * set localization and sounds before building the HUD. Several builders end with one frame so
 * Starts have run before a fact calls in.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The in-game HUD, built as the scene holds it, through the game's own HUD code.
/// </summary>
public class HudTests : GameTest {

	/// <summary>
	/// Clears every static non-public field of Localization so cached text is read again. Then,
	/// unless csv is null, writes Localization.txt under the engine's resources path with a
	/// KEY,English header line, the given rows separated by newline characters.
	/// </summary>
	static void Texts(string csv) {
		foreach (FieldInfo f in typeof(Localization).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			f.SetValue(null, null);
		if (csv != null)
			File.WriteAllText(Path.Combine(EngineHost.resourcesPath, "Localization.txt"), "KEY,English\n" + csv);
	}

	/// <summary>
	/// Gives a new SoundManager three clips, named popUp, levelUp and missionComplete, set through
	/// reflection on its fields of those names, so Played can tell which one its AudioSource last
	/// took.
	/// </summary>
	static SoundManager Sounds() {
		var s = Go("SoundManager").AddComponent<SoundManager>();
		foreach (string clip in new[] { "popUp", "levelUp", "missionComplete" })
			typeof(SoundManager).GetField(clip).SetValue(s, AudioClip.Create(clip, 10, 1, 10, false));
		return s;
	}

	/// <summary>
	/// Reads the name of the clip on the SoundManager's AudioSource; clip names match the field
	/// names set in Sounds, so a level-up reads "levelUp".
	/// </summary>
	static string Played(SoundManager s) { return s.GetComponent<AudioSource>().clip.name; }

	/// <summary>
	/// Label text of a descendant found by a slash-separated path such as
	/// "Background/ComboText/ComboTextLbl"; Find returns null on a wrong path, so such a path fails
	/// with a null reference.
	/// </summary>
	static string Text(Component c, string path) { return c.transform.Find(path).GetComponent<UILabel>().text; }

	/// <summary>
	/// Adds the NGUI camera before the touch controller and runs one frame so both have started
	/// before a fact reads UICamera.list.
	/// </summary>
	static NGuiTouchController UiCameraAndNgui() {
		Add<UICamera>("UICamera", null);
		var touch = Ngui();
		Frames(1);
		return touch;
	}

	/// <summary>
	/// A pop-up window with a Background sprite whose alpha tween has duration 0.5 and starts from
	/// 0, and a GrayFader with its own alpha tween.
	/// </summary>
	static GameObject Window(string name, GameObject parent = null) {
		var w = Go(name, parent, null, false);
		Tween<TweenAlpha>(Add<UISprite>("Background", w).gameObject, 0.5f).from = 0;
		Tween<TweenAlpha>(Go("GrayFader", w));
		return w;
	}

	/// <summary>
	/// A bucks gift of "500" for the base camp; SetGiftPopUp runs only after the Foreground already
	/// holds the Amount label and the Bucks and OMs objects.
	/// </summary>
	static NGuiGiftPopUp Gift() {
		var p = Window("GiftPopUp");
		var fg = Go("Foreground", p.transform.Find("Background").gameObject);
		Add<UILabel>("Amount", fg); Go("Bucks", fg); Go("OMs", fg);
		var g = p.AddComponent<NGuiGiftPopUp>();
		g.SetGiftPopUp(new PopUp("500", PopUp.Type.BucksGift, PopUp.Scenes.BaseCamp));
		return g;
	}

	/// <summary>
	/// With the shop tutorial done, one frame after a gift closes, touches and UICamera touch are
	/// off; twenty frames later touch and keyboard are back with the mouse still off. While the
	/// tutorial waits for a weapon upgrade the same close leaves touches allowed at once; after the
	/// fade the pop-up is destroyed, which Unity's overloaded == reports as null, and input touches
	/// stay off.
	/// </summary>
	[Fact]
	public void PopUpBlocksInputUntilItsFadeOut() {
		var touch = UiCameraAndNgui();
		var cam = UICamera.list.buffer[0];
		Sounds();
		ShopTutorialManager.Instance.SetState(ShopTutorialManager.ShopTutorialState.Done);
		Gift().Close();
		Frames(1);
		Assert.False(touch.IsTouchesAllowed || cam.useTouch);
		Frames(20);
		Assert.True(touch.IsInputTouchesAllowed && cam.useTouch && cam.useKeyboard && !cam.useMouse);

		ShopTutorialManager.Instance.SetState(ShopTutorialManager.ShopTutorialState.WaitingForWeaponUpgrade);
		var gift = Gift();
		gift.Close();
		Frames(1);
		Assert.True(touch.IsTouchesAllowed);
		Frames(20);
		Assert.True(gift == null && !touch.IsInputTouchesAllowed);
	}

	/// <summary>NGUI_Game: a HUD part, notification, kills combo with its tweens; one frame starts the level.</summary>
	static NGuiGameManager Hud() {
		// NGuiGame yields the manager whose nGuiKillsCombo and its children already exist; the
		// tweens below are added to what it built.
		var hud = NGuiGame();
		var root = hud.gameObject;
		hud.guiElements = new[] { Go("Ammo", root) };

		var n = Go("Notification", root);
		Tween<TweenScale>(n);
		var view = hud.nguiInGameNotification = n.AddComponent<NGuiInGameNotification>();
		var bcg = Go("Notification bcg", n);
		// Icon and text are switched on only when the background's scale tween finishes and calls
		// ActiveNotificationIconText, so a fresh notification shows its icon some frames late.
		Tween<TweenScale>(bcg).onFinished.Add(new EventDelegate(view.ActiveNotificationIconText));
		Glow(bcg);
		view.notificationIcon = Add<UISprite>("Icon", bcg).gameObject; view.notificationText = Add<UILabel>("Text", bcg).gameObject;
		view.notificationRank = Add<UILabel>("Rank", bcg).gameObject;
		n.SetActive(false);

		var combo = hud.nGuiKillsCombo;
		Tween<TweenScale>(combo.gameObject);
		var kb = Tween<TweenScale>(combo.transform.Find("Background").gameObject).transform;
		Tween<TweenScale>(kb.Find("Foreground").gameObject).onFinished.Add(new EventDelegate(combo.ActivateText));
		Tween<TweenScale>(kb.Find("Foreground/Glow").gameObject);
		root.SetActive(true);
		Frames(1);
		return hud;
	}

	/// <summary>
	/// A Glow sprite with scale and alpha tweens, the pulse carried by the notification and
	/// tutorial backgrounds.
	/// </summary>
	static void Glow(GameObject parent) {
		var glow = Add<UISprite>("Glow", parent).gameObject;
		Tween<TweenScale>(glow); Tween<TweenAlpha>(glow);
	}

	/// <summary>The Match; on GameSettings no weapons and one level.</summary>
	static GameObject Settings() {
		return Match(gs => {
			gs.GetComponent<LevelPreferences>().levelSettings.Add(new LevelSettings());
			gs.AddComponent<WeaponPreferences>().weaponsPrefabs = new Transform[0];
		}).gameObject;
	}

	/// <summary>
	/// Found by tag; if nothing tagged InGameNotificationManager exists yet, FindWithTag returns
	/// null and the call throws.
	/// </summary>
	static InGameNotificationManager Notifications() {
		return GameObject.FindWithTag("InGameNotificationManager").GetComponent<InGameNotificationManager>();
	}

	/// <summary>
	/// Rank 7 fills rank, localized text, the rankIcon sprite and the levelUp sound on the first
	/// frame, with the icon still hidden. Rank 8, queued behind it, leaves "7" showing while the
	/// icon shows and the text hides, takes over only after 85 more frames, and 90 frames after
	/// that nothing shows and the view is inactive.
	/// </summary>
	[Fact]
	public void NotificationsShowOneAtATime() {
		Texts("level_up,Level up!");
		var sounds = Sounds();
		Settings();
		Master();
		var view = Hud().nguiInGameNotification;
		var text = view.notificationText.GetComponent<UILabel>();
		var icon = view.notificationIcon.GetComponent<UISprite>();
		var rank = view.notificationRank.GetComponent<UILabel>();
		var manager = Notifications();
		manager.AddRankNotification(7);
		Frames(1);
		Assert.True(view.IsShowingNotification);
		Assert.Equal("7 Level up! rankIcon levelUp", rank.text + " " + text.text + " " + icon.spriteName + " " + Played(sounds));
		Assert.False(icon.gameObject.activeSelf);
		manager.AddRankNotification(8);
		Frames(8);
		Assert.True(icon.gameObject.activeSelf);
		Assert.False(text.gameObject.activeSelf);
		Assert.Equal("7", rank.text);
		Frames(85);
		Assert.Equal("8", rank.text);
		Frames(90);
		Assert.False(view.IsShowingNotification || view.gameObject.activeSelf);
	}

	/// <summary>
	/// showingTime is cut to 1 to keep timings short. A 5-kill combo arriving while 10 kills show
	/// does not replace them, so the label keeps "10 KILLS 1,500" with the reward in grouped
	/// thousands, and the combo hides itself within 36 frames of the second call. ChangeCombo with
	/// its last flag set swaps the text at once to the kill_combo_max entry, dropping the count,
	/// stays maximized for 25 frames and hides within 15 more.
	/// </summary>
	[Fact]
	public void KillsComboKeepsTheLargerUntilHidden() {
		Texts("kill_combo,{0} KILLS\nkill_combo_max,MAX COMBO");
		Settings(); Master();
		var combo = Hud().nGuiKillsCombo;
		var shown = () => Text(combo, "Background/ComboText/ComboTextLbl") + " " + Text(combo, "Background/Reward/BucksReward");
		combo.showingTime = 1;
		combo.ShowKillsCombo(new KillsComboGameNotification(10, 1500, false));
		Frames(3);
		combo.ShowKillsCombo(new KillsComboGameNotification(5, 300, false));
		Frames(10);
		Assert.True(combo.IsShowingKillsCombo && combo.IsMaximized);
		Assert.Equal("10 KILLS 1,500", shown());
		Frames(26);
		Assert.False(combo.IsShowingKillsCombo || combo.gameObject.activeSelf);

		combo.ShowKillsCombo(new KillsComboGameNotification(3, 100, false));
		Frames(25);
		Assert.Equal("3 KILLS 100", shown());
		combo.ChangeCombo(new KillsComboGameNotification(20, 4000, true));
		Assert.Equal("MAX COMBO 4,000", shown());
		Frames(25);
		Assert.True(combo.IsMaximized);
		Frames(15);
		Assert.False(combo.IsShowingKillsCombo);
	}

	/// <summary>
	/// Tagged GameMaster with a SlowMotionManager beside it; facts reach slow motion through
	/// master.SlowMotionManager.
	/// </summary>
	static GameMaster Master() {
		var g = Go("GameMaster", null, "GameMaster");
		g.AddComponent<SlowMotionManager>();
		return g.AddComponent<GameMaster>();
	}

	/// <summary>
	/// Desktop device type and a MainCamera-tagged camera, then the tagged player with its
	/// behaviours; the CameraManager under it is disabled, and the tutorial fact reads its
	/// touch-pad state through GetComponentInChildren.
	/// </summary>
	static GameObject Player() {
		EngineHost.deviceType = DeviceType.Desktop;
		Go("Main Camera", null, "MainCamera").AddComponent<Camera>();
		var p = Go("Player", null, "Player");
		p.AddComponent<PlayerBehaviour>(); p.AddComponent<PlayerEffectsManager>(); p.AddComponent<MyThirdPersonControl>();
		Go("Camera", p).AddComponent<CameraManager>().enabled = false;
		return p;
	}

	/// <summary>
	/// Activate hides the HUD parts at once and, ten frames on, the notification, with the top line
	/// slid to y 360; Deactivate slides it back to 500, keeps the panel active until that ends,
	/// then shows the parts again. In the cinematic tutorial state they stay hidden. The fader
	/// reads alpha 0 on the call and 1 within 14 frames, and Skip lifts a 0.2 time scale to 1,
	/// marks the scene skipped and hides its button.
	/// </summary>
	[Fact]
	public void CinematicHidesTheHudFaderFadesSkipSkips() {
		Sounds(); Settings();
		var master = Master();
		Player();
		var hud = Hud();
		var ammo = hud.guiElements[0];
		Notifications().AddRankNotification(2);
		var c = Go("Cinematic", hud.gameObject, null, false);
		var panel = c.AddComponent<NGuiCinematicPanel>();
		var top = Tween<TweenPosition>(panel.topLine = Go("Top", c)).transform;
		Tween<TweenPosition>(panel.bottomLine = Go("Bottom", c));
		panel.nGuiGameManager = hud;
		Frames(1);
		Tutorial.TutorialState = TutorialState.done;
		panel.Activate();
		Assert.False(ammo.activeSelf);
		Frames(10);
		Assert.False(hud.nguiInGameNotification.gameObject.activeSelf);
		Assert.Equal(new Vector3(0, 360, 0), top.localPosition);
		panel.Deactivate();
		Frames(10);
		Assert.True(top.localPosition.y == 500 && c.activeSelf);
		Frames(70);
		Assert.False(c.activeSelf || panel.IsActive);
		Assert.True(ammo.activeSelf);
		Tutorial.TutorialState = TutorialState.cinematicTutorial;
		panel.Activate();
		panel.Deactivate();
		Frames(80);
		Assert.False(ammo.activeSelf);

		var fader = hud.nGuiFader;
		var fade = fader.transform.Find("Background").GetComponent<UISprite>();
		fader.Fade(0, 1, 0.3f, 0.1f);
		Assert.True(fader.IsFading && fade.alpha == 0);
		Frames(14);
		Assert.True(!fader.IsFading && fade.alpha == 1);

		var skip = Go("Skip", hud.gameObject).AddComponent<NGuiSkipButton>();
		Frames(1);
		master.SlowMotionManager.SetScaleNow(0.2f, false);
		skip.ExecuteSkip();
		Assert.True(master.SkippedScene && Time.timeScale == 1 && !skip.gameObject.activeSelf);
	}

	/// <summary>
	/// A tutorial target: a sprite named button + "Icon" whose alpha tween goes to 0.3, a scale
	/// tween, and a child named button whose BoxCollider the tutorial switches; the on lambda reads
	/// that collider.
	/// </summary>
	static GameObject Icon(GameObject parent, string button) {
		var i = Add<UISprite>(button + "Icon", parent).gameObject;
		Tween<TweenAlpha>(i).to = 0.3f;
		Tween<TweenScale>(i); Go(button, i).AddComponent<BoxCollider>();
		return i;
	}

	/// <summary>
	/// The fire step sets text key game_tutor_2 and, once active, enables the right touch pad and
	/// the shoot button but not reload or aim; over 12 frames the other icons dim to 0.3 and the
	/// wave shrinks from scale 3 to 1. DeactivateShootIconEffect opens reload and hides the circle.
	/// The aim step shows the aim button, closes the pad and shoot, and survives a hide and show.
	/// </summary>
	[Fact]
	public void TutorialStepHighlightsItsButton() {
		Settings(); Master();
		var pads = Player().GetComponentInChildren<CameraManager>();
		var g = Hud().gameObject;
		var tut = g.GetComponent<NGuiGameManager>().nGuiInGameTutorial;
		var t = tut.gameObject;
		Tween<TweenScale>(t);
		Glow(Tween<TweenScale>(Go("InGameTutorial bcg", t)).gameObject);
		tut.movementIcon = Icon(g, "InnerMovementIcon");
		tut.shootIcon = Icon(g, "ShootIcon");
		tut.ammoIcon = Icon(g, "Ammo");
		tut.reloadIcon = Icon(g, "ReloadCoverButton");
		tut.aimIcon = Icon(g, "AimButton");
		tut.changeWeaponIcon = Icon(g, "WeaponSwitcherButtonPrerended");
		tut.heavyAirStrikeIcon = Icon(g, "SupportButtonEffects");
		var circle = Go("Circle", g, null, false);
		tut.nguiCircleNotification = circle.AddComponent<NGuiCircleNotification>();
		tut.nguiCircleNotification.repeatEvery = 0.3f;
		var wave = Add<UISprite>("Wave", circle).transform;
		Tween<TweenScale>(wave.gameObject); Tween<TweenAlpha>(wave.gameObject);
		t.SetActive(true);
		Func<GameObject, string, bool> on = (icon, b) => icon.transform.Find(b).GetComponent<BoxCollider>().enabled;

		tut.SetTutorial(TutorialState._1_fireTutorial);
		Assert.Equal("game_tutor_2", Text(t.transform, "Text"));
		tut.SetActive(true);
		Assert.True(tut.IsShowingTutorial && pads.IsRightTouchPadEnabled && on(tut.shootIcon, "ShootIcon"));
		Assert.False(on(tut.reloadIcon, "ReloadCoverButton") || on(tut.aimIcon, "AimButton"));
		Assert.Equal(Vector3.one * 3, wave.localScale);
		Frames(12);
		Assert.Equal(0.3f, tut.reloadIcon.GetComponent<UISprite>().alpha, 3);
		Assert.Equal(1f, tut.shootIcon.GetComponent<UISprite>().alpha);
		Assert.Equal(Vector3.one, wave.localScale);
		tut.DeactivateShootIconEffect();
		Assert.True(on(tut.reloadIcon, "ReloadCoverButton"));
		Assert.False(circle.activeSelf);

		tut.SetTutorial(TutorialState.aimTutorial);
		tut.SetActive(true);
		Assert.True(g.GetComponent<NGuiGameManager>().aimButton.activeSelf && on(tut.aimIcon, "AimButton"));
		Assert.False(pads.IsRightTouchPadEnabled || on(tut.shootIcon, "ShootIcon"));
		tut.SetActive(false);
		tut.SetActive(true);
		Frames(10);
		Assert.True(tut.IsShowingTutorial);
	}

	/// <summary>
	/// Places the mouse at (100, 100) with the given left-button state and runs one frame, so false
	/// then true is a fresh press while true twice holds it.
	/// </summary>
	static void Mouse(bool left) {
		EngineHost.SetMouse(new Vector3(100, 100, 0), left, false);
		Frames(1);
	}

	/// <summary>
	/// Opening the picker pauses with time scale 0, presses beneath it leave the field of view
	/// alone, and closing without a choice keeps it open and paused. OnClick, invoked by reflection
	/// as a tap would, marks M4A1 and equips it while AK47 drops to delivered; closing then
	/// unpauses, hides the picker within 20 frames, and a fresh press narrows the view. M4A1 on
	/// 630-pixel source sprites gives m4a1_s at scale 0.275.
	/// </summary>
	[Fact]
	public void ChangeWeaponButtonPausesTheLevelUntilAWeaponIsChosen() {
		EngineHost.deviceType = DeviceType.Desktop;
		var game = Scenes.BuildLevel().GetComponent<GameManager>();
		var wp = GameObject.FindWithTag("GameSettings").GetComponent<WeaponPreferences>();
		var change = GameObject.Find("NGUI_Game").GetComponent<NGuiGameManager>().nGuiChangeWeapon;
		var picker = change.selectWeapons;
		Frames(1);
		var entries = picker.GetComponentsInChildren<NGuiSelectWeapon>(true);
		Assert.Equal(new[] { "AK-47", "M4A1" }, Array.ConvertAll(entries, x => x.weaponName.text));

		float fov = Camera.main.fieldOfView;
		change.ExecuteChangeWeapon();
		Assert.True(picker.IsActive && game.IsPaused && Time.timeScale == 0);
		Mouse(true); Mouse(true);
		picker.DeactiveSelectedWeapon();
		Frames(20);
		Assert.True(picker.gameObject.activeSelf && game.IsPaused && Camera.main.fieldOfView == fov);
		typeof(NGuiSelectWeapon).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(entries[1], null);
		Assert.True(entries[1].selectedMark.activeSelf);
		Assert.Equal(new[] { EquipState.delivered, EquipState.equipped }, new[] { wp.GetWeaponState(WeaponID.AK47), wp.GetWeaponState(WeaponID.M4A1) });
		picker.DeactiveSelectedWeapon();
		Assert.False(entries[1].selectedMark.activeSelf || game.IsPaused || Time.timeScale == 0);
		Frames(20);
		Assert.False(picker.gameObject.activeSelf || picker.IsActive);
		Mouse(false); Mouse(true);
		Assert.True(Camera.main.fieldOfView < fov);

		var silhouette = change.GetComponentInChildren<UISprite>();
		silhouette.sourceWidth = silhouette.sourceHeight = 630;
		change.ChangeSilhouette(WeaponID.M4A1);
		Assert.Equal("m4a1_s", silhouette.spriteName);
		Assert.Equal(0.275f, silhouette.transform.localScale.x, 3);
	}

	/// <summary>
	/// A crosshair prefab of n segments at distance d placed left, up, right, down in that order,
	/// so child 1 is the top and child 2 the right; the rocket one also gets a rotation tween. The
	/// fact reads whichever crosshair ChangeCrosshair produced as the last child.
	/// </summary>
	static Transform Cross(int n, float d, bool rocket = false) {
		var c = Go("Cross");
		Vector3[] dirs = { Vector3.left, Vector3.up, Vector3.right, Vector3.down };
		for (int i = 0; i < n; i++)
			Add<UISprite>("Segment", c).transform.localPosition = dirs[i] * d;
		if (rocket) Tween<TweenRotation>(c);
		EngineHost.MakePrefab(c);
		return c.transform;
	}

	/// <summary>
	/// Assault uses the first cross, and inaccuracy 0.5 puts its top segment at 19 instead of 20.
	/// Shotgun, even asked twice, gives the 30-distance cross with the static dot hidden; with
	/// onlyMg it gives the 20-distance cross with the dot. The rocket effect turns the rotating
	/// cross to 120 degrees in ten frames.
	/// </summary>
	[Fact]
	public void CrosshairFollowsTheWeapon() {
		var player = Player().GetComponent<PlayerBehaviour>();
		var ch = Go("Crosshair").AddComponent<NGuiCrosshair>();
		ch.staticDot = Go("Dot", ch.gameObject);
		ch.crosshairs = new[] { Cross(4, 20), Cross(4, 30), Cross(1, 0), Cross(3, 10, true) };
		Frames(1);
		var built = () => ch.transform.GetChild(ch.transform.childCount - 1);
		ch.ChangeCrosshair(WeaponCategory.assault, false);
		ch.SetInaccurancy(0.5f);
		Assert.Equal(new Vector3(0, 19, 0), built().GetChild(1).localPosition);
		ch.ChangeCrosshair(WeaponCategory.shotgun, false);
		ch.ChangeCrosshair(WeaponCategory.shotgun, false);
		Assert.True(built().GetChild(2).localPosition.x == 30 && !ch.staticDot.activeSelf);
		player.onlyMg = true;
		ch.ChangeCrosshair(WeaponCategory.shotgun, false);
		Assert.True(built().GetChild(2).localPosition.x == 20 && ch.staticDot.activeSelf);
		ch.ChangeCrosshair(WeaponCategory.shotgun, true);
		ch.RocketLauncherCrosshairEffect();
		Frames(10);
		Assert.Equal(120f, built().localEulerAngles.z, 2);
	}

	/// <summary>
	/// NGuiLayerController brings layer 5 back to its object and child after the layer is set to 0.
	/// A score label initialised with SvisleNahoru2 and 2 scales from 2, disables its first Y
	/// tween, rises 100 on the second and keeps X fixed within 100. NGuiCurrency sets sprite,
	/// grouped amount and, for OM, the configured colour.
	/// </summary>
	[Fact]
	public void SmallWidgets() {
		var child = Go("Child", Go("Layered"));
		child.transform.parent.gameObject.AddComponent<NGuiLayerController>().layer = 5;
		Frames(1);
		child.transform.parent.gameObject.layer = 0;
		Frames(1);
		Assert.True(child.transform.parent.gameObject.layer == 5 && child.layer == 5);

		var g = Go("Score");
		Tween<TweenScale>(g); Tween<TweenAlpha>(g); Tween<TweenPosition>(g);
		var up = g.AddComponent<NGuiEnemyScoreTweenLabel>();
		up.tweenYGO = Add<UILabel>("Y", g).gameObject;
		up.tweenY = Tween<TweenPosition>(up.tweenYGO);
		Tween<TweenPosition>(up.tweenYGO);
		up.Init(NGuiGameManager.EnemyScoreTextStyle.SvisleNahoru2, 2);
		var ys = up.tweenYGO.GetComponents<TweenPosition>();
		var x = up.GetComponent<TweenPosition>();
		Assert.True(up.GetComponent<TweenScale>().from == new Vector3(2, 2, 2) && !ys[0].enabled);
		Assert.Equal(100f, ys[1].to.y - ys[1].from.y, 3);
		Assert.True(x.from == x.to && Mathf.Abs(x.from.x) <= 100);

		var cur = Go("Currency").AddComponent<NGuiCurrency>();
		cur.icon = Add<UISprite>("Icon", g); cur.glow = Add<UISprite>("Glow", g); cur.label = Add<UILabel>("Label", g);
		cur.colorCurrencyOM = Color.red;
		cur.SetCurrency(Currency.om, 1234567);
		Assert.Equal("currencyOm 1,234,567 " + Color.red, cur.icon.spriteName + " " + cur.label.text + " " + cur.label.color);
		cur.SetCurrency(Currency.bucks, 999);
		Assert.Equal("currencyCash 999", cur.icon.spriteName + " " + cur.label.text);
	}
}
