/*
 * Builds small base-camp scenes from GameTest helpers and checks menu behaviour by stepping frames
 * and reading results. The scenes cover screen visibility and the fader, the level screen,
 * connection-listener calls, armory tiles, scroll pointers, weapon shop values, sale rules and the
 * waiting timer. Settings fills an inactive GameSettings object and only then activates it, so its
 * components start with every field already set. ArmorTile and Weapon call Settings first, so each
 * test that uses them sees the same player, ranks, armor and perks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Base-camp screens, level screen, armory tile, scroll pointers, shop values and timers.</summary>
public class MenuTests : GameTest {
	/// <summary>
	/// The fixed price of 1999 is what the tiles show, as "1,999" when not on sale and as "499"
	/// beside "75% off" when on sale.
	/// </summary>
	static ArmorAttributes Att(float armor, bool sale = false) {
		ArmorAttributes a = Add<ArmorAttributes>("Attributes");
		a.armor = armor;
		a.price = 1999;
		a.isSale = sale;
		return a;
	}

	/// <summary>
	/// A single armor entry for ArmorPreferences, whose index is the one ArmorTile later passes to
	/// Init.
	/// </summary>
	static Armor Arm(float armor, EquipState state, bool sale = false) { return new Armor { attributes = Att(armor, sale), equipState = state }; }

	/// <summary>The base camp's GameSettings: rank 5, basic armor 30, two levels, perks at level 1.</summary>
	static GameObject Settings(params Armor[] armors) {
		// The object stays inactive until every preference component below is filled, so none of
		// them starts on half-set data.
		GameObject gs = Go("GameSettings", null, "GameSettings");
		gs.SetActive(false);
		// Only the tag is given here; no component is added to this object.
		Go("Achievements", null, "AchievementManager");
		PlayerPreferences pp = gs.AddComponent<PlayerPreferences>();
		// The tile test reads maxArmor from this object: basic armor 30 plus the equipped armor's
		// 100 gives 130.
		pp.playerPrefab = Add<PlayerAttributes>("Player").transform;
		pp.settings = new PlayerState { currentRank = 5 };
		gs.AddComponent<RankPreferences>().rankSettings = new[] { new RankPreferences.RankSettings() };
		ArmorPreferences ap = gs.AddComponent<ArmorPreferences>();
		ap.basicAttributes = Att(30);
		ap.armors = armors;
		gs.AddComponent<LevelPreferences>().levelSettings = new List<LevelSettings> { new LevelSettings(), new LevelSettings() };
		gs.AddComponent<PerkPreferences>();
		// With currentLevel 1, each perk uses its second multiplier, so a shop fire rate of 10
		// becomes 20 and a reload speed of 3 becomes 1.5.
		foreach ((Type t, PerkType type, float multiplier) p in new[] { (typeof(AccuracyPerk), PerkType.Accuracy, 1.1f), (typeof(FireRatePerk), PerkType.FireRate, 2f), (typeof(ReloadingPerk), PerkType.Reloading, 0.5f) }) {
			Perk perk = (Perk)gs.AddComponent(p.t);
			perk.type = p.type;
			perk.levelMultipliers = new[] { 1f, p.multiplier };
			perk.currentLevel = 1;
		}
		// Activating the object starts every component added above at once.
		gs.SetActive(true);
		return gs;
	}

	[Fact]
	public void ScreensHideFindLoaderAndFade() {
		NGuiTouchController touch = Ngui();
		Add<NGuiPopUpManager>("PopUps").tag = "NGuiPopUpManager";

		GameObject root = Go("Screens");
		root.SetActive(false);
		NGuiScreens s = root.AddComponent<NGuiScreens>();
		// Every public Transform or GameObject field of NGuiScreens gets a child named after the
		// field, which is why the names in shown are field names.
		foreach (FieldInfo f in typeof(NGuiScreens).GetFields())
			if (f.FieldType == typeof(Transform)) f.SetValue(s, Go(f.Name, root).transform);
			else if (f.FieldType == typeof(GameObject)) f.SetValue(s, Go(f.Name, root));
		UIPanel panel = s.screenFader.gameObject.AddComponent<UIPanel>();
		// The fader fades to alpha 0 over 0.3 s.
		Tween<TweenAlpha>(s.screenFader.gameObject, 0.3f).to = 0;
		root.SetActive(true);
		string[] shown = { "nGuiMainBar", "nGuiScreenWarmap", "nGuiScreenArmory", "nGuiScreenSlots", "screenFader", "background1", "background2" };
		// A child must be active exactly when its name is in shown.
		foreach (Transform screen in root.transform)
			Assert.True(Array.IndexOf(shown, screen.name) >= 0 == screen.gameObject.activeSelf, screen.name);

		Frames(1);
		// Starting the fader sets alpha to 1 and blocks touches; after 6 frames of 0.1 s, longer
		// than the 0.3 s tween, alpha is 0 and touches are allowed again.
		s.StartScreenFader();
		Assert.Equal((1f, false), (panel.alpha, touch.IsTouchesAllowed));
		Frames(6, 0.1f);
		Assert.Equal((0f, true), (panel.alpha, touch.IsTouchesAllowed));
		s.ReverseScreenFader();
		Frames(4, 0.1f);
		Assert.Equal(1f, panel.alpha);
		// HideScreenWithFader puts alpha straight back to 1 from the 0.2 set here, without waiting
		// for frames.
		panel.alpha = 0.2f;
		s.HideScreenWithFader();
		Assert.Equal(1f, panel.alpha);
		// The Clean background shows only background2; Gun shows only background1.
		s.SetBackgroundScreenType(NGuiScreens.BackgroundType.Clean);
		Assert.True(!s.background1.activeSelf && s.background2.activeSelf);
		s.SetBackgroundScreenType(NGuiScreens.BackgroundType.Gun);
		Assert.True(s.background1.activeSelf && !s.background2.activeSelf);
	}

	/// <summary>
	/// Records each call as a token: "r" with the reachability's integer value, or "i" or "s" with
	/// the new bool, so the order of calls can be compared as one string.
	/// </summary>
	class Listener : InternetConnectionStatus.Listener {
		public string told = "";
		public void InternetReachabilityChanged(NetworkReachability o, NetworkReachability n) { told += " r" + (int)n; }
		public void InternetConnectionChanged(bool o, bool n) { told += " i" + n; }
		public void BrarozoServerOnlineChanged(bool o, bool n) { told += " s" + n; }
	}

	[Fact]
	public void LevelScreenShowsLevelsAndRefreshesPurchasesWhenOnline() {
		Settings(Arm(0, EquipState.equipped));
		Ngui();
		Add<Brarozo.InAppPurchase.PurchaseController>("BrarozoInAppPurchaseController");
		NGuiScreenLevels screen = Add<NGuiScreenLevels>("ScreenLevels");
		NGuiLevel[] levels = screen.nGuiLevels = new[] { Add<NGuiLevel>("Level0", screen.gameObject), Add<NGuiLevel>("Level1", screen.gameObject) };
		// The level tiles start hidden; Activate must show both of them.
		foreach (NGuiLevel level in levels)
			level.gameObject.SetActive(false);
		screen.loadingPanel = Go("Loading", screen.gameObject);
		screen.loadingPanel.AddComponent<UIPanel>();
		screen.loadingPanelTweenAlpha = Tween<TweenAlpha>(screen.loadingPanel, 1);
		screen.loadingPanelTweenAlpha.from = 0;
		screen.loadingPanel.SetActive(false);
		Frames(1);
		// Load requests are counted from here, so only requests caused by the screen are compared.
		int loads = AndroidPlugin.loadRequests;

		screen.Activate();
		Assert.Equal((true, true), (levels[0].gameObject.activeSelf, levels[1].gameObject.activeSelf));
		Frames(2);
		// Two frames after Activate, exactly one load request has been made.
		Assert.Equal(loads + 1, AndroidPlugin.loadRequests);
		string server = EngineHost.downloadServerPath;
		// The download server path points at a folder under the test directory for these frames
		// and is restored after Deactivate.
		EngineHost.downloadServerPath = Path.Combine(dir, "down");
		Frames(40, 0.1f);
		// The loading panel's alpha tween runs from 0 over 1 s, so 2 s of frames are enough to
		// reach 1.
		screen.ActivateLoadingPanel();
		Frames(20, 0.1f);
		Assert.Equal((true, 1f), (screen.loadingPanel.activeSelf, screen.loadingPanel.GetComponent<UIPanel>().alpha));
		screen.DeactivateLoadingPanel();
		Assert.False(screen.loadingPanel.activeSelf);

		screen.Deactivate();
		Assert.False(levels[0].gameObject.activeSelf);
		EngineHost.downloadServerPath = server;
		Frames(40, 0.1f);
		// Another 4 s after Deactivate add no load request.
		Assert.Equal(loads + 1, AndroidPlugin.loadRequests);
	}

	[Fact]
	public void ConnectionListenerIsToldOnlyOfChanges() {
		Listener listener = new Listener();
		InternetConnectionStatus.RegisterListener(listener);
		InternetConnectionStatus.StartCheckingConnection(1);
		// Each reachability is held for 11 frames of 0.1 s. The repeated LAN value adds nothing,
		// and the last step from carrier to LAN adds only "r2", because the connection stays up.
		foreach (NetworkReachability reach in new[] { NetworkReachability.ReachableViaLocalAreaNetwork, NetworkReachability.ReachableViaLocalAreaNetwork, NetworkReachability.NotReachable,
			NetworkReachability.ReachableViaCarrierDataNetwork, NetworkReachability.ReachableViaLocalAreaNetwork }) {
			EngineHost.internetReachability = reach;
			Frames(11, 0.1f);
		}
		InternetConnectionStatus.UnregisterListener(listener);
		// After unregistering, the drop to NotReachable must leave the recorded string unchanged.
		EngineHost.internetReachability = NetworkReachability.NotReachable;
		Frames(11, 0.1f);
		Assert.Equal(" r2 iTrue sTrue r0 iFalse sFalse r1 iTrue sTrue r2", listener.told);
	}

	/// <summary>The armory screen (UIRoot height 480) and the tile of the armor at index after Init.</summary>
	static NGuiArmor ArmorTile(int index) {
		// The model-scale results below (0.8 and 2) come from a tile built under this UIRoot.
		Add<UIRoot>("UIRoot").manualHeight = 480;
		NGuiScreenArmory armory = Add<NGuiScreenArmory>("ScreenArmory");
		// The green bucks colour is the one the tile's price label must take.
		armory.subPreview = new ArmorSubPreview { colorCurrencyBucks = Color.green };
		armory.subPreviewPanel = Go("SubPreview", armory.gameObject);
		// The sub-preview starts hidden; GameObject.Find only finds active objects, so the tests
		// find it by name only after a click has shown it.
		armory.subPreviewPanel.SetActive(false);
		armory.subPreviewArmorName = Add<UILabel>("Name", armory.gameObject);
		GameObject model = Go("Model");
		model.AddComponent<Animator>();
		model.AddComponent<ArmorAnimationManager>();
		// The renderer sits at Transform/Graphics, the path the fade test reads the material
		// colour from.
		_ = Add<SkinnedMeshRenderer>("Graphics", Go("Transform", model)).material;
		EngineHost.MakePrefab(model);
		// One prefab entry per armor index, both pointing at the same model.
		armory.armorPrefabs = new[] { model.transform, model.transform };
		GameObject go = Go("Tile");
		go.SetActive(false);
		NGuiArmor tile = go.AddComponent<NGuiArmor>();
		go.AddComponent<BoxCollider>();
		// Every public GameObject field of NGuiArmor gets a child named after the field; the
		// equip-state test compares those names.
		foreach (FieldInfo f in typeof(NGuiArmor).GetFields())
			if (f.FieldType == typeof(GameObject)) f.SetValue(tile, Go(f.Name, go));
		foreach (GameObject label in new[] { tile.armorName, tile.currencyValue, tile.armorPercentValue }) label.AddComponent<UILabel>();
		tile.currencyMark.AddComponent<UISprite>();
		tile.currencyGlow.AddComponent<UISprite>();
		tile.tweenContainer.AddComponent<UIWidget>();
		// The tile fades in from alpha 0 over 0.3 s, and the model's material alpha follows this
		// widget.
		Tween<TweenAlpha>(tile.tweenContainer, 0.3f).from = 0;
		Tween<TweenPosition>(tile.tweenContainer, 0.3f);
		tile.saleLabel = Add<UILabel>("SaleLabel", tile.sale);
		tile.deliveryTime = Add<NGuiDeliveryTime>("Delivery", go);
		tile.deliveryTime.clockIcon = Add<UISprite>("Clock", tile.deliveryTime.gameObject);
		tile.deliveryTime.timeLabel = Add<UILabel>("Time", tile.deliveryTime.gameObject);
		tile.deliveryTime.background = Add<UISprite>("Back", tile.deliveryTime.gameObject);
		go.SetActive(true);
		// Init is called after activation, with an index into ArmorPreferences.armors.
		tile.Init(index);
		return tile;
	}

	[Fact]
	public void ArmorTileShowsScaledAnimatedModelFadingWithTheTile() {
		Settings(Arm(100, EquipState.equipped), Arm(150, EquipState.unlocked));
		NGuiArmor tile = ArmorTile(1);
		Transform model = tile.ArmorObject;
		Animator animator = model.GetComponent<Animator>();
		Assert.Equal(28, tile.armorName.layer);
		Assert.Equal(340f, model.rotation.eulerAngles.y, 3);
		// "+50" is the unlocked armor's 150 minus the equipped armor's 100.
		Assert.Equal("+50", tile.armorPercentValue.GetComponent<UILabel>().text);
		// The model is scaled at twice the tile's scale: 0.4 gives 0.8 with the animator off, and
		// 1 gives 2 with it on.
		tile.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		Frames(4, 0.05f);
		Assert.Equal((0.8f, false), (model.localScale.x, animator.enabled));
		tile.transform.localScale = Vector3.one;
		Frames(1);
		Assert.Equal((2f, true, 130f), (model.localScale.x, animator.enabled, GameObject.Find("Player").GetComponent<PlayerAttributes>().maxArmor));

		Material material = model.Find("Transform/Graphics").renderer.material;
		tile.StartFadeIn();
		Frames(1, 0.1f);
		float alpha = tile.tweenContainer.GetComponent<UIWidget>().alpha;
		Assert.InRange(alpha, 0.2f, 0.5f);
		// During the fade the material alpha equals the widget alpha.
		Assert.Equal(alpha, material.GetColor("_Color").a);
		Frames(5, 0.1f);
		// The collider is on only when fully faded in, so a faded-out tile can't be clicked.
		Assert.Equal((1f, true), (material.GetColor("_Color").a, tile.collider.enabled));
		tile.StartFadeOut();
		Frames(5, 0.1f);
		Assert.Equal((0f, false), (material.GetColor("_Color").a, tile.collider.enabled));

		// A click on an unlocked tile shows the sub-preview.
		EngineHost.SendMessageToAll("OnClick", null);
		Assert.NotNull(GameObject.Find("SubPreview"));
		tile.Release();
		Frames(1);
		// Release destroys the model; the destroy takes effect after the frame, and the Unity null
		// check then reports it gone.
		Assert.True(model == null);
	}

	[Fact]
	public void ArmorTileShowsEachEquipState() {
		GameObject settings = Settings(Arm(100, EquipState.equipped), Arm(150, EquipState.unlocked, true));
		Armor armor = settings.GetComponent<ArmorPreferences>().armors[1];
		NGuiArmor tile = ArmorTile(1);
		// Joins the names of the active state objects in this fixed order, so each equip state can
		// be checked as one string.
		Func<string> view = () => string.Join(" ", Array.FindAll(new[] { tile.armorLock, tile.currencyValue, tile.armorInfo, tile.sale, tile.deliveryTime.gameObject,
			tile.equippedStateObject, tile.backgroundBottom }, go => go.activeSelf).Select(go => go.name));
		UILabel price = tile.currencyValue.GetComponent<UILabel>();

		Assert.Equal(("currencyValue armorInfo sale backgroundBottom", "499", "75% off"), (view(), price.text, tile.saleLabel.text));
		Assert.Equal(("currencyCash", Color.green), (tile.currencyMark.GetComponent<UISprite>().spriteName, price.color));
		// During the ArmorBuy shop-tutorial step, the price reads "free".
		ShopTutorialManager.Instance.SetState(ShopTutorialManager.ShopTutorialState.ArmorBuy);
		tile.SetVisualData();
		Assert.Equal("free", price.text);
		ShopTutorialManager.Instance.SetState(ShopTutorialManager.ShopTutorialState.Done);
		armor.attributes.isSale = false;
		tile.SetVisualData();
		Assert.Equal(("currencyValue armorInfo backgroundBottom", "1,999"), (view(), price.text));

		armor.EquipState = EquipState.locked;
		armor.attributes.currency = Currency.om;
		tile.SetVisualData();
		Assert.Equal(("armorLock armorInfo", "currencyOm"), (view(), tile.currencyMark.GetComponent<UISprite>().spriteName));

		armor.EquipState = EquipState.delivering;
		// The timer counts in minutes, so 90 minutes less one frame is 1 h 29 min, shown as
		// "01:29".
		armor.timer.StartTimer(90);
		tile.SetVisualData();
		Frames(1);
		Assert.Equal(("Delivery", "01:29"), (view(), tile.deliveryTime.timeLabel.text));
		// A click on a delivering tile does not open the sub-preview.
		EngineHost.SendMessageToAll("OnClick", null);
		Assert.Null(GameObject.Find("SubPreview"));
		armor.timer.CancelTimer();
		armor.timer.StartTimer(0);
		Frames(1);
		// An expired timer alone leaves the tile in its Delivery view while the state stays
		// delivering.
		tile.SetVisualData();
		Assert.Equal("Delivery", view());

		armor.EquipState = EquipState.bought;
		tile.SetVisualData();
		// A bought armor shows none of the listed state objects.
		Assert.Equal("", view());
		armor.EquipState = EquipState.equipped;
		tile.SetVisualData();
		Assert.Equal("equippedStateObject backgroundBottom", view());
		Assert.Equal(EquipState.equipped, tile.equipState);
	}

	[Fact]
	public void ScrollPointersFillTheGridAndPlayTheCurrentOne() {
		GameObject pointer = Go("Pointer");
		pointer.AddComponent<UIPlayTween>();
		Tween<TweenScale>(pointer, 1).to = new Vector3(2, 2, 2);
		EngineHost.MakePrefab(pointer);
		NGuiScrollViewPointers pointers = Add<NGuiScrollViewPointers>("Pointers");
		pointers.scrollViewPointerPrefab = pointer;
		pointers.grid = Add<UIGrid>("Grid", pointers.gameObject);
		pointers.grid.cellWidth = 30;
		Tween<TweenPosition>(pointers.gameObject, 1).to = new Vector3(0, 100, 0);

		pointers.Init(5);
		// A second Init replaces the first, leaving 3 pointers and no current one (-1).
		pointers.Init(3);
		Transform grid = pointers.grid.transform;
		Assert.Equal((3, 3, -1), (pointers.Count, grid.childCount, pointers.CurrentIndex));
		// Pointer 2 sits at 2 × cellWidth 30 = 60 with a starting scale of 0.58.
		Assert.Equal((new Vector3(60, 0, 0), 0.58f), (grid.GetChild(2).localPosition, grid.GetChild(2).localScale.x));
		pointers.CurrentIndex = 1;
		Frames(20, 0.1f);
		Assert.Equal(2f, grid.GetChild(1).localScale.x, 4);
		pointers.CurrentIndex = 2;
		// Index 7 is past the last pointer, so it is ignored and the current index stays 2.
		pointers.CurrentIndex = 7;
		Frames(20, 0.1f);
		Assert.Equal((2, 1f, 1f), (pointers.CurrentIndex, grid.GetChild(1).localScale.x, grid.GetChild(2).localScale.x));

		pointers.StartTweenIn(0.1f, 0.2f);
		Frames(4, 0.1f);
		Assert.Equal(new Vector3(0, 100, 0), pointers.transform.localPosition);
		// Tweening in reaches the target (0, 100, 0) within 0.4 s, and tweening out returns to
		// zero within 0.3 s.
		pointers.StartTweenOut(0, 0.2f);
		Frames(3, 0.1f);
		Assert.Equal(Vector3.zero, pointers.transform.localPosition);
	}

	/// <summary>A weapon prefab with its shop prefab, in the base camp, and its WeaponInfo.</summary>
	static WeaponInfo Weapon(out WeaponShopAttributes att) {
		// Settings is built first, so the perks apply when LoadAttributes reads the shop values.
		Settings(Arm(0, EquipState.equipped));
		att = Add<WeaponShopAttributes>("Shop");
		WeaponBasic weapon = Add<WeaponBasic>("Weapon");
		weapon.shopPrefab = att.transform;
		return new WeaponInfo(weapon.transform);
	}

	[Fact]
	public void WeaponInfoTakesShopValuesWithPerksAndRunsBlackMarketTimers() {
		WeaponShopAttributes att;
		WeaponInfo info = Weapon(out att);
		att.handAccuracy = 80;
		att.aimAccuracy = 95;
		att.firerate = 10;
		att.reloadSpeed = 3;
		info.LoadAttributes();
		// The perk multipliers give fire rate 10 × 2 = 20 and reload speed 3 × 0.5 = 1.5; hand
		// accuracy 80 gives inaccuracy 12, and aim accuracy 95 gives 0.
		Assert.Equal((12f, 0f, 20f, 1.5f), (info.handInaccuracy, info.aimInaccuracy, info.fireRate, info.reloadSpeed));

		// A 0-minute black-market timer has expired at once, while the 30-minute sale timer runs
		// and ends about 30 minutes from now.
		info.StartBlackMarketTimer(0);
		info.StartBlackMarketSaleTimer(30);
		Assert.True(info.HasBlackMarketTimerExpired);
		Assert.False(info.IsBlackMarketTimerRunning || info.HasBlackMarketSaleTimerExpired);
		Assert.InRange((info.BlackMarketSaleTimerEnd - DateTime.Now).TotalMinutes, 29.9, 30);
	}

	[Fact]
	public void SalesHoldFromRequiredToLimitedRankOrWithoutEndAtZero() {
		WeaponInfo info = Weapon(out _);
		PlayerState player = GameObject.Find("GameSettings").GetComponent<PlayerPreferences>().settings;
		ArmorAttributes armor = Att(0, true);
		// Sales are on from the required rank through the limited rank: rank 4 is off, 5 and 10
		// are on, and 11 is off. A limit of 0 has no upper bound (rank 40 is on), and a limit of
		// -1 leaves rank 7 off. Weapons and armor follow the same rule.
		foreach ((int required, int limited, int rank, bool on) c in new[] { (5, 10, 4, false), (5, 10, 5, true), (5, 10, 10, true), (5, 10, 11, false), (5, 0, 40, true), (5, -1, 7, false) }) {
			player.currentRank = c.rank;
			info.isSale = true;
			info.saleRequiredRank = armor.saleRequiredRank = c.required;
			info.saleLimitedRank = armor.saleLimitedRank = c.limited;
			Assert.Equal(c.on, info.IsSaleActivated);
			Assert.Equal(c.on, armor.IsSaleActivated(c.rank));
		}
		armor.isSale = info.isSale = false;
		Assert.False(info.IsSaleActivated || armor.IsSaleActivated(40));
		// A black-market weapon's sale is off until HasBlackMarketSaleExpired is set.
		info.isSale = info.isBlackMarketWeapon = true;
		Assert.False(info.IsSaleActivated);
		info.HasBlackMarketSaleExpired = true;
		Assert.True(info.IsSaleActivated);
	}

	[Fact]
	public void WaitingTimerReportsExpiryOnceAndFormatsTheRemainingTime() {
		WaitingTimer timer = new WaitingTimer();
		Assert.False(timer.HasTimerExpired);
		timer.StartTimer(10);
		// A second start while running is ignored, so 10 minutes remain.
		timer.StartTimer(1);
		Assert.InRange(timer.RemainingTime.TotalMinutes, 9.99, 10);
		Assert.InRange(timer.Progress, 0f, 0.001f);
		Assert.False(timer.HasTimerExpired);
		timer.CancelTimer();
		timer.StartTimer(0);
		// The tuple is read left to right: HasTimerExpired is true only on its first read, and
		// IsRunnig turns false after that read.
		Assert.Equal((true, true, false, false), (timer.IsRunnig, timer.HasTimerExpired, timer.HasTimerExpired, timer.IsRunnig));

		TimeSpan[] times = { TimeSpan.FromSeconds(7), new TimeSpan(0, 3, 9), new TimeSpan(0, 12, 40), new TimeSpan(1, 3, 5, 30) };
		// Under an hour the format is mm:ss; from an hour up it is hh:mm without days, so 1 d 3 h
		// 5 min 30 s shows "03:05".
		Assert.Equal("00:07 03:09 12:40 03:05", string.Join(" ", times.Select(WaitingTimer.GetDeliveryTimeFormat)));
	}
}
