/*
 * Pairs a designer-made AchievementAttributes asset with a runtime completion flag. The nested
 * factory picks the runtime class from the attribute type: kill-counting and support-use types get
 * an IntCountAchievement with a progress counter, and all other types get a plain Achievement.
 */
using UnityEngine;

public class Achievement
{
	
	/// <summary>
	/// Because None is -1, the real types number from 0, so Count comes out at 19, the number of
	/// real types.
	/// </summary>
	public enum Type
	{
		None = -1,
		FinishLevels,
		KillSpecificEnemies,
		KillEnemiesWithGrenade,
		KillEnemiesWithWeaponCategory,
		KillEnemiesInLevels,
		KillEnemiesWithRPG,
		KillEnemiesInArea,
		KillDrones,
		CollectStars,
		BuyWeapons,
		BuyWeaponsUpgrades,
		BuyPerks,
		PlayTime,
		BuyWeapon,
		Rank,
		Money,
		CompleteArea,
		KillEnemies,
		UseSupport,
		KillEnemiesWithMG,
		Count
	}

	public AchievementAttributes AchievementAttributes { get; set; }
	public bool IsCompleted {get; set;}

	public Achievement(AchievementAttributes achievementAttributes)
	{
		AchievementAttributes = achievementAttributes;
	}

	/// <summary>
	/// Hides object.GetType, so calls through an Achievement reference return the attribute's enum
	/// kind and not the CLR type.
	/// </summary>
	public Type GetType()
	{
		return AchievementAttributes.type;
	}

	public class AchievementFactory
	{
		 
		public static Achievement Get(AchievementAttributes achievementAttributes)
		{
			switch(achievementAttributes.type)
			{
			//int attributes
			case Type.KillSpecificEnemies:
			case Type.KillEnemiesWithGrenade:
			case Type.KillEnemiesWithWeaponCategory:
			case Type.KillEnemiesWithRPG:
			case Type.KillEnemiesInArea:
			case Type.UseSupport:
			case Type.KillEnemiesWithMG:
				return new IntCountAchievement(achievementAttributes);

			case Type.KillDrones:
			case Type.CollectStars:
			case Type.BuyWeapons:
			case Type.BuyWeaponsUpgrades:
			case Type.BuyPerks:
			case Type.PlayTime:
			case Type.KillEnemies:
				return new Achievement(achievementAttributes);

			default: 
				return new Achievement(achievementAttributes);

			}
		}

	}
}
