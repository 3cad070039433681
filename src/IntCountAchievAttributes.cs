/// <summary>
/// Base settings class for achievements whose target is an integer count.
/// </summary>
public class IntCountAchievAttributes : AchievementAttributes {
	public int count;

	public IntCountAchievAttributes (Achievement.Type type) : base (type) {}
}
