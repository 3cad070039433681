/// <summary>
/// Holds the settings of a kill-count achievement limited to one area type.
/// </summary>
public class KillEnemiesInAreaAchievAttributes : IntCountAchievAttributes {
	public LevelSettings.AreaType areaType;

	public KillEnemiesInAreaAchievAttributes (Achievement.Type type) : base (type) {}
}
