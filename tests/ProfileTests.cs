/*
 * Builds the GameSettings scene around PlayerPreferences and checks its balances, XP and rank,
 * health and armor, daily and first-day bonuses, and counters. Scene creates every object inactive
 * and records it in made, applies the test's edit, then activates them all together and runs the
 * start frames. Some tests call Quit between two Scene calls to save the profile; the second Scene
 * then loads that save over its own edit. Managers reached through tags (BucksManager, OMsManager,
 * GameMaster) receive reward totals and report them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's profile (PlayerPreferences on GameSettings): start and save, economy, XP and rank,
/// health and armor, daily and first-day bonus, counters.
/// </summary>
public class ProfileTests : GameTest {
	/// <summary>
	/// Holds the objects made for one Scene call and is cleared once they are activated, so the
	/// next Scene starts empty.
	/// </summary>
	readonly List<GameObject> made = new List<GameObject>();

	GameObject Inactive(string name, string tag = "Untagged") {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.tag = tag;
		made.Add(go);
		return go;
	}

	/// <summary>
	/// The object is named "Armor", which Scene skips when activating, so these attributes only
	/// ever hold values.
	/// </summary>
	ArmorAttributes Attributes(float armor, float health, float armorRegeneration, float healthRegeneration) {
		ArmorAttributes a = Inactive("Armor").AddComponent<ArmorAttributes>();
		a.armor = armor; a.health = health; a.armorRegeneration = armorRegeneration; a.healthRegeneration = healthRegeneration;
		return a;
	}

	/// <summary>
	/// The pulse starts disabled; tests read enabled as "pulsing".
	/// </summary>
	static UITweener Pulse(Component parent, string name) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		TweenScale t = go.AddComponent<TweenScale>();
		t.style = UITweener.Style.PingPong;
		t.enabled = false;
		return t;
	}

	static RankPreferences.RankSettings Rank(int xp, Currency currency, int reward) {
		return new RankPreferences.RankSettings { requiredXP = xp, currency = currency, reward = reward };
	}

	static DailyBonusReward R(RewardType type, float value, SupportType support = SupportType.adrenaline, BonusBuff buff = BonusBuff.bucks) {
		return new DailyBonusReward { rewardType = type, rewardValue = value, suppType = support, buffType = buff };
	}

	/// <summary>
	/// GameSettings as the scene holds it (ranks 100/300/600 XP paying 50 bucks + 2 medkits, 5 OM, 0;
	/// armor 30 over a 100-health body; 1000 bucks, 20 OM), the achievement manager and, in a match,
	/// GameMaster, the tagged managers and the HUD pulses; runs Awake and Start, and in a match the frame on which
	/// GameManager.Start runs Init.
	/// </summary>
	PlayerPreferences Scene(Action<PlayerPreferences> edit = null, bool match = true) {
		GameObject player = new GameObject("Player");
		player.AddComponent<PlayerAttributes>();
		EngineHost.MakePrefab(player);
		GameObject gs = Inactive("GameSettings", "GameSettings");
		gs.AddComponent<SaveLoad>();
		RankPreferences ranks = gs.AddComponent<RankPreferences>();
		ranks.rankSettings = new[] { Rank(100, Currency.bucks, 50), Rank(300, Currency.om, 5), Rank(600, Currency.bucks, 0) };
		ranks.rankSettings[0].supportsForRank = new[] { new RankPreferences.RankSettings.SupportsForRank { support = SupportType.medkit, count = 2 } };
		gs.AddComponent<SupportPreferences>();
		ArmorPreferences ap = gs.AddComponent<ArmorPreferences>();
		ap.basicAttributes = Attributes(0, 100, 0, 1);
		ap.armors = new[] { new Armor { attributes = Attributes(30, 0, 2, 0), equipState = EquipState.equipped } };
		gs.AddComponent<AchievementPreferences>();
		gs.AddComponent<LevelPreferences>();
		gs.AddComponent<MissionsPreferences>();
		PlayerPreferences pp = gs.AddComponent<PlayerPreferences>();
		pp.playerPrefab = player.transform;
		pp.settings = new PlayerState { bucksCount = 1000, OMCount = 20 };
		pp.dailyBonus = new DailyBonus {
			day1 = new[] { R(RewardType.bucks, 100), R(RewardType.om, 10), R(RewardType.xp, 50), R(RewardType.buff, 2, buff: BonusBuff.xp),
				R(RewardType.support, 3, SupportType.medkit), R(RewardType.support, 5, SupportType.adrenaline) },
			day2 = new[] { R(RewardType.bucks, 200) }
		};
		// The edit runs while everything is inactive, so PlayerPreferences starts on the edited
		// settings.
		if (edit != null) edit(pp);
		Inactive("AchievementManager", "AchievementManager").AddComponent<AchievementManager>();
		if (match) {
			Inactive("GameMaster", "GameMaster").AddComponent<GameMaster>().gameObject.AddComponent<MissionsManager>();
			Inactive("InGameNotificationManager", "InGameNotificationManager").AddComponent<InGameNotificationManager>();
			Inactive("BucksManager", "BucksManager").AddComponent<BucksManager>();
			Inactive("OMsManager", "OMsManager").AddComponent<OMsManager>();
			NGuiSupportPulsingManager pulses = Inactive("Supports").AddComponent<NGuiSupportPulsingManager>();
			pulses.medkitPulse = Pulse(pulses, "Medkit");
			pulses.armorPulse = Pulse(pulses, "Armorkit");
		}
		// Every object except the Armor holders is activated together, after the whole scene
		// exists.
		foreach (GameObject go in made)
			if (go.name != "Armor") go.SetActive(true);
		made.Clear();
		// One frame runs Start, and a match needs a second frame.
		Frames(match ? 2 : 1);
		return pp;
	}

	static T Tagged<T>(string tag) where T : Component {
		return GameObject.FindWithTag(tag).GetComponent<T>();
	}

	static Support Supports(PlayerPreferences pp, SupportType type) {
		SupportPreferences sp = pp.GetComponent<SupportPreferences>();
		return sp.Supports[sp.GetSupportIndex(type)];
	}

	[Fact]
	public void ProfileStartsAndASaveLoadsBackOnTheNextStart() {
		PlayerPreferences pp = Scene(p => p.settings.bucksCount = 1500);
		Assert.True(SaveLoad.data.firstStart);
		Assert.Equal(1500, pp.BucksCount);
		Assert.Equal(1500, pp.TotalBucks);
		// The rate-us time starts further back than the waiting time, so the rate-us prompt is not
		// held back on first start.
		Assert.True(pp.settings.rateUs.lastRateShowingTime < DateTime.Now.AddHours(-RateUsManager.Instance.waitingTime));
		Assert.Equal(RegisterNotificationManager.RegisterNotificationState.FirstShow, pp.settings.registerNotification.state);

		Tutorial.TutorialState = TutorialState.done;
		pp.AddBucks(200);
		pp.AddOM(7);
		pp.AddXP(150);
		pp.AddDeathsInRow();
		pp.AddDeathsInRow();
		pp.AddAftermatchNoTip();
		pp.IncreaseLastChancePrice();
		pp.CheckDailyBonus();
		pp.GetDailyBonus();
		Quit();

		// The edit's 5 bucks is overwritten by the save. Bucks 1500 + 200 + 50 rank reward = 1750,
		// since in a match the daily bucks go to the score. OM 20 + 7 + 10 daily = 37, XP 150 + 50
		// daily = 200 at rank 1, and the daily XP buff of 2 is kept.
		PlayerPreferences again = Scene(p => p.settings.bucksCount = 5);
		Assert.False(SaveLoad.data.firstStart);
		Assert.Equal(new object[] { 1750, 1750, 37, 1, 200, 2, 1, 1, 1, 2f },
			new object[] { again.BucksCount, again.TotalBucks, again.OMCount, again.CurrentRank, again.CurrentXP, again.DeathsInRow,
				again.AftermatchNoTip, again.LastChancePrice, again.dailyBonus.currentDay, again.dailyBonus.lastXPValue });
		Assert.Equal(pp.dailyBonus.lastDayTaken, again.dailyBonus.lastDayTaken);
		Assert.Equal(TutorialState.done, Tutorial.TutorialState);
	}

	[Fact]
	public void DebugModeTakesTheDebugValuesAndSkipsTheTutorialUnlessItIsActive() {
		Scene(match: false);
		Quit();
		// Debug values replace the saved ones and mark both tutorials done.
		PlayerPreferences pp = Scene(p => { p.settings.ISDEBUG = true; p.settings.debugBucks = 7; p.settings.debugOM = 8; p.settings.debugRank = 2; p.settings.debugStarsCount = 3; }, false);
		Assert.Equal(new[] { 7, 8, 2, 3 }, new[] { pp.BucksCount, pp.OMCount, pp.CurrentRank, pp.StarsCount });
		Assert.Equal(TutorialState.done, Tutorial.TutorialState);
		Assert.Equal(ShopTutorialManager.ShopTutorialState.Done, ShopTutorialManager.Instance.State);

		Quit();
		ShopTutorialManager.Instance.SetState(ShopTutorialManager.ShopTutorialState.NotStarted);
		// With the tutorial active in debug mode, the saved tutorial state returns to the intro,
		// and the shop tutorial is left as it was.
		Scene(p => { p.settings.ISDEBUG = true; p.settings.debugTutorialActive = true; }, false);
		Assert.Equal(TutorialState.introTutorial, SaveLoad.data.tutorialState);
		Assert.Equal(ShopTutorialManager.ShopTutorialState.NotStarted, ShopTutorialManager.Instance.State);
	}

	[Fact]
	public void EarningAndSpendingKeepTheBalancesAndRefuseWhatIsTooDear() {
		PlayerPreferences pp = Scene();
		pp.AddBucks(600);
		Assert.Equal(new[] { 1600, 600, 1600 }, new[] { pp.BucksCount, pp.LevelBucks, pp.TotalBucks });

		// Each removal larger than the balance is refused and changes nothing.
		Assert.False(pp.RemoveBucks(1601));
		Assert.False(pp.BuyForPrice(Currency.om, 21));
		Assert.False(pp.RemoveOM(21));
		Assert.Equal(new[] { 1600, 20 }, new[] { pp.BucksCount, pp.OMCount });
		Assert.True(pp.BuyForPrice(Currency.bucks, 700));
		Assert.True(pp.RemoveOM(20));
		// Spending lowers BucksCount but not TotalBucks, which counts only earnings.
		Assert.Equal(new[] { 900, 0, 1600 }, new[] { pp.BucksCount, pp.OMCount, pp.TotalBucks });

		pp.AddOM(15);
		// While the tutorial is not done, an unforced AddOM is ignored; the second argument forces
		// it.
		Assert.Equal(0, pp.OMCount);
		pp.AddOM(15, true);
		Tutorial.TutorialState = TutorialState.done;
		pp.dailyBonus.lastOMValue = 1.5f;
		// The OM buff of 1.5 turns 15 into 22, so 15 + 22 = 37.
		pp.AddOM(15);
		Assert.Equal(new[] { 37, 37 }, new[] { pp.OMCount, pp.LevelOM });
		Assert.Equal(2, pp.BucksToOM(1500));
	}

	[Fact]
	public void XpRaisesTheRankAndPaysTheRankLeft() {
		PlayerPreferences pp = Scene();
		Tutorial.TutorialState = TutorialState.done;
		pp.AddXP(150);
		Assert.Equal(1, pp.CurrentRank);
		Assert.Equal(new[] { 150, 150, 50, 1050, 2 }, new[] { pp.CurrentXP, pp.LevelXP, Tagged<BucksManager>("BucksManager").RankBucks, pp.BucksCount, Supports(pp, SupportType.medkit).count });
		Assert.True(pp.JustRanked && RateUsManager.Instance.JustRanked);
		// Progress is (150 − 100) / (300 − 100) = 0.25; XpToNextRank is 50 and XpToNextRankTotal
		// is the rank's span of 200.
		Assert.Equal(new[] { 0.25f, 50, 200 }, new[] { pp.CurrentRankProgress, pp.XpToNextRank, pp.XpToNextRankTotal });
	}

	[Fact]
	public void RankRisesOncePerCallStopsAtTheLastRankAndXpPassesTheTutorialGateAndBuff() {
		PlayerPreferences pp = Scene();
		// During the tutorial, unforced XP is ignored; forced XP of 700 is added but the rank
		// rises by only one step per call.
		pp.AddXP(700);
		Assert.Equal(new[] { 0, 0 }, new[] { pp.CurrentXP, pp.CurrentRank });
		pp.AddXP(700, true);
		Assert.Equal(new[] { 700, 1 }, new[] { pp.CurrentXP, pp.CurrentRank });
		Tutorial.TutorialState = TutorialState.done;
		// A call with 0 XP still raises the rank once the tutorial is done, paying rank 2's 5 OM
		// (20 + 5 = 25).
		pp.AddXP(0);
		Assert.Equal(new[] { 2, 5, 25 }, new[] { pp.CurrentRank, Tagged<OMsManager>("OMsManager").RankOMs, pp.OMCount });
		pp.dailyBonus.lastXPValue = 2f;
		pp.AddXP(50);
		// The XP buff doubles 50 to 100, giving 800, and the rank stays at 2, the last rank.
		Assert.Equal(new[] { 800, 2 }, new[] { pp.CurrentXP, pp.CurrentRank });
	}

	[Fact]
	public void DamageTakesArmorFirstAndThePulsesFollowHealthAndArmor() {
		PlayerPreferences pp = Scene();
		Assert.Equal(new[] { 100f, 30f, 1f, 2f }, new[] { pp.GetMaxHealth(), pp.GetMaxArmor(), pp.GetHealthRegeneration(), pp.GetArmorRegeneration() });
		Supports(pp, SupportType.medkit).AddSupport(1);
		Supports(pp, SupportType.armorkit).AddSupport(1);
		NGuiSupportPulsingManager pulses = NGuiSupportPulsingManager.Instance;
		pp.ResetHealth();
		pp.ResetArmor();

		pp.AddDamage(50);
		// Armor absorbs the first 30 of 50 damage and health takes the other 20. Once armor is 0
		// and an armorkit is held, the armor pulse starts; the medkit pulse waits until health
		// falls to 35.
		Assert.Equal(new[] { 0f, 80f }, new[] { pp.GetCurrentArmor(), pp.GetCurrentHealth() });
		Assert.True(pulses.armorPulse.enabled);
		Assert.False(pulses.medkitPulse.enabled);
		pp.AddDamage(45);
		Assert.True(pulses.medkitPulse.enabled);
		pp.AddHealth(100);
		pp.AddPercentArmor(0.5f);
		// AddHealth stops at the maximum of 100, and AddPercentArmor adds 50% of 30 = 15; both
		// pulses stop.
		Assert.Equal(new[] { 15f, 100f }, new[] { pp.GetCurrentArmor(), pp.GetCurrentHealth() });
		Assert.False(pulses.medkitPulse.enabled || pulses.armorPulse.enabled);

		pp.SetHealth(-5);
		pp.SetArmor(500);
		pp.AddPercentHealth(0.25f);
		// Health is clamped to 0 and then gains 25% of 100; armor is clamped to its maximum of 30.
		Assert.Equal(new[] { 30f, 25f }, new[] { pp.GetCurrentArmor(), pp.GetCurrentHealth() });
	}

	[Fact]
	public void DailyBonusPaysTheDaysRewardsOnceADay() {
		PlayerPreferences pp = Scene();
		Tutorial.TutorialState = TutorialState.done;
		pp.CheckDailyBonus();
		Assert.True(pp.IsDailyBonusAvailable());
		Assert.True(pp.CheckForDailyReward());
		pp.GetDailyBonus();
		// In a match, day 1's bucks go to the score and the daily-reward counter, not to
		// BucksCount, while OM, XP and medkits go to the profile.
		Assert.Equal(new[] { 100, 100, 1000, 30, 10, 50, 3, 0 }, new[] { Tagged<GameMaster>("GameMaster").Score, Tagged<BucksManager>("BucksManager").DailyRewardBucks,
			pp.BucksCount, pp.OMCount, Tagged<OMsManager>("OMsManager").DailyRewardOMs, pp.CurrentXP, Supports(pp, SupportType.medkit).count, Supports(pp, SupportType.adrenaline).count });
		Assert.Equal(2f, pp.GetDailyBonusBuffValue(BonusBuff.xp));
		Assert.Equal(1, pp.dailyBonus.currentDay);
		pp.CheckDailyBonus();
		Assert.False(pp.IsDailyBonusAvailable());
	}

	[Fact]
	public void DailyBonusStreakGoesOnNextDayHoldsAtDaySevenAndBreaks() {
		PlayerPreferences pp = Scene();
		pp.CheckDailyBonus();
		pp.GetDailyBonus();
		// lastDayTaken is in seconds, so this moves the last claim back one day.
		pp.dailyBonus.lastDayTaken -= 86400;
		pp.CheckDailyBonus();
		Assert.True(pp.IsDailyBonusAvailable() && pp.dailyBonus.progressReseted);
		Assert.Equal(1f, pp.GetDailyBonusBuffValue(BonusBuff.xp));
		Assert.True(pp.CheckForDailyReward());
		UnityEngine.Object.Destroy(GameObject.FindWithTag("GameMaster"));
		Frames(1);
		// With no GameMaster, day 2's 200 bucks go straight to the balance: 1000 + 200 = 1200.
		pp.GetDailyBonus();
		Assert.Equal(new[] { 1200, 2 }, new[] { pp.BucksCount, pp.dailyBonus.currentDay });

		pp.dailyBonus.currentDay = 7;
		pp.dailyBonus.lastDayTaken -= 86400;
		pp.CheckDailyBonus();
		// After day 7 the streak holds: the current day steps back to 6 with target 7, so day 7
		// can be claimed again.
		Assert.Equal(new[] { 6, 7, 6 }, new[] { pp.dailyBonus.currentDay, pp.dailyBonus.currentDayTarget, pp.dailyBonus.currentDayProgress });
		Assert.True(pp.CheckForDailyReward());

		// A gap of several days resets the streak to day 0 with target 1.
		pp.dailyBonus.lastDayTaken -= 3 * 86400;
		pp.CheckDailyBonus();
		Assert.True(pp.IsDailyBonusAvailable());
		Assert.Equal(new[] { 0, 0, 1 }, new[] { pp.dailyBonus.currentDay, pp.dailyBonus.lastDayTaken, pp.dailyBonus.currentDayTarget });
	}

	[Fact]
	public void FirstDayBonusPaysOnceSixteenHoursAfterFirstStart() {
		PlayerPreferences pp = Scene();
		SaveLoad.data.firstStartDateTime = DateTime.Now.AddHours(-17);
		pp.CheckFirstDayBonus();
		// The second check pays nothing, so the bonus is paid only once.
		pp.CheckFirstDayBonus();
		Assert.Equal(new[] { 11000, 11000 }, new[] { pp.BucksCount, pp.TotalBucks });
		PopUp gift = PopUpManager.Instance.TakePopUp(PopUp.Scenes.BaseCamp);
		Assert.Equal(PopUp.Type.BucksGift, gift.PopUpType);
		Assert.Equal("10,000", gift.Text);
		// The gift adds a single pop-up, which is gone once taken.
		Assert.Null(PopUpManager.Instance.TakePopUp(PopUp.Scenes.BaseCamp));
	}

	[Fact]
	public void FirstDayBonusWaitsSixteenHoursOnlyInTheFirstVisitsUnlessCancelled() {
		PlayerPreferences pp = Scene();
		SaveLoad.data.firstStartDateTime = DateTime.Now.AddHours(-15);
		pp.CheckFirstDayBonus();
		SaveLoad.data.firstStartDateTime = DateTime.Now.AddHours(-17);
		SaveLoad.data.visitGameCount = 3;
		// 15 h is too early; 17 h with a visit count of 3 is too late.
		pp.CheckFirstDayBonus();
		SaveLoad.data.visitGameCount = 2;
		SaveLoad.data.CheckDownloadedWeapon_V1_0_2 = true;
		// With this flag set, the bonus is cancelled instead of paid.
		pp.CheckFirstDayBonus();
		Assert.True(SaveLoad.data.isFirstDayBonusCancelled);
		Assert.Equal(1000, pp.BucksCount);
		Assert.Null(PopUpManager.Instance.TakePopUp(PopUp.Scenes.BaseCamp));
	}

	[Fact]
	public void CountersCountApartAndTheLastChancePriceStopsAtTwenty() {
		PlayerPreferences pp = Scene();
		Tutorial.TutorialState = TutorialState.done;
		pp.AddDeathsInRow();
		pp.AddDeathsInRow();
		pp.AddAftermatchNoTip();
		pp.ResetDeathsInRow();
		for (int i = 0; i < 25; i++)
			pp.IncreaseLastChancePrice();
		pp.AddDeadEnemy(40);
		// Resetting deaths leaves the no-tip counter alone. The last-chance price stops at 20
		// after 25 raises, and one dead enemy counts once while adding its 40 XP.
		Assert.Equal(new[] { 0, 1, 20, 1, 40 }, new[] { pp.DeathsInRow, pp.AftermatchNoTip, pp.LastChancePrice, pp.GetDeadEnemies(), pp.CurrentXP });
		pp.ResetAftermatchNoTip();
		Assert.Equal(0, pp.AftermatchNoTip);
	}
}
