/*
 * Runtime achievement that tracks progress in Count, which starts at zero and rises by one on each
 * Increase call.
 */
using UnityEngine;

public class IntCountAchievement : Achievement {
 
	public IntCountAchievement(AchievementAttributes achievementAttributes) : base (achievementAttributes)
	{
		Count = 0;
	}


	public int Count {get; set; }

	public void Increase()
	{
		Count++;
	}
}
