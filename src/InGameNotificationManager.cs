using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Queues in-game pop-ups and shows them one at a time through the NGuiInGameNotification of
/// "NGUI_Game" (waiting until one exists). On the object tagged "InGameNotificationManager".
/// </summary>
public class InGameNotificationManager : MonoBehaviour {

	Queue<InGameNotification> notifications = new Queue<InGameNotification>();
	NGuiInGameNotification view;

	public void AddRankNotification(int rank) {
		notifications.Enqueue(new RankInGameNotification(rank));
	}

	public void AddAchievementNotification(Achievement achievement) {
		notifications.Enqueue(new InGameNotification(InGameNotification.Type.Achievemet));
	}

	/// <summary>
	/// The next one starts once the shown one has finished. When another waits behind it, the
	/// pop-up is shortened (SpeedUpInTheEnd).
	/// </summary>
	void Update() {
		if (notifications.Count == 0)
			return;

		if (view == null) {
			GameObject nGuiGame = GameObject.Find("NGUI_Game");
			if (nGuiGame == null)
				return;
			view = nGuiGame.GetComponent<NGuiGameManager>().nguiInGameNotification;
			view.Init();
		}

		if (view.IsShowingNotification)
			return;

		if (notifications.Count > 1)
			view.SpeedUpInTheEnd();
		view.ShowNotification(notifications.Dequeue());
	}
}
