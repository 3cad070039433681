using System;

/// <summary>
/// When to ask the player to allow notifications: not before waitingTime hours have passed since
/// the last request. A plain object made on first use.
/// </summary>
public class RegisterNotificationManager {

	static RegisterNotificationManager instance;

	public static RegisterNotificationManager Instance {
		get {
			if (instance == null) {
				instance = new RegisterNotificationManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// Hours between two requests.
	/// </summary>
	public float waitingTime = 24f;

	public enum RegisterNotificationState {
		FirstShow
	}

	/// <summary>
	/// The saved notification-request state of the profile (PlayerState.registerNotification).
	/// </summary>
	[Serializable]
	public class RegisterNotification {
		public bool registered;
		public int registerNotificationShowingCount;
		public DateTime lastRegisterNotificationShowingTime;
		public RegisterNotificationState state;
	}
}
