/// <summary>
/// Holds the settings of a support-use achievement: the support type and its count.
/// </summary>
public class UseSupportAchievAttributes : IntCountAchievAttributes {
	public SupportType supportType;

	public UseSupportAchievAttributes (Achievement.Type type) : base (type) {}
}
