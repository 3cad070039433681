/// <summary>
/// The daily bonus streak and the rewards of its seven days. currentDay 0 gives day1; after day 7
/// the streak stays on the seventh reward.
/// </summary>
[System.Serializable]
public class DailyBonus {
	public int currentDay;
	public int currentDayProgress;
	public int currentDayTarget = 1;
	/// <summary>
	/// Seconds since 1970 when the last bonus was taken; 0 means never.
	/// </summary>
	public int lastDayTaken;
	public bool isAvailableToday;
	public bool progressReseted;

	/// <summary>
	/// Buff multipliers of the day; 1 means no buff.
	/// </summary>
	public float lastBBValue = 1f;
	public float lastOMValue = 1f;
	public float lastXPValue = 1f;

	public DailyBonusReward[] day1;
	public DailyBonusReward[] day2;
	public DailyBonusReward[] day3;
	public DailyBonusReward[] day4;
	public DailyBonusReward[] day5;
	public DailyBonusReward[] day6;
	public DailyBonusReward[] day7;
}
