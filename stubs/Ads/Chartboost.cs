// Stands in for the Chartboost SDK (namespace ChartboostSDK): interstitials never load, as from a network with no ads.
using System;

#pragma warning disable 0067 // events raised only by the real network

namespace ChartboostSDK {
	public enum CBImpressionError {
		NoAdFound
	}

	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string mName;

		CBLocation(string name) { mName = name; }

		public override string ToString() { return mName; }
	}

	public static class Chartboost {
		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation> didClickInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

		public static int cacheRequests;
		public static int showRequests;

		public static void cacheInterstitial(CBLocation location) {
			cacheRequests++;
			// The failure is raised at once, inside this call, where the real SDK reports it later
			// from a network callback.
			FailToLoad(location);
		}

		public static void showInterstitial(CBLocation location) {
			showRequests++;
			FailToLoad(location);
		}

		static void FailToLoad(CBLocation location) {
			if (didFailToLoadInterstitial != null) didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
		}

		/// <summary>Test/host side: an interstitial was displayed.</summary>
		public static void RaiseDidDisplayInterstitial(CBLocation location) {
			if (didDisplayInterstitial != null) didDisplayInterstitial(location);
		}
	}
}
