/// <summary>
/// Holds the settings of a kill-count achievement for one soldier type.
/// </summary>
public class KillSpecificEnemiesAchievAttributes : IntCountAchievAttributes {
	public SoldierType soldierType;

	public KillSpecificEnemiesAchievAttributes (Achievement.Type type) : base (type) {}
}
