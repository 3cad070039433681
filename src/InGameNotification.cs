/// <summary>
/// One pop-up waiting in the InGameNotificationManager queue.
/// </summary>
public abstract class InGameNotification {

	public enum Type {
		Achievemet,
		Mission,
		Rank
	}

	protected InGameNotification(Type type) {
		NotificationType = type;
	}

	public Type NotificationType { get; private set; }
}
