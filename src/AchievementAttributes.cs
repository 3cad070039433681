using UnityEngine;

/*
 * These are the achievement attributes that can be referenced
 * from the prefab file in the inspector
 */
public class AchievementAttributes : ScriptableObject
{
	 
	public Achievement.Type type = Achievement.Type.None; /*!< Type of the achievement*/
	public string name = string.Empty; /*!< Name of the achievement*/
	public Currency currency; 
	public int reward; /*!< Money reward*/
	public int xp = 0; /*!< Experience the achievement grants*/
	public bool show = false; 

	public AchievementAttributes () {}
	public AchievementAttributes (Achievement.Type type) {this.type = type;}

	/// <summary>
	/// Picks the attribute subclass for a type.
	/// </summary>
	public class AchievementAttributesFactory {

		/*!
		 * Get the achievement attributes instance based on the type.
		 * There are different attributes for different types
		 */ 
		static public AchievementAttributes Get(Achievement.Type type)
		{
			// The casts in GetAchievementGCID depend on this mapping. Rank, Money, KillEnemies and
			// KillEnemiesWithMG need IntCountAchievAttributes, and UseSupport, BuyWeapon and
			// CompleteArea need their own classes. Changing a case here makes that cast null.
			switch(type)
			{
			//Int attributes
			case Achievement.Type.KillEnemiesWithGrenade:
			case Achievement.Type.KillEnemiesWithRPG:
			case Achievement.Type.KillDrones:
			case Achievement.Type.CollectStars:
			case Achievement.Type.BuyWeapons:
			case Achievement.Type.BuyWeaponsUpgrades:
			case Achievement.Type.BuyPerks:
			case Achievement.Type.Rank:
			case Achievement.Type.Money:
			case Achievement.Type.KillEnemies:
			case Achievement.Type.KillEnemiesWithMG:
				return new IntCountAchievAttributes(type);

			case Achievement.Type.KillSpecificEnemies:
				return new KillSpecificEnemiesAchievAttributes(type);

			case Achievement.Type.KillEnemiesWithWeaponCategory:
				return new KillEnemiesWithWeaponCatAchievAttributes(type);

			case Achievement.Type.KillEnemiesInLevels:
				return new KillEnemiesInLevelsAchievAttributes(type);

			case Achievement.Type.FinishLevels:
				return new FinishLevelsAchievAttributes(type);

			case Achievement.Type.KillEnemiesInArea:
				return new KillEnemiesInAreaAchievAttributes(type);

			case Achievement.Type.UseSupport:
				return new UseSupportAchievAttributes(type);

			case Achievement.Type.PlayTime:
				return new FloatCountAchievAttributes(type);

			case Achievement.Type.BuyWeapon:
				return new BuyWeaponAchievAttributes(type);

			case Achievement.Type.CompleteArea:
				return new CompleteAreaAchievAttributes(type);
			default: 
				return new AchievementAttributes(type);

			}
		}



	}

}
