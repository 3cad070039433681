using UnityEngine;

/// <summary>
/// Pays the rewards of the online services (on the object "OnlineSettings").
/// </summary>
public class OnlineSettings : MonoBehaviour
{
	/// <summary>
	/// Pays the Tapjoy points earned on the offer wall as bucks to the player, then spends them.
	/// </summary>
	public void CheckTapjoyReward()
	{
		int points = TapjoyPlugin.GetTapPoints();
		if (points > 0) {
			GameObject.FindWithTag("GameSettings").GetComponent<PlayerPreferences>().AddBucks(points);
			TapjoyPlugin.SpendTapPoints(points);
		}
	}
}
