/// <summary>
/// Holds the settings of a kill-count achievement limited to a range of levels.
/// </summary>
public class KillEnemiesInLevelsAchievAttributes : IntCountAchievAttributes {
	public int fromLevel;
	public int toLevel;

	public KillEnemiesInLevelsAchievAttributes (Achievement.Type type) : base (type) {}
}
