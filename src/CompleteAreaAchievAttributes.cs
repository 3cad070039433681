/// <summary>
/// Holds the settings of an area-completion achievement: the area that must be completed.
/// </summary>
public class CompleteAreaAchievAttributes : AchievementAttributes {
	public LevelSettings.AreaType areaType;
	public CompleteAreaAchievAttributes (Achievement.Type type) : base (type) {}
}
