// Stands in for the Tapjoy SDK (TapjoyPlugin, TapjoyEvent, TapjoyEventRequest): an offer network with no offers and no points earned.
using System.Collections.Generic;

#pragma warning disable 0067 // raised only by the real SDK

public delegate void TapjoyViewHandler(TapjoyViewType viewType);

public static class TapjoyPlugin {
	public static event TapjoyViewHandler viewOpened;
	public static event TapjoyViewHandler viewClosed;

	/// <summary>Flags of the last connect (null until connected).</summary>
	public static Dictionary<string, object> connectFlags;
	public static int offerWallsShown;
	/// <summary>Test/host side: points the user has earned and not yet spent (none by default).</summary>
	public static int tapPoints;

	public static void RequestTapjoyConnect(string appID, string secretKey, Dictionary<string, object> flags) {
		connectFlags = flags;
	}

	/// <summary>
	/// Asks for the offer wall; it opens and closes only when a test raises the view events.
	/// </summary>
	public static void ShowOffers() { offerWallsShown++; }

	public static int GetTapPoints() { return tapPoints; }

	public static void SpendTapPoints(int points) { tapPoints -= System.Math.Min(points, tapPoints); }

	public static void RaiseViewClosed(TapjoyViewType viewType) {
		if (viewClosed != null) viewClosed(viewType);
	}
}

/// <summary>
/// A placement whose content the SDK reports; Show shows nothing (there is no content).
/// </summary>
public class TapjoyEvent {
	public void Show() { }
}

/// <summary>
/// An action the content asks the app to do; the app reports it done.
/// </summary>
public class TapjoyEventRequest {
	public void EventRequestCompleted() { }
}
