/*
 * Checks level progress, unlocking, area and statistics totals and missions kept by the
 * GameSettings preferences and carried through the save. Build assembles GameSettings inactive,
 * attaches the preferences and SaveLoad, then activates it and runs a frame; Restart quits so the
 * save is written and builds again, letting facts compare what survives a reload, including when
 * the level list grows or shrinks. L, M and Four describe levels and missions compactly.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using T = LevelSettings.Type;
using S = LevelSettings.State;

/// <summary>Levels, missions and statistics on the GameSettings object.</summary>
public class LevelMissionTests : GameTest {
	LevelPreferences lp;
	MissionsPreferences mp;
	PlayerPreferences pp;
	WeaponPreferences wp;

	/// <summary>GameSettings as the scene holds it, with one weapon in the shop; one frame runs the Starts.</summary>
	void Build(int stars, params LevelSettings[] levels) {
		// A player prefab with PlayerAttributes and an AK47 prefab named AK, the name a mission
		// description later shows.
		GameObject player = new GameObject("Player");
		player.AddComponent<PlayerAttributes>();
		EngineHost.MakePrefab(player);
		Transform weapon = Scenes.WeaponPrefab(WeaponID.AK47, "AK");

		GameObject go = new GameObject("GameSettings");
		go.tag = "GameSettings";
		// Kept inactive while components are added, so their Awake runs only at SetActive(true),
		// after every field below is set.
		go.SetActive(false);
		go.AddComponent<RankPreferences>().rankSettings = new RankPreferences.RankSettings[0];
		pp = go.AddComponent<PlayerPreferences>();
		pp.playerPrefab = player.transform;
		pp.settings = new PlayerState { starsCount = stars };
		pp.dailyBonus = new DailyBonus();
		pp.enabled = false; // its Start needs the whole game scene
		go.AddComponent<ArmorPreferences>().armors = new Armor[0];
		wp = go.AddComponent<WeaponPreferences>();
		wp.weaponsPrefabs = new[] { weapon };
		go.AddComponent<TryWeaponManager>();
		lp = go.AddComponent<LevelPreferences>();
		lp.levelSettings = levels.ToList();
		lp.levelSettingsCount = levels.Length;
		mp = go.AddComponent<MissionsPreferences>();
		go.AddComponent<AchievementPreferences>();
		go.AddComponent<SaveLoad>();
		go.SetActive(true);
		Frames(1);
	}

	/// <summary>Quits (the save is written) and starts again with the given levels.</summary>
	void Restart(params LevelSettings[] levels) {
		Quit();
		Build(0, levels);
	}

	/// <summary>
	/// Defaults are locked, slum, waves and neededStars -1; the stars fact expects a -1 level to
	/// end up unlocked whatever the star count.
	/// </summary>
	static LevelSettings L(T type, S state = S.Locked, LevelSettings.AreaType area = LevelSettings.AreaType.Slum,
			GameType game = GameType.Waves, int stars = -1, params MissionAttributes[] missions) {
		return new LevelSettings { type = type, state = state, areaType = area, gameType = game, neededStars = stars, missionAtts = missions.ToList() };
	}

	static IntCountMissionAttributes M(MissionType type, int count = 0, bool once = false) {
		return new IntCountMissionAttributes(type) { count = count, justOnce = once };
	}

	/// <summary>
	/// Headshots and LevelKills take the once flag; Accuracy and FinishLevel never do, as the reset
	/// fact relies on.
	/// </summary>
	static MissionAttributes[] Four(bool once = false) {
		return new MissionAttributes[] { M(MissionType.Headshots, 5, once), M(MissionType.LevelKills, 20, once), M(MissionType.Accuracy, 80), M(MissionType.FinishLevel) };
	}

	/// <summary>
	/// A first start saves every level locked with only the first GM level bought. XP of needed -
	/// 10 gives no rank; adding 3 × needed gives one rank and leaves (needed - 10) + 3 × needed -
	/// needed = 3 × needed - 10. SetComplete is true only once, the later wave and cutscene unlocks
	/// are the ones kept, the high score keeps its maximum, and a state saved as completed
	/// overrides the fresh settings after restart.
	/// </summary>
	[Fact]
	public void LevelProgress_FirstStartThenSavedStatesAreLoaded() {
		Build(0, L(T.Slum1), L(T.Slum2));
		Assert.True(SaveLoad.data.firstStart);
		Assert.Equal(2, lp.Levels.Count);
		Assert.All(SaveLoad.data.levels, l => Assert.Equal(S.Locked, l.state));
		Assert.Equal(new[] { true, false, false }, SaveLoad.data.gmLevels.Select(g => g.bought));
		Assert.True(lp.WaveUnlocked(0, 9) && !lp.WaveUnlocked(0, 10) && lp.CutsceneUnlocked(0, 2) && !lp.CutsceneUnlocked(0, 3));

		Level level = lp.Levels[0];
		int needed = level.XpNeeded;
		lp.WaveCompleted(0, needed - 10);
		Assert.Equal(0, level.RankGained);
		lp.WaveCompleted(0, 3 * needed);
		Assert.Equal(1, level.RankGained); // one rank per call, the rest carries over
		Assert.Equal(3 * needed - 10, level.XpGained);
		Assert.Equal((int)(needed * level.XpModyfier), level.XpNeeded);

		Assert.True(lp.SetComplete(0));
		Assert.False(lp.SetComplete(0));
		lp.UnlockWave(0, 12);
		lp.UnlockWave(0, 10);
		lp.UnlockWave(0, 10);
		lp.UnlockLevel(1);
		lp.UnlockCutscene(1, 4);
		lp.UnlockCutscene(1, 3);
		Assert.Equal(10, level.UnlockedWave);
		Assert.True(lp.Levels[1].Unlocked);
		Assert.Equal(3, lp.Levels[1].UnlockedCutscene);
		lp.CheckHighScore(0, 500);
		lp.CheckHighScore(0, 300);
		Assert.Equal(500, level.HighScore);

		lp.levelSettings[1].state = S.Completed;
		Restart(L(T.Slum1), L(T.Slum2));
		Assert.False(SaveLoad.data.firstStart);
		Assert.Equal(new[] { S.Locked, S.Completed }, lp.levelSettings.Select(l => l.state));
	}

	/// <summary>
	/// With recommendedPI 300, a power index of 200 gives 1.5 and 400 gives 0; setting an available
	/// weapon makes Weapon the limitation over PowerIndex.
	/// </summary>
	[Fact]
	public void LevelDifficultyFromThePowerIndexAndTheLimitationByPrecedence() {
		LevelSettings slum2 = L(T.Slum2);
		slum2.recommendedPI = 300;
		Build(0, L(T.Slum1), slum2);
		lp.CurrentLevelIndex = 1;
		Assert.Equal(1.5f, lp.GetDifficultyPowerIndex(200));
		Assert.Equal(0f, lp.GetDifficultyPowerIndex(400));
		Assert.Equal(LevelSettings.LimitationType.PowerIndex, slum2.Limitation);
		slum2.availableWeapon = WeaponID.AK47;
		Assert.Equal(LevelSettings.LimitationType.Weapon, slum2.Limitation);
	}

	/// <summary>
	/// With 4 stars: SneakPeak (0 needed) just unlocks, PowerPlant (5) drops to locked, Suburbs
	/// stays locked, the completed TryWeapon cell becomes just unlocked, Slum1 (3) just unlocks,
	/// Slum2 (10) stays locked and Slum3 (-1) unlocks. With SneakPeak completed and 5 stars,
	/// PowerPlant just unlocks, and with its weapon bought the completed TryWeapon cell stays
	/// completed.
	/// </summary>
	[Fact]
	public void UnlockingByStars_SneakPeekChainAndTryWeapon() {
		Build(4, L(T.SneakPeak, stars: 0), L(T.SneakPeakPowerPlant, S.JustUnlocked, stars: 5), L(T.SneakPeekSuburbs, stars: 0),
			L(T.TryWeaponCell, S.Completed, game: GameType.TryWeapon), L(T.Slum1, stars: 3), L(T.Slum2, stars: 10), L(T.Slum3));
		lp.UnlockNotSetLevels();
		lp.JustUnlockLevelsByStars();
		Assert.Equal(new[] { S.JustUnlocked, S.Locked, S.Locked, S.JustUnlocked, S.JustUnlocked, S.Locked, S.Unlocked }, lp.levelSettings.Select(l => l.state));
		lp.UnlockLevelsByStars();
		Assert.Equal(S.Unlocked, lp.levelSettings[0].state);

		lp.levelSettings[0].state = S.Completed;
		lp.JustUnlockLevelsByStars();
		Assert.Equal(S.Locked, lp.levelSettings[1].state); // 4 of 5 stars
		pp.settings.starsCount = 5;
		wp.settings[0].weaponState = EquipState.bought;
		lp.levelSettings[3].state = S.Completed;
		lp.JustUnlockLevelsByStars();
		Assert.Equal(new[] { S.JustUnlocked, S.Locked, S.Completed }, new[] { 1, 2, 3 }.Select(i => lp.levelSettings[i].state));

		lp.LockLevels(LevelSettings.AreaType.Slum);
		Assert.All(lp.levelSettings, l => Assert.Equal(S.Locked, l.state));
	}

	/// <summary>
	/// Slum1 has 4 of 4 missions done, Slum2 2 of 4, and the SneakPeak-type Slum3 4 of 4 that do
	/// not count, so progress is 6/8; the rail level stays at 0, and finishing Slum2 completes the
	/// area.
	/// </summary>
	[Fact]
	public void AreaProgress_LeavesSneakPeakLevelsOut() {
		LevelSettings.AreaType rail = LevelSettings.AreaType.Rail;
		Build(0, L(T.Slum1, missions: Four()), L(T.Slum2, missions: Four()), L(T.Slum3, game: GameType.SneakPeak, missions: Four()),
			L(T.Slum4, area: rail, missions: Four()));
		foreach (Mission m in mp.allMissions[0].Concat(mp.allMissions[1].Take(2)).Concat(mp.allMissions[2]))
			m.IsCompleted = true;
		Assert.Equal(6 / 8f, lp.GetAreaStarsProgress(LevelSettings.AreaType.Slum));
		Assert.False(lp.IsAreaTotalCompleted(LevelSettings.AreaType.Slum));
		Assert.Equal(0f, lp.GetAreaStarsProgress(rail));
		foreach (Mission m in mp.allMissions[1])
			m.IsCompleted = true;
		Assert.True(lp.IsAreaTotalCompleted(LevelSettings.AreaType.Slum));
	}

	/// <summary>
	/// Disabled types are every SupportType whose flag is missing: with medkit and rpg set, all the
	/// others; with all, none.
	/// </summary>
	[Fact]
	public void SupportsPerLevel_DisabledAreTheMissingFlags() {
		LevelSettings level = L(T.Slum1);
		level.availableSupportTypes = AvailableSupportType.medkit | AvailableSupportType.rpg;
		Build(0, level);
		SupportType[] disabled = lp.GetAllDisableSupportTypes();
		Assert.Equal(((SupportType[])System.Enum.GetValues(typeof(SupportType))).Except(new[] { SupportType.medkit, SupportType.rpg }), disabled);
		level.availableSupportTypes = AvailableSupportType.all;
		Assert.Empty(lp.GetAllDisableSupportTypes());
	}

	/// <summary>
	/// Sums over the two played levels: ammo 40+10, hits 20+10, kills 5+2, headshots 3, deaths 1,
	/// covers 4, level time 60; the unplayed third level saves accuracy -1, and menu time survives
	/// the restart.
	/// </summary>
	[Fact]
	public void Statistics_SummedOverLevelsAndKeptInTheSave() {
		Build(0, L(T.Slum1), L(T.Slum2), L(T.Slum3));
		LevelStats a = lp.Levels[0].GetLevelStats(), b = lp.Levels[1].GetLevelStats();
		a.ammoSpentTotal = 40; a.hitsTotal = 20; a.killsTotal = 5; a.DeathsTotal = 1; a.LevelTimeTotal = 60;
		b.ammoSpentTotal = 10; b.hitsTotal = 10; b.killsTotal = 2; b.headshotsTotal = 3; b.CoversTotal = 4;
		GlobalStatistics.GS.MenuTimeTotal += 12;
		Restart(L(T.Slum1), L(T.Slum2), L(T.Slum3));

		GlobalStatistics gs = GlobalStatistics.GS;
		Assert.Equal(-1f, SaveLoad.data.levels[2].levelStats.accuracyTotal);
		Assert.Equal(0.75f, gs.AccuracyTotal); // 0.5 and 1, the unplayed level left out
		Assert.Equal(new[] { 50, 30, 7, 3, 1, 4 }, new[] { gs.AmmoSpentTotal, gs.HitsTotal, gs.KillsTotal, gs.HeadshotsTotal, gs.DeathsTotal, gs.CoversTotal });
		Assert.Equal(60f, gs.LevelsTimeTotal);
		Assert.Equal(12f, gs.MenuTimeTotal);
	}

	/// <summary>
	/// Each level gets a SIZE-long mission array. The gun mission's attributes come back as the
	/// same instance, its description values are the count and the AK prefab's name, and names take
	/// the miss_n_ prefix. Completion and progress survive a restart even when Slum2's mission list
	/// changes, giving Slum2 one star.
	/// </summary>
	[Fact]
	public void Missions_BuiltPerLevelAndRoundTripThroughTheSave() {
		KillEnemiesWithSpeficitGunMissionAttributes gun = new KillEnemiesWithSpeficitGunMissionAttributes(MissionType.KillEnemiesWithSpeficitGun) { count = 7, weapon = WeaponID.AK47 };
		Build(0, L(T.Slum1, missions: Four()), L(T.Slum2, missions: new MissionAttributes[] { M(MissionType.InteractivePointLessThan, 3), gun, M(MissionType.Reload, 2), M(MissionType.Aim, 1) }));
		Assert.Equal(2, SaveLoad.data.missions.Length);
		Assert.Equal(MissionsPreferences.SIZE, SaveLoad.data.missions[1].Length);
		lp.CurrentLevelIndex = 1;
		Assert.Same(gun, mp.GetCurrentLevelMissionAttributes(MissionType.KillEnemiesWithSpeficitGun));
		Assert.Equal(MissionType.Reload, mp.GetMissions(T.Slum2)[2].GetType());
		Assert.Equal(new[] { "2" }, mp.GetMissionDescriptionValues(T.Slum2, 0));
		Assert.Equal(new[] { "7", "AK" }, mp.GetMissionDescriptionValues(T.Slum2, 1));
		Assert.Equal("miss_n_Reload", mp.GetMissionName(mp.GetCurrentLevelMissions()[2]));

		mp.GetMissions(T.Slum2)[1].IsCompleted = true;
		mp.GetMissions(T.Slum2)[1].Progress = 7;
		mp.GetMissions(T.Slum1)[0].Progress = 3;
		Restart(L(T.Slum1, missions: Four()), L(T.Slum2, missions: Four()));
		Assert.Equal(new[] { 0, 1 }, new[] { mp.GetStarsCount(0), mp.GetStarsCount(1) });
		Assert.Equal(7, mp.allMissions[1][1].Progress);
		Assert.Equal(3, mp.allMissions[0][0].Progress);
	}

	/// <summary>
	/// Growing the list to three appends a locked level with no stars; shrinking to one keeps Slum1
	/// completed, its 9 kills and its one star.
	/// </summary>
	[Fact]
	public void Resize_BothWaysKeepsOldRecords() {
		Build(0, L(T.Slum1, missions: Four()), L(T.Slum2, missions: Four()));
		lp.levelSettings[0].state = S.Completed;
		lp.Levels[0].GetLevelStats().killsTotal = 9;
		mp.allMissions[0][3].IsCompleted = true;
		Restart(L(T.Slum1, missions: Four()), L(T.Slum2, missions: Four()), L(T.Slum3, missions: Four()));
		Assert.Equal(3, SaveLoad.data.levels.Length);
		Assert.Equal(3, SaveLoad.data.missions.Length);
		Assert.Equal(S.Locked, lp.levelSettings[2].state);
		Assert.Equal(0, mp.GetStarsCount(2));

		Restart(L(T.Slum1, missions: Four()));
		Assert.Single(SaveLoad.data.levels);
		Assert.Single(SaveLoad.data.missions);
		Assert.Equal(S.Completed, lp.levelSettings[0].state);
		Assert.Equal(9, GlobalStatistics.GS.KillsTotal);
		Assert.Equal(1, mp.GetStarsCount(0));
	}

	/// <summary>
	/// Four(true) makes each level's first two missions once-only, and progress is 4 everywhere.
	/// Resetting the current level (index 1) zeroes only its first mission, the second being
	/// completed; resetting all then zeroes level 0's first two, leaving the others at 4.
	/// </summary>
	[Fact]
	public void JustOnceReset_LeavesCompletedAndOtherMissionsAlone() {
		Build(0, L(T.Slum1, missions: Four(true)), L(T.Slum2, missions: Four(true)));
		foreach (Mission m in mp.allMissions.SelectMany(ms => ms))
			m.Progress = 4;
		mp.allMissions[1][1].IsCompleted = true;
		lp.CurrentLevelIndex = 1;
		mp.ResetJustOnceMissionsInCurrentLevel();
		Assert.Equal(new[] { 4, 4, 4, 4, 0, 4, 4, 4 }, mp.allMissions.SelectMany(ms => ms).Select(m => m.Progress));
		mp.ResetAllJustOnceMissions();
		Assert.Equal(new[] { 0, 0, 4, 4, 0, 4, 4, 4 }, mp.allMissions.SelectMany(ms => ms).Select(m => m.Progress));
	}
}
