/// <summary>
/// Holds the settings of the play-time achievement, whose float target count is fractional.
/// </summary>
public class FloatCountAchievAttributes : AchievementAttributes {
	public float count;
	public FloatCountAchievAttributes (Achievement.Type type) : base (type) {}
}
