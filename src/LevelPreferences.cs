/*
 * Holds the configured list of LevelSettings and a parallel list of runtime Level objects, and
 * keeps their stats and unlock states in step with SaveLoad.data. Awake builds one Level per
 * settings entry, then either creates fresh locked save records on first start or resizes the
 * saved array and copies it into the LevelStats objects; SaveData copies them back. Most per-level
 * methods take one index into both lists, which must line up. Unlocking runs in two phases:
 * JustUnlockLevelsByStars marks levels JustUnlocked, and UnlockLevelsByStars later turns them into
 * Unlocked.
 */
using UnityEngine;
using System.Collections.Generic;
using LevelName = LevelSettings.Type;

public class LevelPreferences : MonoBehaviour {

	public List<LevelSettings> levelSettings = new List<LevelSettings>();
	/// <summary>
	/// Bounds the save and load loops instead of levelSettings.Count and sizes the saved array, so
	/// it must not exceed the number of entries in levelSettings or levels, both of which are
	/// indexed up to it.
	/// </summary>
	public int levelSettingsCount;

	private List<Level> levels;

	private bool isNight;

	private int currentPathIndex;
	private int currentWaveIndex;
	private int currentLevelIndex;

    private WeaponPreferences weaponPreferences;
    private PlayerPreferences playerPreferences;
    private MissionsPreferences missionPreferences;

	
	/// <summary>
	/// Guards LoadSettings so the Level list is built only once per component.
	/// </summary>
	public bool isFirstTime = true;

	/// <summary>
	/// Sibling components are fetched first because the first-start branch reads
	/// playerPreferences.settings, and LoadSettings must run before LoadData, which writes into the
	/// Level objects it creates.
	/// </summary>
	void Awake()
	{
        weaponPreferences = GetComponent<WeaponPreferences>();
        playerPreferences = GetComponent<PlayerPreferences>();
        missionPreferences = GetComponent<MissionsPreferences>();

		currentPathIndex = 0;
		currentWaveIndex = 0;
		currentLevelIndex = 0;

		isNight = false;
		levels = new List<Level>();

		LoadSettings();
	
		// First start: one locked record per configured level and three GM level records, of which
		// only the first is bought unless the debug setting marks all three bought.
		if (SaveLoad.data.firstStart){
			SaveLoad.data.levels = new SL_Level[levelSettingsCount];
			for (int i = 0; i < SaveLoad.data.levels.Length; i++)
			{
				SaveLoad.data.levels[i] = new SL_Level();
				SaveLoad.data.levels[i].levelStats = new SL_LevelStats();
				SaveLoad.data.levels[i].state = LevelSettings.State.Locked;
			}

			SaveLoad.data.gmLevels = new SL_GMLevel[3];
			for (int i = 0; i < 3; i++)
			{
				SaveLoad.data.gmLevels[i] = new SL_GMLevel();
				SaveLoad.data.gmLevels[i].levelStats = new SL_GMLevelStats();
				if (i == 0)
					SaveLoad.data.gmLevels[i].bought = true;
				else
					SaveLoad.data.gmLevels[i].bought = false;

				if (playerPreferences.settings.ISDEBUG)
					SaveLoad.data.gmLevels[i].bought = true;

				SaveLoad.data.gmLevels[i].levelStats.bestScore = 0;
			}


		} else
		{
			// Resizing comes before loading so SaveLoad.data.levels has exactly levelSettingsCount
			// entries for LoadData to index.
			LevelsResizeCheck();
			LoadData();
		}
	}

	/// <summary>
	/// Copies one level's runtime stats and its settings state into the save record at the same
	/// index; that record must already exist.
	/// </summary>
	private void SaveData(int levelIndex){
		SaveLoad.data.levels[levelIndex].levelStats.ammoSpentTotal = levels[levelIndex].GetLevelStats().ammoSpentTotal;
		SaveLoad.data.levels[levelIndex].levelStats.dronesKillTotal = levels[levelIndex].GetLevelStats().DronesKillTotal;
		SaveLoad.data.levels[levelIndex].levelStats.headshotsTotal = levels[levelIndex].GetLevelStats().headshotsTotal;
		SaveLoad.data.levels[levelIndex].levelStats.hitsTotal= levels[levelIndex].GetLevelStats().hitsTotal;
		SaveLoad.data.levels[levelIndex].levelStats.killsTotal= levels[levelIndex].GetLevelStats().killsTotal;
		SaveLoad.data.levels[levelIndex].levelStats.totalLevelTime = levels[levelIndex].GetLevelStats().LevelTimeTotal;
		SaveLoad.data.levels[levelIndex].levelStats.coversTotal = levels[levelIndex].GetLevelStats().CoversTotal;
		SaveLoad.data.levels[levelIndex].levelStats.combosTotal = levels[levelIndex].GetLevelStats().CombosTotal;
		SaveLoad.data.levels[levelIndex].levelStats.playedAtFirstAttempt = levels[levelIndex].GetLevelStats().PlayedAtFirstAttempt;
		SaveLoad.data.levels[levelIndex].levelStats.deathsTotal = levels[levelIndex].GetLevelStats().DeathsTotal;
		SaveLoad.data.levels[levelIndex].levelStats.playCountTotal = levels[levelIndex].GetLevelStats().playCountTotal;

		SaveLoad.data.levels[levelIndex].levelStats.introSkippable = levels[levelIndex].GetLevelStats().IntroSkippable;
		SaveLoad.data.levels[levelIndex].levelStats.outroSkippable = levels[levelIndex].GetLevelStats().OutroSkippable;
		
		SaveLoad.data.levels[levelIndex].levelStats.accuracyTotal = levels[levelIndex].GetLevelStats().GetAccuracyTotal();
		SaveLoad.data.levels[levelIndex].state = levelSettings[levelIndex].state;
	}

    public void SaveData()
    {
		for(int i = 0; i < levelSettingsCount; i++){
			SaveData(i);
		}
	}

	/// <summary>
	/// Copies each saved record back into the matching LevelStats and restores the level's state
	/// from it.
	/// </summary>
	private void LoadData(){
		for(int i = 0; i < levelSettingsCount; i++){
			LevelStats levelStats = levels[i].GetLevelStats();
			levelStats.ammoSpentTotal = SaveLoad.data.levels[i].levelStats.ammoSpentTotal;
			levelStats.DronesKillTotal = SaveLoad.data.levels[i].levelStats.dronesKillTotal;
			levelStats.headshotsTotal = SaveLoad.data.levels[i].levelStats.headshotsTotal;
			levelStats.hitsTotal = SaveLoad.data.levels[i].levelStats.hitsTotal;
			levelStats.killsTotal= SaveLoad.data.levels[i].levelStats.killsTotal;
			levelStats.LevelTimeTotal= SaveLoad.data.levels[i].levelStats.totalLevelTime;
			levelStats.CoversTotal= SaveLoad.data.levels[i].levelStats.coversTotal;
			levelStats.CombosTotal= SaveLoad.data.levels[i].levelStats.combosTotal;
			levelStats.PlayedAtFirstAttempt= SaveLoad.data.levels[i].levelStats.playedAtFirstAttempt;
			levelStats.DeathsTotal= SaveLoad.data.levels[i].levelStats.deathsTotal;

			levelStats.playCountTotal = SaveLoad.data.levels[i].levelStats.playCountTotal;
			levelStats.IntroSkippable = SaveLoad.data.levels[i].levelStats.introSkippable;
			levelStats.OutroSkippable = SaveLoad.data.levels[i].levelStats.outroSkippable;
			levelSettings[i].state = SaveLoad.data.levels[i].state;
		}
	}

	/// <summary>
	/// Array.Resize keeps existing records, dropping trailing ones when fewer levels are configured
	/// and leaving empty slots for new ones that get fresh SL_Level records; e.g. 20 saved and 23
	/// configured fills slots 20 to 22.
	/// </summary>
	private void LevelsResizeCheck(){
		if (SaveLoad.data.levels.Length != levelSettingsCount) {
			// Logs the new configured level count.
			Functions.MK("Byl pridan novy level. Predelavam statistky levelu.. " + levelSettingsCount);
			int originalArrayLenght = SaveLoad.data.levels.Length;
			System.Array.Resize(ref SaveLoad.data.levels, levelSettingsCount);
			for(int i = originalArrayLenght; i < levelSettingsCount; i++)
			{
				SaveLoad.data.levels[i] = new SL_Level();
			}
		}
	}

	private void LoadSettings(){
		if (isFirstTime)
		{
			isFirstTime = false;
			
			for (int i = 0; i < levelSettings.Count; i++)
			{
				Level level = new Level(levelSettings[i].name);
				// Every new Level starts with cutscene 2 and wave 9 already unlocked.
				level.UnlockedCutscene = 2;
				level.UnlockedWave = 9;
				levels.Add(level);
			}
		}
	}

	/// <summary>
	/// Linear search by type; when no entry matches, the first entry is returned, so the list must
	/// not be empty.
	/// </summary>
	public LevelSettings GetLevelSettings(LevelSettings.Type type){
		LevelSettings level = levelSettings[0];
		for (int i = 0; i < levelSettings.Count; i++)
		{
			if (levelSettings[i].type == type){
				level = levelSettings[i];
				break;
			}
		}
		return level;
	}

	/// <summary>
	/// A negative CurrentLevelIndex means no level is selected and yields null.
	/// </summary>
	public LevelSettings GetCurrentLevelSettings(){
		if (currentLevelIndex > -1)
			return levelSettings[currentLevelIndex];

		return null;
	}

	public Level GetCurrentLevel(){
		if (currentLevelIndex > -1)	
			return levels[currentLevelIndex];

		return null;
	}

	/// <summary>
	/// Returns recommendedPI / currentPI only when the level's recommendation exceeds the player's
	/// value, otherwise 0; e.g. 120 / 100 gives 1.2, while 80 / 100 gives 0.8 and so 0. A negative
	/// level index also gives 0.
	/// </summary>
	public float GetDifficultyPowerIndex(int currentPI)
	{
		if (currentLevelIndex < 0)
			return 0;

		float difficultyPowerIndex = 0;
		int levelRecomendedPI = levelSettings[currentLevelIndex].recommendedPI;

		difficultyPowerIndex = (levelRecomendedPI) / (float)currentPI;
		difficultyPowerIndex = difficultyPowerIndex > 1 ? difficultyPowerIndex : 0;

		return difficultyPowerIndex;
	}

	/// <summary>
	/// Flag test that is true only when every bit of st is set in the current level's
	/// availableSupportTypes, so a combined mask with one missing bit fails; CurrentLevelIndex must
	/// be a valid index here.
	/// </summary>
	public bool AvailableSupportType(AvailableSupportType st)
	{
		if ((levelSettings[currentLevelIndex].availableSupportTypes & st) == st)
			return true;
			
		return false;
	}

	/// <summary>
	/// Maps each SupportType to its availability flag and collects those the current level does not
	/// allow.
	/// </summary>
	public SupportType[] GetAllDisableSupportTypes()
	{
		List<SupportType> list =  new List<SupportType>();
		foreach (SupportType type in System.Enum.GetValues(typeof(SupportType)))
		{
			if (!AvailableSupportType(SupportPreferences.SupportTypeToAvaibleSupportType(type)))
			{
				list.Add(type);
			}
		}

		return list.ToArray();
	}

    /// <summary>
    /// Adds XP and, once the threshold is reached, raises the rank by one, carries the overflow and
    /// scales the threshold; e.g. 80 gained plus 50 against 100 needed gives rank +1, 30 gained and
    /// a new need of 100 times XpModyfier. At most one rank is gained per call even if the overflow
    /// exceeds the new need.
    /// </summary>
    public void WaveCompleted(int index, int xp)
    {
        levels[index].XpGained += xp;
        int diff = levels[index].XpGained - levels[index].XpNeeded;
        if (diff >= 0)
        {
            levels[index].RankGained += 1;
            levels[index].XpGained = diff;
            levels[index].XpNeeded = (int)(levels[index].XpNeeded * levels[index].XpModyfier);
        }
    }

    /// <summary>
    /// Returns true only on the call that first marks the level completed; later calls return
    /// false.
    /// </summary>
    public bool SetComplete(int index)
    {
        bool returnValue = false;
        if (!levels[index].Completed)
        {
            levels[index].Completed = true;
            returnValue = true;
        }

        return returnValue;
    }

    /// <summary>
    /// Unlocking a level also asks UnlockCutscene for cutscene 0, which takes effect only while the
    /// cutscene counter is -1.
    /// </summary>
    public void UnlockLevel(int index)
    {
        levels[index].Unlocked = true;
        UnlockCutscene(index, 0);
    }

    /// <summary>
    /// Unlocks strictly in order: the counter moves only when waveIndex is exactly one past it;
    /// e.g. with 3 unlocked, wave 4 makes it 4 and wave 6 changes nothing.
    /// </summary>
    public void UnlockWave(int index, int waveIndex)
    {
        if (levels[index].UnlockedWave == waveIndex - 1)
            levels[index].UnlockedWave++;
    }

    public void UnlockCutscene(int index, int cutsceneIndex)
    {
        if (levels[index].UnlockedCutscene == cutsceneIndex - 1)
            levels[index].UnlockedCutscene++;
    }

    public void CheckHighScore(int index, int score)
    {
        if (levels[index].HighScore < score)
            levels[index].HighScore = score;
    }

    /// <summary>
    /// A wave counts as unlocked when its index is at or below the unlock counter.
    /// </summary>
    public bool WaveUnlocked(int index, int waveIndex)
    {
        bool returnValue = false;
        if (levels[index].UnlockedWave >= waveIndex)
            returnValue = true;

        return returnValue;
    }
    
    public bool CutsceneUnlocked(int index, int cutsceneIndex)
    {
        bool returnValue = false;
        if (levels[index].UnlockedCutscene >= cutsceneIndex)
            returnValue = true;

        return returnValue;
    }

    public GameType GetGameType()
    {
        return levelSettings[currentLevelIndex].gameType;
    }

	/// <summary>
	/// Branches are tested in order and only the first match applies to each level. The
	/// SneakPeakPowerPlant level stays locked until SneakPeak is completed, and the
	/// SneakPeekSuburbs level until SneakPeakPowerPlant is, after which each also needs enough
	/// stars; try-weapon levels reopen from Locked or Completed when the TryWeaponManager offers a
	/// weapon; any other locked level opens once the player's stars reach neededStars. Levels
	/// become JustUnlocked here, not Unlocked.
	/// </summary>
	public void JustUnlockLevelsByStars()
	{
		TryWeaponManager tryWeaponManager = GetComponent<TryWeaponManager>();
		
		// If no entry has the looked-up type, GetLevelSettings falls back to the first entry,
		// whose state is used instead.
		bool wasCompletedSneakPeakLevel = GetLevelSettings(LevelSettings.Type.SneakPeak).state == LevelSettings.State.Completed;
		bool wasCompletedSneakPeakPowerPlantLevel = GetLevelSettings(LevelSettings.Type.SneakPeakPowerPlant).state == LevelSettings.State.Completed;
		foreach (LevelSettings level in levelSettings)
		{
			if (level.state != LevelSettings.State.Completed && level.type == LevelSettings.Type.SneakPeakPowerPlant && !wasCompletedSneakPeakLevel)
			{
				level.state = LevelSettings.State.Locked;
			}
			else if (level.state == LevelSettings.State.Locked && level.type == LevelSettings.Type.SneakPeakPowerPlant && (wasCompletedSneakPeakLevel))
			{
				if (playerPreferences.StarsCount >= level.neededStars)
				{
					level.state = LevelSettings.State.JustUnlocked;
				}
			}
           else if (level.state != LevelSettings.State.Completed && level.type == LevelSettings.Type.SneakPeekSuburbs && !wasCompletedSneakPeakPowerPlantLevel)
            {
                level.state = LevelSettings.State.Locked;
            }
            else if (level.state == LevelSettings.State.Locked && level.type == LevelSettings.Type.SneakPeekSuburbs && wasCompletedSneakPeakPowerPlantLevel)
            {
                if (playerPreferences.StarsCount >= level.neededStars)
                {
                    level.state = LevelSettings.State.JustUnlocked;
                }
            }
			else if(level.gameType == GameType.TryWeapon)
			{
				if(level.state == LevelSettings.State.Locked || level.state == LevelSettings.State.Completed){
					if (tryWeaponManager.ShowTryWeapon() != -1)
					{
						level.state = LevelSettings.State.JustUnlocked;
					}
				}
			} 
			else if (level.state == LevelSettings.State.Locked && playerPreferences.StarsCount >= level.neededStars)
			{
				level.state = LevelSettings.State.JustUnlocked;
			
			}
		}
	}

	/// <summary>
	/// A neededStars of -1 marks levels with no star requirement; these go straight to Unlocked
	/// without the JustUnlocked step.
	/// </summary>
	public void UnlockNotSetLevels()
	{
		foreach (LevelSettings level in levelSettings)
		{
			if ((level.state == LevelSettings.State.Locked) && level.neededStars == -1){
				level.state = LevelSettings.State.Unlocked;
			}
		}
	}
	
	public void LockLevels(LevelSettings.AreaType area){
		foreach (LevelSettings level in levelSettings)
		{
			if (level.areaType == area){
				level.state = LevelSettings.State.Locked;
			}
		}
	}
	
	/// <summary>
	/// Second phase of star unlocking: promotes every JustUnlocked level to Unlocked.
	/// </summary>
	public void UnlockLevelsByStars()
	{
		foreach (LevelSettings level in levelSettings)
		{
		
			if (level.state == LevelSettings.State.JustUnlocked)
			{
				level.state = LevelSettings.State.Unlocked;
			}
		}
	}

	/// <summary>
	/// Fraction of available stars earned in an area, skipping SneakPeak game types; e.g. 4
	/// matching levels with 6 stars give 6 / (4 * MissionsPreferences.SIZE). Zero stars returns 0
	/// before dividing, so an area with no matching levels never divides by zero.
	/// </summary>
	public float GetAreaStarsProgress(LevelSettings.AreaType areaType){
		
		int levelCount = 0;
		int starsCount = 0;
		for(int i = 0; i < levelSettings.Count; i++){
			if (levelSettings[i].areaType == areaType && levelSettings[i].gameType != GameType.SneakPeak){
				starsCount += missionPreferences.GetStarsCount(i);
				levelCount++;
			}
		}
		if (starsCount != 0){
			return (float)starsCount/(levelCount*MissionsPreferences.SIZE);
		}
		else{
			return 0f;
		}
	}

	/// <summary>
	/// True when every counted level in the area has all MissionsPreferences.SIZE stars; an area
	/// with no counted levels also returns true, since 0 equals 0.
	/// </summary>
	public bool IsAreaTotalCompleted(LevelSettings.AreaType areaType){
		
		int levelCount = 0;
		int starsCount = 0;
		for(int i = 0; i < levelSettings.Count; i++){
			if (levelSettings[i].areaType == areaType && levelSettings[i].gameType != GameType.SneakPeak){
				starsCount += missionPreferences.GetStarsCount(i);
				levelCount++;
			}
		}
		if(starsCount==(levelCount*MissionsPreferences.SIZE)){
			return true;
		}
		else
			return false;
	}

	public List<Level> Levels
	{
		get { return levels; }
		set { levels = value; }

	}

	/// <summary>
	/// A value of -1 means no current level, which the getters above turn into null or 0.
	/// </summary>
	public int CurrentLevelIndex
	{
		get { return currentLevelIndex; }
		set { currentLevelIndex = value; }
	}

	public int CurrentPathIndex
	{
		get { return currentPathIndex; }
		set { currentPathIndex = value; }
	}

	public bool IsNight
	{
		get { return isNight; }
		set { isNight = value; }
	}

	public int CurrentWaveIndex
	{
		get { return currentWaveIndex; }
		set { currentWaveIndex = value; }
	}

}
