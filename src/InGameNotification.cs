/// <summary>
/// One pop-up waiting in the InGameNotificationManager queue.
/// </summary>
public class InGameNotification {

	public enum Type {
		Achievemet,
		Mission,
		Rank
	}

	public InGameNotification(Type type) {
		NotificationType = type;
	}

	public Type NotificationType { get; private set; }
}
