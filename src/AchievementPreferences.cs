/*
 * Builds the runtime achievements from the inspector list and keeps them in step with the saved
 * SL_Achievement array, which is matched to them by index. Start creates the achievements, then
 * either allocates a fresh save array or resizes the existing one and loads progress into it.
 * SaveData copies progress and completion back. GetAchievementGCID builds a dotted identifier
 * string from each achievement's type and settings.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementPreferences : MonoBehaviour {

	public List<AchievementAttributes> achievementAtts = new List<AchievementAttributes>();
	public List<Achievement> achievements;
	public int achievementCount;
	
	/// <summary>
	/// The list order of achievementAtts fixes each achievement's save slot, so reordering the
	/// assets moves progress between achievements.
	/// </summary>
	private void Start() {
		achievements = new List<Achievement>();
		foreach (AchievementAttributes a in achievementAtts){
			achievements.Add(Achievement.AchievementFactory.Get(a));
		}
		

		// On a first start nothing has been saved yet, so only the array is sized and nothing is
		// loaded.
		if(SaveLoad.data.firstStart) 
		{
			SaveLoad.data.achievements = new SL_Achievement[achievements.Count];
		}
		else 
		{
			// Resizing must come before LoadData, or loading would index past the end of a shorter
			// saved array.
			AchievementsResizeCheck();
			LoadData();
		}

		
	}

	public void SaveData() 
	{
		for(int i=0;i<achievements.Count;i++) 
		{
			// Progress is frozen once the stored record is completed, but the completion flag
			// below is still copied every time.
			if(!SaveLoad.data.achievements[i].isCompleted)
			{
				switch(achievements[i].GetType())
				{
				//The int ones only
				case Achievement.Type.KillSpecificEnemies:
				case Achievement.Type.KillEnemiesWithGrenade:
				case Achievement.Type.KillEnemiesWithWeaponCategory:
				case Achievement.Type.KillEnemiesWithRPG:
				case Achievement.Type.KillEnemiesInArea:
				case Achievement.Type.UseSupport:
				case Achievement.Type.KillEnemiesWithMG:
					// Only the counter types are saved; other kinds keep only their completion
					// flag.
					SaveLoad.data.achievements[i].currentProgress = (achievements[i] as IntCountAchievement).Count;
					break;
				}
			}
			SaveLoad.data.achievements[i].isCompleted = achievements[i].IsCompleted;
		}
		
	}
	/// <summary>
	/// Expects the saved array to be at least as long as the achievement list, which
	/// AchievementsResizeCheck ensures.
	/// </summary>
	void LoadData() 
	{
		for(int i=0;i<achievements.Count;i++) 
		{
			achievements[i].IsCompleted = SaveLoad.data.achievements[i].isCompleted;
			switch(achievements[i].GetType())
			 {
				//int Attributes
					case Achievement.Type.KillSpecificEnemies:
					case Achievement.Type.KillEnemiesWithGrenade:
					case Achievement.Type.KillEnemiesWithWeaponCategory:
					case Achievement.Type.KillEnemiesWithRPG:
					case Achievement.Type.KillEnemiesInArea:
					case Achievement.Type.UseSupport:
					case Achievement.Type.KillEnemiesWithMG:
						(achievements[i] as IntCountAchievement).Count = SaveLoad.data.achievements[i].currentProgress;
						break;
			  }

		}

	}

	/// <summary>
	/// Only the length is compared, so when an achievement is inserted in the middle, the ones
	/// after it are matched with the wrong saved records.
	/// </summary>
	void AchievementsResizeCheck() 
	{
		//Resize the array for saving if the length mismatches, that means one or more achievements were added later
		if(SaveLoad.data.achievements.Length != achievements.Count)  
		{
			Functions.MK("Byl pridan novy achievement. Predelavam ukladani achievementu..");
			SL_Achievement[] previousData = SaveLoad.data.achievements;
			System.Array.Resize<SL_Achievement>(ref SaveLoad.data.achievements,achievements.Count);

			// Example: with 10 saved records and 12 achievements, slots 10 and 11 get fresh
			// records. When the list shrinks, this loop does not run and the trailing records are
			// dropped.
			for(int i=previousData.Length;i<achievements.Count;i++) 
			{
				SaveLoad.data.achievements[i] = new SL_Achievement();
				
			}
		}
	}


	/*!
	 * Get the count of achievements that are completed
	 */ 
	public int CompletedAchievementCount 
	{
		get 
		{
			int count = 0;

			foreach (Achievement achievement in achievements) 
			{
				if(achievement.IsCompleted) count++;
			}

			return count;
		}
	}


	public string GetAchievementGCID(Achievement achievement)
	{
		// Produces the fixed prefix, the enum name and a dot. Types not handled below keep that
		// trailing dot with no suffix.
		string ID = "com.brarozo.gunbuilder2." + achievement.GetType() + ".";
		
		switch(achievement.GetType())
		{
			case Achievement.Type.BuyWeapon:
				ID += (achievement.AchievementAttributes as BuyWeaponAchievAttributes).weapon;
				break;

			case Achievement.Type.Rank:
				ID += (achievement.AchievementAttributes as IntCountAchievAttributes).count;
				break;
			case Achievement.Type.Money:
				ID += (achievement.AchievementAttributes as IntCountAchievAttributes).count;
				break;

			case Achievement.Type.CompleteArea:
				ID += (achievement.AchievementAttributes as CompleteAreaAchievAttributes).areaType;
				break;

			case Achievement.Type.KillEnemies:
				ID += (achievement.AchievementAttributes as IntCountAchievAttributes).count;
				break;
					
			case Achievement.Type.UseSupport:
				// Example: a UseSupport achievement with count 5 gets the support type name, a
				// dot, then 5.
				ID +=  (achievement.AchievementAttributes as UseSupportAchievAttributes).supportType + "." + (achievement.AchievementAttributes as UseSupportAchievAttributes).count;
				break;
			case Achievement.Type.KillEnemiesWithMG:
				ID += (achievement.AchievementAttributes as IntCountAchievAttributes).count;
				break;

		}

		return ID;

	}
}
