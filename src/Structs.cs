/// <summary>
/// Plain serializable data carriers. DailyBonusReward pairs a reward kind with a support type, a
/// buff and an amount; the others hold a loaded texture with a type, MG nest weapon stats,
/// player-wide counters and preferences, a shader property paired with a texture name, and a weapon
/// index with its rank.
/// </summary>
[System.Serializable]
public struct DailyBonusReward
{
	[UnityEngine.SerializeField]
	public RewardType rewardType;
	[UnityEngine.SerializeField]
	public SupportType suppType;
	[UnityEngine.SerializeField]
	public BonusBuff buffType;
	[UnityEngine.SerializeField]
	public float rewardValue;
}

[System.Serializable]
public struct LoadedTexture
{
	public System.Type myType;
	/// <summary>
	/// texture is typed object, so callers cast it before use; myType holds a System.Type beside
	/// it.
	/// </summary>
	public object texture;
}

/// <summary>
/// Unlike most structs here, this one is not marked Serializable.
/// </summary>
public struct MgNestAttributes
{
	public float addedArmor;
	public float aimInaccuracy;
	public float damage;
	public float push;
	public float firerate;
	public float handling;
	public float recoil;
	public float heatStepUp;
	public float heatStepDown;
}

[System.Serializable]
public struct PlayerPreferencesStruct
{
	public int OMCount;
	public int bucksCount;
	public int totalBucks;
	public int starsCount;
	public int currentXP;
	public int currentRank;
	public int mixpanelID;
	public int OMBought;
	public int bucksBought;
	public int usdSpent;
	public int tutorialState;
	public int currentDayDaily;
	public int currentDayProgress;
	public int lastTakenDaily;
	public float lastTakenBBValue;
	public float lastTakenBXPValue;
	public float lastTakenBOMValue;
	public bool dailyProgressReseted;
	public int lastChancePrice;
	public int deathsInRow;
	public int aftermatchNoTip;
	public RateUsManager.RateUs rateUs;
	public RegisterNotificationManager.RegisterNotification registerNotification;
	public bool showNotificationsPopUp;
	public bool omgRain;
}

[System.Serializable]
public struct ShaderPropertyTextureStruct
{
	public string property;
	public string texture;
}

public struct TryWeaponInfo
{
	public int weaponIndex;
	public int weaponRank;
}
