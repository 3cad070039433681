/// <summary>
/// Serializable value-type records of flags, counters and enum states, grouped by achievement,
/// armor, level, mission, perk, notification and store pack, plus save metadata. Because they are
/// structs, a copy taken out of an array or list must be written back for a change to stick.
/// </summary>
[System.Serializable]
public struct SL_Achievement
{
	public bool isCompleted;
	public int currentProgress;
}

[System.Serializable]
public struct SL_Armor
{
	public EquipState equipState;
	public bool notified;
	public System.DateTime deliveryTime;
}

[System.Serializable]
public struct SL_GMLevel
{
	public SL_GMLevelStats levelStats;
	public bool bought;
}

/// <summary>
/// Same counters as SL_LevelStats, except that it adds bestScore and lacks the intro and outro
/// skippable flags.
/// </summary>
[System.Serializable]
public struct SL_GMLevelStats
{
	public float accuracyTotal;
	public int headshotsTotal;
	public int hitsTotal;
	public int killsTotal;
	public int dronesKillTotal;
	public int ammoSpentTotal;
	public float totalLevelTime;
	public int coversTotal;
	public int combosTotal;
	public bool playedAtFirstAttempt;
	public int deathsTotal;
	public int playCountTotal;
	public int bestScore;
}

[System.Serializable]
public struct SL_Level
{
	public SL_LevelStats levelStats;
	public LevelSettings.State state;
}

[System.Serializable]
public struct SL_LevelStats
{
	public float accuracyTotal;
	public int headshotsTotal;
	public int hitsTotal;
	public int killsTotal;
	public int dronesKillTotal;
	public int ammoSpentTotal;
	public float totalLevelTime;
	public int coversTotal;
	public int combosTotal;
	public bool playedAtFirstAttempt;
	public int deathsTotal;
	public int playCountTotal;
	public bool introSkippable;
	public bool outroSkippable;
}

[System.Serializable]
public struct SL_Mission
{
	public bool isComplete;
	public int intProgress;
}

[System.Serializable]
public struct SL_Perk
{
	public Perk.State state;
	public int currentLevel;
	public System.DateTime deliveryTime;
}

[System.Serializable]
public struct SL_ReceivedNotification
{
	public int id;
}

/// <summary>
/// timestamp is an int, so it holds whole units only and tops out at int.MaxValue.
/// </summary>
[System.Serializable]
public struct SL_SaveInfo
{
	public int version;
	public int timestamp;
	public string deviceID;
	public string deviceName;
}

[System.Serializable]
public struct SL_StorePackSettings
{
	public bool isBought;
}
