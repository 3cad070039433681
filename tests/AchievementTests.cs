/*
 * Builds achievement attribute lists with Att, starts a profile with them through the GameTest
 * helpers, and checks what the saved data and the AchievementPreferences component hold. Restart
 * chains Quit and a new profile, so a second list is loaded against the save the first run left;
 * the growing and shrinking lists are checked this way. The later tests change the player's money,
 * stars and XP, then watch completion, rewards, the in-game notice and the achievements reported
 * to the engine host.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Achievements: the list and its save, completion, reward and notice, rank-up reports.</summary>
public class AchievementTests : GameTest {
	/// <summary>
	/// Count is set only on IntCountAchievAttributes. For types such as BuyWeapon the count
	/// argument is ignored, and the weapon is set by the caller. Currency defaults to bucks, and
	/// reward and xp default to 0.
	/// </summary>
	static AchievementAttributes Att(Achievement.Type type, int count, int reward = 0, Currency currency = Currency.bucks, int xp = 0) {
		AchievementAttributes a = AchievementAttributes.AchievementAttributesFactory.Get(type);
		if (a is IntCountAchievAttributes c)
			c.count = count;
		a.reward = reward;
		a.currency = currency;
		a.xp = xp;
		return a;
	}

	/// <summary>
	/// Passes no setup callback to Profile and returns the AchievementPreferences found on the
	/// object Profile gives back.
	/// </summary>
	static AchievementPreferences Prefs(params AchievementAttributes[] atts) {
		return Profile(null, atts).GetComponent<AchievementPreferences>();
	}

	/// <summary>Quits the game (the save is written) and starts it again with the given list.</summary>
	static AchievementPreferences Restart(params AchievementAttributes[] atts) {
		Quit();
		return Prefs(atts);
	}

	[Fact]
	public void AchievementListIsBuiltSavedAndLoadedWithLaterAdditions() {
		AchievementAttributes[] atts = { Att(Achievement.Type.Rank, 5), Att(Achievement.Type.KillEnemiesWithMG, 50), Att(Achievement.Type.UseSupport, 3) };
		AchievementPreferences ap = Prefs(atts);
		// On the first run the save is new, and it gets one slot for each of the three attributes.
		Assert.True(SaveLoad.data.firstStart);
		Assert.Equal(3, SaveLoad.data.achievements.Length);
		ap.achievements[0].IsCompleted = true;
		((IntCountAchievement)ap.achievements[1]).Count = 7;
		((IntCountAchievement)ap.achievements[2]).Count = 2;

		// Appends a fourth achievement. After loading, the first three slots keep their saved
		// progress and the new one starts uncompleted. Only the Rank slot counts as completed,
		// because counts of 7 and 2 complete nothing.
		ap = Restart(atts.Append(Att(Achievement.Type.BuyWeapon, 0)).ToArray());
		Assert.False(SaveLoad.data.firstStart);
		Assert.Equal(4, SaveLoad.data.achievements.Length);
		Assert.True(ap.achievements[0].IsCompleted);
		Assert.Equal(7, ((IntCountAchievement)ap.achievements[1]).Count);
		Assert.Equal(2, ((IntCountAchievement)ap.achievements[2]).Count);
		Assert.False(ap.achievements[3].IsCompleted);
		Assert.Equal(1, ap.CompletedAchievementCount);

		((UseSupportAchievAttributes)atts[2]).supportType = SupportType.medkit;
		(ap.achievements[3].AchievementAttributes as BuyWeaponAchievAttributes).weapon = WeaponID.AK47;
		// GCIDs end with the type name, then the support type or weapon where the type has one,
		// then the count. BuyWeapon has no count. The medkit set on atts[2] after loading appears
		// in the id, so the loaded achievement uses that same attributes object.
		Assert.EndsWith(".Rank.5", ap.GetAchievementGCID(ap.achievements[0]));
		Assert.EndsWith(".UseSupport.medkit.3", ap.GetAchievementGCID(ap.achievements[2]));
		Assert.EndsWith(".BuyWeapon.AK47", ap.GetAchievementGCID(ap.achievements[3]));
	}

	[Fact]
	public void FewerAchievementsKeepTheProgressOfTheFirstSlots() {
		AchievementAttributes[] atts = { Att(Achievement.Type.KillEnemiesWithMG, 50), Att(Achievement.Type.Money, 9), Att(Achievement.Type.UseSupport, 3) };
		AchievementPreferences ap = Prefs(atts);
		((IntCountAchievement)ap.achievements[0]).Count = 4;
		ap.achievements[1].IsCompleted = true;

		// Loading with only the first two attributes shrinks the save to two slots. Slot 0 keeps
		// its count of 4, and slot 1 stays completed.
		ap = Restart(atts.Take(2).ToArray());
		Assert.Equal(2, SaveLoad.data.achievements.Length);
		Assert.Equal(4, ((IntCountAchievement)ap.achievements[0]).Count);
		Assert.True(ap.achievements[1].IsCompleted);
	}

	[Fact]
	public void ReachedAchievementsCompleteOncePayAndAreAnnounced() {
		// Four achievements: Money 1000 paying 500 bucks, Money 5000 paying 9, two stars paying 3
		// om and 20 XP, and Rank 3. The setup callback gives WeaponPreferences an empty prefab
		// list.
		PlayerPreferences pp = Profile(gs => gs.AddComponent<WeaponPreferences>().weaponsPrefabs = new Transform[0], Att(Achievement.Type.Money, 1000, 500),
			Att(Achievement.Type.Money, 5000, 9), Att(Achievement.Type.CollectStars, 2, 3, Currency.om, 20), Att(Achievement.Type.Rank, 3));
		Go("GameMaster", null, "GameMaster").AddComponent<GameMaster>();
		NGuiGameManager ngm = NGuiGame();
		ngm.nguiInGameNotification = Notification(ngm.transform);
		ngm.gameObject.SetActive(true);
		AchievementPreferences ap = pp.GetComponent<AchievementPreferences>();

		// Trace: 999 bucks and one star complete nothing. One more buck reaches 1000 and pays 500,
		// giving 1500. Another 100 gives exactly 1600, so the reward is not paid a second time.
		pp.AddBucks(999);
		pp.AddStar();
		Assert.Equal(0, ap.CompletedAchievementCount);
		pp.AddBucks(1);
		Assert.True(ap.achievements[0].IsCompleted);
		Assert.Equal(1500, pp.BucksCount);
		pp.AddBucks(100);
		Assert.Equal(1600, pp.BucksCount);
		Assert.Equal(1, ap.CompletedAchievementCount);

		// The second star completes the star achievement, which adds 3 om and 20 XP; Rank 3 is
		// still open.
		pp.AddStar();
		Assert.True(ap.achievements[2].IsCompleted);
		Assert.Equal(3, pp.OMCount);
		Assert.Equal(20, pp.CurrentXP);
		Assert.False(ap.achievements[3].IsCompleted);
		// The notice shows only after a frame has run.
		Frames(1);
		Assert.True(ngm.nguiInGameNotification.IsShowingNotification);
	}

	/// <summary>The in-game pop-up as the NGUI_Game prefab holds it.</summary>
	static NGuiInGameNotification Notification(Transform parent) {
		// The tweens and the widget go on the named children under the root. The icon, text and
		// rank objects are only assigned to fields and are never parented under it.
		GameObject go = new GameObject("Notification");
		go.transform.parent = parent;
		go.AddComponent<TweenScale>();
		GameObject bcg = new GameObject("Notification bcg");
		bcg.transform.parent = go.transform;
		bcg.AddComponent<TweenScale>();
		GameObject glow = new GameObject("Glow");
		glow.transform.parent = bcg.transform;
		glow.AddComponent<UIWidget>();
		glow.AddComponent<TweenScale>();
		glow.AddComponent<TweenAlpha>();
		NGuiInGameNotification n = go.AddComponent<NGuiInGameNotification>();
		n.notificationIcon = new GameObject("Icon");
		n.notificationIcon.AddComponent<UISprite>();
		n.notificationText = new GameObject("Text");
		n.notificationText.AddComponent<UILabel>();
		n.notificationRank = new GameObject("Rank");
		n.notificationRank.AddComponent<UILabel>();
		return n;
	}

	[Fact]
	public void RankUpCompletesRankAchievementsAndReportsOwnedWeapons() {
		BuyWeaponAchievAttributes ak = (BuyWeaponAchievAttributes)Att(Achievement.Type.BuyWeapon, 0), aa = (BuyWeaponAchievAttributes)Att(Achievement.Type.BuyWeapon, 0);
		ak.weapon = WeaponID.AK47;
		aa.weapon = WeaponID.AA12;
		// The settings follow the prefab order: AK47 is delivered and AA12 only unlocked. The Rank
		// 1 achievement pays 7.
		PlayerPreferences pp = Match(gs => {
			WeaponPreferences wp = gs.AddComponent<WeaponPreferences>();
			wp.weaponsPrefabs = new[] { Scenes.WeaponPrefab(WeaponID.AK47, null), Scenes.WeaponPrefab(WeaponID.AA12, null) };
			wp.settings.Add(new WeaponState { weaponState = EquipState.delivered });
			wp.settings.Add(new WeaponState { weaponState = EquipState.unlocked });
		}, Att(Achievement.Type.Rank, 1, 7), ak, aa);
		// The level starts: GameManager.Start calls Init.
		GameObject gm = Go("GameMaster", null, "GameMaster");
		gm.AddComponent<MissionsManager>();
		gm.AddComponent<GameMaster>();
		// Two frames give Start and Init time to run on the new objects.
		Frames(2);

		// 100 XP brings the player to rank 1, which completes the rank achievement.
		pp.AddXP(100);
		Assert.Equal(1, pp.CurrentRank);
		AchievementPreferences ap = pp.GetComponent<AchievementPreferences>();
		Assert.True(ap.achievements[0].IsCompleted);
		Assert.Equal(47, pp.BucksCount);
		// Only the rank achievement and the AK47 achievement are reported, each at 100. AK47 is
		// delivered, while AA12 is only unlocked.
		Assert.Equal(new[] { ap.GetAchievementGCID(ap.achievements[0]), ap.GetAchievementGCID(ap.achievements[1]) }, EngineHost.reportedAchievements.Keys);
		Assert.Equal(new[] { 100.0, 100.0 }, EngineHost.reportedAchievements.Values);
	}
}
