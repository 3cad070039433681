// Stands in for the SponsorPay SDK (SponsorPayPlugin and its instance holder): no video offers; its delegate types are src/SponsorPay's.

#pragma warning disable 0067 // events raised only by the real network

namespace SponsorPay {
	public class RequestError {
	}

	public class SuccessfulCurrencyResponse {
	}

	public class SponsorPayPlugin {
		public event OfferWallResultHandler OnOfferWallResultReceived;
		public event BrandEngageRequestResponseReceivedHandler OnBrandEngageRequestResponseReceived;
		public event BrandEngageRequestErrorReceivedHandler OnBrandEngageRequestErrorReceived;
		public event BrandEngageResultHandler OnBrandEngageResultReceived;
		public event DeltaOfCoinsResponseReceivedHandler OnDeltaOfCoinsReceived;
		public event ErrorHandler OnDeltaOfCoinsRequestFailed;

		public int brandEngageRequests;
		public int brandEngageStarts;
		/// <summary>Test/host side: whether a brand-engage request finds video offers (none by default).</summary>
		public bool offersAvailable;

		public string Start(string appId, string userId, string securityToken) {
			return appId + ":" + userId;
		}

		/// <summary>
		/// Answers through OnBrandEngageRequestResponseReceived whether offers are available.
		/// </summary>
		public void RequestBrandEngageOffers(string currencyName, bool queryVCS) {
			brandEngageRequests++;
			if (OnBrandEngageRequestResponseReceived != null) OnBrandEngageRequestResponseReceived(offersAvailable);
		}

		/// <summary>
		/// Starts the video; its result and the coins arrive only when a test raises them.
		/// </summary>
		public void StartBrandEngage() { brandEngageStarts++; }

		/// <summary>Test/host side: the server reports coins earned since the last query.</summary>
		public void RaiseDeltaOfCoins(double deltaOfCoins, string transactionId) {
			if (OnDeltaOfCoinsReceived != null) OnDeltaOfCoinsReceived(deltaOfCoins, transactionId);
		}
	}
}

/// <summary>
/// Holds the plugin instance; a test may replace it with a fresh one.
/// </summary>
public static class SponsorPayPluginMonoBehaviour {
	public static SponsorPay.SponsorPayPlugin PluginInstance = new SponsorPay.SponsorPayPlugin();
}
