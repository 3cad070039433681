/*
 * Serializable per-level configuration edited in the inspector: identity by type and area,
 * sneak-peek rewards, mission data, unlock rules and limits on what the player may bring.
 * Limitation derives a single restriction kind from the limit fields, and the static helper maps
 * an area to its localization key. State is the unlock progression that LevelPreferences moves
 * each level through and stores in the save data.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class LevelSettings{

    public Type type;
    public AreaType areaType;
	
    public Texture2D artWork;
    public int recommendedPI;
	
    public List<Transform> sneakPeekWeapons = new List<Transform>();
    public Transform sneakPeekArmor;
    public Transform sneakPeekArmorShop;
    
    public List<SupportType> sneakPeekSupports = new List<SupportType>();
    public List<int> sneakPeekSupportsAmount = new List<int>();

    /// <summary>
    /// Flag mask tested bitwise by LevelPreferences.AvailableSupportType.
    /// </summary>
    public AvailableSupportType availableSupportTypes;
    public State state;
    public int leaderboardID;
    public int orderID;

    public List<MissionAttributes> missionAtts = new List<MissionAttributes>();
    public int missionCount = 4;

    public int sneakPeekWeaponCount;    
    public int sneakPeekSupportCount;

    public string name = "Level Name";
    public string localizationKey = string.Empty;
    public GameType gameType = GameType.Waves;
    public int firstTimeBonus = 100;
    public WeaponID availableWeapon = WeaponID.all;
    public WeaponCategory requiredWeaponCategory = WeaponCategory.none;
	/// <summary>
	/// -1 means no star requirement; UnlockNotSetLevels unlocks such levels directly.
	/// </summary>
	public int neededStars = -1;

	public enum LimitationType{
		None,
		Weapon,
		WeaponCategory,
		PowerIndex
	}
		
    /// <summary>
    /// Only one limitation is reported, by priority: a specific weapon wins over a power index,
    /// which wins over a weapon category; e.g. a level with availableWeapon set and recommendedPI
    /// 150 reports Weapon.
    /// </summary>
    public LimitationType Limitation
    {
        get
        {
            if (availableWeapon != WeaponID.all)
                return LimitationType.Weapon;

            if (recommendedPI != 0)
                return LimitationType.PowerIndex;

            if (requiredWeaponCategory != WeaponCategory.none)
                return LimitationType.WeaponCategory;

            return LimitationType.None;
        }
    }

    /// <summary>
    /// Locked, then JustUnlocked as a pending step set by star checks, then Unlocked, then
    /// Completed; the value is saved and restored per level.
    /// </summary>
    public enum State
    {
        Locked,
        JustUnlocked,
        Unlocked,
        Completed,
    }

    /// <summary>
    /// Unity serializes enum fields by underlying value, so adding members anywhere but the end of
    /// this or the Type enum shifts every later value and changes what existing assets and saves
    /// refer to.
    /// </summary>
    public enum AreaType
    {
        Slum,
        Rail,
        Incinerator,
        City,
        Lom,
        PowerPlant,
        WestSlums,
        Rail2,
        Incinerator2,
        Warehouses,
        Suburbs,
        QuarrySouth
    }

    public enum Type
    {   
        Slum1,
        Slum2,
        Slum3,
        Slum4,      
        Rail1,
        Rail2,
        RailMG,
     		IncineratorMG,
        Slum5,
        Slum6,
        Incinerator1,
        Incinerator2,
        Incinerator3,
        Incinerator4,
        Incinerator5,
     		SlumMG,
        SneakPeak,
        Lom1,
        Lom2,
        Lom3,
        Rail3,
        Rail4,
        SneakPeakPowerPlant,
        WestSlums1,
        WestSlums2,
        WestSlums3,
        WestSlums4,
        WestSlums5,
        WestSlums6,
        WestSlums7,
        WestSlums8,
        WestSlums9,
        WestSlums10,
        WestSlums11,
        WestSlums12,
        WestSlums13,
        WestSlums14,
        Rail2_1,
        Rail2_2,
        Rail2_3,
        Rail2_4,
        Rail2_5,
        Rail2_6,
        Rail2_7,
        Incinerator2_1,
        Incinerator2_2,
        Incinerator2_3,
        Incinerator2_4,
        Incinerator2_5,
        Incinerator2_6,
        Incinerator2_7,
        Incinerator2_8,
        Incinerator2_9,
        Incinerator2_10,
        Incinerator2_11,
        Warehouse1,
        Warehouse2,
        Warehouse3,
        Warehouse4,
        Warehouse5,
        Warehouse6,
        Warehouse7,
        Warehouse8,
        Warehouse9,
        Warehouse10,
        Warehouse11,
        Warehouse12,
        Warehouse13,
        Warehouse14,
        Suburbs1,        
        Suburbs2,
        Suburbs3,
        Suburbs4,
        Suburbs5,
        Suburbs6,
        Suburbs7,
        Suburbs8,
        Suburbs9,
        Suburbs10,
        QuarrySouth1,
        QuarrySouth2,
        QuarrySouth3,
        QuarrySouth4,
        QuarrySouth5,
        QuarrySouth6,
        SneakPeekSuburbs,
        TryWeaponCell,
    }

    /// <summary>
    /// Every AreaType member has a case, so null comes back only for values outside the enum, such
    /// as an arbitrary int cast.
    /// </summary>
    public static string GetAreaLocalizationKey(AreaType type)
    {
        switch (type)
        {
            case AreaType.Slum:
                return "Slum-East";
            case AreaType.Rail:
                return "Rail1";
            case AreaType.Incinerator:
                return "Factory1";
            case AreaType.Lom:
                return "Lom-North";
            case AreaType.City:
                return "CityCell2";

            case AreaType.PowerPlant:
                return "PowerPlantCell1";
            case AreaType.WestSlums:
                return "WestSlums";
            case AreaType.Rail2:
                return "Rail2";
            case AreaType.Incinerator2:
                return "Factory2";
            case AreaType.Warehouses:
                return "Warehouses";
            case AreaType.Suburbs:
                return "Suburbs";
            case AreaType.QuarrySouth:
                return "QuarrySouth";
            default:
                return null;
        }
    }

}
