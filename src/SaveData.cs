using System;
using UnityEngine;

/// <summary>
/// Everything kept between starts (SaveLoad.data). SaveLoad writes it to its file and to the cloud
/// copy; the preference components copy their state in and out of it.
/// </summary>
[Serializable]
public class SaveData
{
	/// <summary>
	/// Device and time of the last save; two copies with different info are a cloud conflict.
	/// </summary>
	public SL_SaveInfo saveInfo;

	/// <summary>
	/// True only while no saved copy was found at start.
	/// </summary>
	public bool firstStart = true;
	public DateTime firstStartDateTime;
	/// <summary>
	/// Starts of the game, this one included.
	/// </summary>
	public int visitGameCount;
	public bool firstStart_V1_0;
	public bool CheckDownloadedWeapon_V1_0_2;
	public bool isFirstDayBonusRewarded;
	public bool isFirstDayBonusCancelled;
	public bool isFirstDayBonusEnded;

	public bool tutorialFirstStart = true;
	public TutorialState tutorialState;
	public SystemLanguage language = SystemLanguage.English;
	public float menuTimeTotal;

	public PlayerPreferencesStruct playerPreferences;
	public SL_Level[] levels;
	public SL_GMLevel[] gmLevels;
	/// <summary>
	/// Per level, MissionsPreferences.SIZE records.
	/// </summary>
	public SL_Mission[][] missions;
	public SL_Achievement[] achievements;
}
