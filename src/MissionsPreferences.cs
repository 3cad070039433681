/*
 * Builds the mission tables for each level from the level settings in LevelPreferences and keeps
 * them in line with the saved records in SaveLoad.data.missions. Init must run before any other
 * member. It gets the sibling preference components and creates up to SIZE Mission objects per
 * level. On first start it allocates fresh save rows; otherwise it resizes the saved table to the
 * current level count and copies saved completion and progress into the missions. SaveData copies
 * in the other direction by the same level and slot indices, so the saved table must line up with
 * allMissions.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionsPreferences : MonoBehaviour
{
	/// <summary>
	/// Number of mission slots per level. It is also the most stars a level can give, since stars
	/// are counted from completed missions.
	/// </summary>
	public const int SIZE = 4;
	
    /// <summary>
    /// One array per level, in the same order as levelSettings. Slots beyond a level's mission
    /// count stay null, and the loops here check for that.
    /// </summary>
    public List<Mission[]> allMissions;

    private LevelPreferences levelPreferences;
    private ArmorPreferences armorPreferences;
    private WeaponPreferences weaponPreferences;

    private void Start()
    {
        Init();
    }

    public void Init()
    {
        levelPreferences = GetComponent<LevelPreferences>();
        armorPreferences = GetComponent<ArmorPreferences>();
        weaponPreferences = GetComponent<WeaponPreferences>();

        allMissions = new List<Mission[]>();
        foreach (LevelSettings settings in levelPreferences.levelSettings)
        {
            Mission[] missions = new Mission[SIZE];
            // A level with 2 attribute entries fills slots 0 and 1 and leaves 2 and 3 null.
            // Entries beyond SIZE are ignored.
            for (int i = 0; i < SIZE && i < settings.missionAtts.Count; i++)
            {
                missions[i] = new Mission(settings.missionAtts[i]);
            }
            allMissions.Add(missions);
        }

        // On first start nothing is loaded, so the missions keep the state their constructors gave
        // them.
        if (SaveLoad.data.firstStart)
        {
            SaveLoad.data.missions = new SL_Mission[allMissions.Count][];
            for (int i = 0; i < allMissions.Count; i++)
            {
                SaveLoad.data.missions[i] = new SL_Mission[SIZE];
            }
        }
        else
        {
            // The resize must come first so that every level index in allMissions has a saved row
            // for LoadData to read.
            LevelsResizeCheck();
            LoadData();
        }
    }

    public void SaveData()
    {
        for (int i = 0; i < allMissions.Count; i++)
        {
            for (int j = 0; j < SIZE; j++)
            {
                if (allMissions[i][j] != null)
                {
                    // Null slots are skipped, so their saved entries keep whatever they already
                    // held.
                    SaveLoad.data.missions[i][j].isComplete = allMissions[i][j].IsCompleted;
                    SaveLoad.data.missions[i][j].intProgress = allMissions[i][j].Progress;
                }
            }
        }
    }

    private void LoadData()
    {
        for (int i = 0; i < allMissions.Count; i++)
        {
            for (int j = 0; j < SIZE; j++)
            {
                if (allMissions[i][j] != null)
                {
                    allMissions[i][j].IsCompleted = SaveLoad.data.missions[i][j].isComplete;
                    allMissions[i][j].Progress = SaveLoad.data.missions[i][j].intProgress;
                }
            }
        }
    }

    /// <summary>
    /// Like LevelPreferences: new levels get empty records, a shorter level list drops the last ones.
    /// </summary>
    private void LevelsResizeCheck()
    {
        if (SaveLoad.data.missions.Length != allMissions.Count)
        {
            int originalArrayLength = SaveLoad.data.missions.Length;
            // Array.Resize keeps rows from the front. With 5 saved rows and 7 levels, rows 0 to 4
            // stay intact and rows 5 and 6 are added. With 7 saved rows and 5 levels, rows 5 and 6
            // are cut.
            System.Array.Resize(ref SaveLoad.data.missions, allMissions.Count);
            for (int i = originalArrayLength; i < allMissions.Count; i++)
            {
                SaveLoad.data.missions[i] = new SL_Mission[SIZE];
            }
        }
    }

    /// <summary>
    /// Returns a list holding count copies of value. For a reference type, every entry is the same
    /// object.
    /// </summary>
    private List<T> GetInitializedList<T>(T value, int count)
    {
        List<T> list = new List<T>();

        for (int i = 0; i < count; i++)
        {
            list.Add(value);
        }

        return list;
    }

    public Mission[] GetCurrentLevelMissions()
    {
        // Indexes by the level's position, so CurrentLevelIndex must fall within allMissions.
        return allMissions[levelPreferences.CurrentLevelIndex];
    }

    public MissionAttributes GetCurrentLevelMissionAttributes(MissionType type)
    {
        // Returns the attributes of the first mission whose type matches, or null if no mission
        // matches.
        foreach (var mission in GetCurrentLevelMissions())
        {
            if (mission.MissionAttributes.missionType == type)
            {
                return mission.MissionAttributes;
            }
        }

        return null;
    }

    public Mission[] GetMissions(LevelSettings.Type type)
    {
        // Relies on each level type's numeric value being equal to that level's position in
        // levelSettings.
        return allMissions[(int)type];
    }
    
    public int GetStarsCount(int levelIndex)
    {
        int starsCount = 0;
        
        // An index beyond the last level gives 0 stars rather than an error. The result is never
        // more than SIZE.
        if (levelIndex < allMissions.Count)
        {
            foreach (Mission mission in allMissions[levelIndex])
            {
                if (mission != null && mission.IsCompleted)
                {
                    starsCount++;
                }
            }
        }
        
        return starsCount;
    }

    /// <summary>
    /// Clears the progress of the not completed missions that must be done within one run.
    /// </summary>
    public void ResetJustOnceMissionsInCurrentLevel()
    {
        foreach (Mission mission in GetCurrentLevelMissions())
        {
            // Completed missions keep their progress; only unfinished per-run missions start again
            // from 0.
            if (mission != null && mission.MissionAttributes.justOnce && !mission.IsCompleted)
                mission.Progress = 0;
        }
    }

    public void ResetAllJustOnceMissions()
    {
        foreach (Mission[] missions in allMissions)
        {
            foreach (Mission mission in missions)
            {
                if (mission != null && mission.MissionAttributes.justOnce && !mission.IsCompleted)
                    mission.Progress = 0;
            }
        }
    }

    /// <summary>
    /// Returns the values a mission description is formatted with. Types whose text takes no
    /// values, and any type not listed, return null. All other types return one or two strings
    /// taken from their type-specific attributes subclass.
    /// </summary>
    public string[] GetMissionDescriptionValues(LevelSettings.Type levelType, int missionIndex)
    {
        Mission mission = GetMissions(levelType)[missionIndex];

        switch (mission.MissionAttributes.missionType)
        {
            case MissionType.WithoutWeaponType:
            case MissionType.Perk:
            case MissionType.WeaponCategory:
                return null;
            case MissionType.LevelTime:
            case MissionType.Accuracy:
            case MissionType.AmmoSpent:
            case MissionType.KillDrones:
            case MissionType.KillCombo:
            case MissionType.MoreKillCombos:
            case MissionType.Headshots:
            case MissionType.LevelTimeMore:
            case MissionType.Armor:
            case MissionType.UseMoreGuns:
            case MissionType.Aim:
            case MissionType.Reload:
            case MissionType.LevelRank:
            case MissionType.BucksPerLevel:
            case MissionType.LevelKills:
            case MissionType.Cover:
            case MissionType.DestroyGasCan:
            case MissionType.KillEnemiesWithGasCan:
            case MissionType.KillEnemiesWithGrenade:
            case MissionType.KillEnemiesWithNuke:
            case MissionType.UseLessAims:
            case MissionType.UseLessReloadings:
                return new[] { (mission.MissionAttributes as IntCountMissionAttributes).count.ToString() };
            case MissionType.InteractivePointLessThan:
                // Shows one less than the stored count, so a count of 3 displays as 2.
                return new[] { ((mission.MissionAttributes as IntCountMissionAttributes).count - 1).ToString() };
            case MissionType.KillTheDrone:
                return new[]
                {
                    Localization.Get("drone_name_" + (mission.MissionAttributes as KillTheDroneMissionAttributes).type)
                };
            case MissionType.UpgradedArmor:
                // The armor name comes from ArmorPreferences, looked up by the attribute's type.
                return new[]
                {
                    armorPreferences.GetArmorName((mission.MissionAttributes as UpgradedArmorMissionAttributes).type)
                        .ToString()
                };
            case MissionType.SelectCoverDifficulty:
                return new[]
                {
                    Localization.Get((mission.MissionAttributes as CoverDifficultyMissionAttributes).type.ToString())
                };
            case MissionType.DontUseSupport:
                return new[]
                {
                    Localization.Get("item_" + (mission.MissionAttributes as DontUseSupportMissionAttributes).type)
                };
            // Returns two values, the kill count first and then the localized weapon-category
            // name, in the order the description text expects.
            case MissionType.KillEnemiesWithWeaponCategory:
                return new[]
                {
                    (mission.MissionAttributes as KillEnemiesWithWeaponCategoryMissionAttributes).count.ToString(),
                    Localization.Get("weaponCategory_" +
                                     (mission.MissionAttributes as KillEnemiesWithWeaponCategoryMissionAttributes)
                                     .weaponCategory)
                };
            case MissionType.KillEnemiesWithSpeficitGun:
                return new[]
                {
                    (mission.MissionAttributes as KillEnemiesWithSpeficitGunMissionAttributes).count.ToString(),
                    weaponPreferences.GetWeaponName(
                        (mission.MissionAttributes as KillEnemiesWithSpeficitGunMissionAttributes).weapon)
                };
        }

        return null;
    }

    public string GetMissionName(Mission mission)
    {
        // The localization key is miss_n_ followed by the name of the mission's type.
        string missionName = "miss_n_" + mission.GetType();

        // These three types have a name template with one placeholder, filled from their
        // attributes. All other types use the localized string unchanged.
        switch (mission.GetType())
        {
            case MissionType.DontUseSupport:
                return string.Format(Localization.Get(missionName),
                    Localization.Get("item_" +
                                     (mission.MissionAttributes as DontUseSupportMissionAttributes).type));
            case MissionType.KillEnemiesWithWeaponCategory:
                return string.Format(Localization.Get(missionName),
                    Localization.Get("weaponCategory_" +
                                     (mission.MissionAttributes as KillEnemiesWithWeaponCategoryMissionAttributes)
                                         .weaponCategory));
            case MissionType.KillEnemiesWithSpeficitGun:
                return string.Format(Localization.Get(missionName),
                    weaponPreferences.GetWeaponName(
                        (mission.MissionAttributes as KillEnemiesWithSpeficitGunMissionAttributes).weapon));
        }

        return Localization.Get(missionName);
    }
}
