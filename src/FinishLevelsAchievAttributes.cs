/// <summary>
/// Holds the settings of a level-finishing achievement: the range of levels to finish.
/// </summary>
public class FinishLevelsAchievAttributes : AchievementAttributes {
	public int fromLevel;
	public int toLevel;

	public FinishLevelsAchievAttributes (Achievement.Type type) : base (type) {}
}
