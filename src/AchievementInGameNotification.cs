/// <summary>
/// Pop-up for an achievement that was just reached.
/// </summary>
public class AchievementInGameNotification : InGameNotification {

	public AchievementInGameNotification(Achievement achievement) : base(Type.Achievemet) {
		Achievement = achievement;
	}

	public Achievement Achievement { get; private set; }
}
