/*
 * Tests the ad and store controllers against SDK classes whose static counters, flags and Raise
 * methods the tests read and call. Ads and Store add the controller to an inactive object, set its
 * fields, then activate it and run a frame, so code that runs on activation sees those fields.
 * ProgramStarts clears the private static EliteAccount.current through reflection, so the next
 * EliteAccount.Current is built again from what was saved.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Brarozo.InAppPurchase;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class AdsPurchaseTests : GameTest {
	/// <summary>A new start of the program: the elite account is made anew.</summary>
	static void ProgramStarts() {
		// Null is passed as the instance because the field is static.
		typeof(EliteAccount).GetField("current", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	static AdsController Ads() {
		GameObject go = new GameObject("Ads");
		// Keeping the object inactive lets interstitialsLevel be set before the controller's
		// activation code runs.
		go.SetActive(false);
		AdsController ads = go.AddComponent<AdsController>();
		ads.interstitialsLevel = 3;
		go.SetActive(true);
		Frames(1);
		return ads;
	}

	static PurchaseController Store() {
		GameObject go = new GameObject("BrarozoInAppPurchaseController");
		go.SetActive(false);
		// One non-consumable product for the elite account and one consumable bucks pack.
		go.AddComponent<PurchaseController>().inAppPurchases = new[] {
			new InAppInfo { identifier = EliteAccount.PRODUCT_ID }, new InAppInfo { identifier = "bucks_pack", isConsumable = true } };
		go.SetActive(true);
		Frames(1);
		return go.GetComponent<PurchaseController>();
	}

	static void Buy(string id) {
		new Purchase(id, "", "", 0.99f, "$0.99", false).Buy();
	}

	[Fact]
	public void AdsSetUpConnectsPerPlatformAndHooksWhileEnabled() {
		// Cleared first, so a null later shows that no connect call happened.
		TapjoyPlugin.connectFlags = null;
		AdsController ads = Ads();
		Assert.Equal(new Dictionary<string, object> { { "enable_logging", true } }, TapjoyPlugin.connectFlags);
		ads.interstitialsCounter = 5;
		// The display event resets the counter only while the controller's object is active. After
		// SetActive(false) the counter stays at 5.
		Chartboost.RaiseDidDisplayInterstitial(CBLocation.Default);
		Assert.Equal(0, ads.interstitialsCounter);
		ads.gameObject.SetActive(false);
		ads.interstitialsCounter = 5;
		Chartboost.RaiseDidDisplayInterstitial(CBLocation.Default);
		Assert.Equal(5, ads.interstitialsCounter);

		// The iPhone player connects with its own option keys, and the Windows player does not
		// connect at all.
		EngineHost.platform = RuntimePlatform.IPhonePlayer;
		Ads();
		Assert.Equal(new Dictionary<string, object> { { "TJC_OPTION_ENABLE_LOGGING", true }, { "TJC_OPTION_COLLECT_MAC_ADDRESS", "1" } }, TapjoyPlugin.connectFlags);
		TapjoyPlugin.connectFlags = null;
		EngineHost.platform = RuntimePlatform.WindowsPlayer;
		Ads();
		Assert.Null(TapjoyPlugin.connectFlags);
	}

	[Fact]
	public void ClosingTapjoyViewPaysEarnedPointsOnce() {
		PlayerPreferences pp = Profile(null);
		new GameObject("OnlineSettings").AddComponent<OnlineSettings>();
		AdsController ads = Ads();
		// Static counters carry over between tests, so counts are compared with the value read
		// here.
		int shown = TapjoyPlugin.offerWallsShown;
		TapjoyPlugin.tapPoints = 0;
		ads.showOfferWallTapjoy();
		Assert.Equal(shown + 1, TapjoyPlugin.offerWallsShown);
		// Closing the view with 0 points pays nothing. With 300 points the offer wall close pays
		// 300 and zeroes tapPoints, so the full-screen close that follows adds nothing.
		TapjoyPlugin.RaiseViewClosed(TapjoyViewType.OFFERWALL);
		Assert.Equal(0, pp.BucksCount);

		TapjoyPlugin.tapPoints = 300;
		TapjoyPlugin.RaiseViewClosed(TapjoyViewType.OFFERWALL);
		TapjoyPlugin.RaiseViewClosed(TapjoyViewType.FULL_SCREEN_AD);
		Assert.Equal(300, pp.BucksCount);
		Assert.Equal(0, TapjoyPlugin.tapPoints);
	}

	[Fact]
	public void InterstitialIsAskedAtTheLevelOnlyForLowSpenders() {
		AdsController ads = Ads();
		int shows = Chartboost.showRequests, caches = Chartboost.cacheRequests;
		// With interstitialsLevel 3, the first two calls send no show request and the third sends
		// one. After the display event resets the counter, the next call makes it 1.
		ads.showInterstitialChartboost();
		ads.showInterstitialChartboost();
		Assert.Equal(shows, Chartboost.showRequests);
		ads.showInterstitialChartboost();
		Assert.Equal(shows + 1, Chartboost.showRequests);
		Chartboost.RaiseDidDisplayInterstitial(CBLocation.Default);
		ads.showInterstitialChartboost();
		Assert.Equal(1, ads.interstitialsCounter);
		ads.cacheInterstitialChartboost();
		Assert.Equal(caches + 1, Chartboost.cacheRequests);

		// With usdSpent at 3 the counter still rises to 3, but no new show request is sent.
		SaveLoad.data.playerPreferences.usdSpent = 3;
		ads.showInterstitialChartboost();
		ads.showInterstitialChartboost();
		Assert.Equal(3, ads.interstitialsCounter);
		Assert.Equal(shows + 1, Chartboost.showRequests);
	}

	[Fact]
	public void RewardedVideoPaysForAWholeCoinOnly() {
		PlayerPreferences pp = Profile(null);
		AdsController ads = Ads();
		// Takes every queued base camp pop-up, so that later checks see only pop-ups raised after
		// this point.
		while (PopUpManager.Instance.TakePopUp(PopUp.Scenes.BaseCamp) != null) { }
		SponsorPay.SponsorPayPlugin sponsorPay = SponsorPayPluginMonoBehaviour.PluginInstance;
		// With no offers, a call starts nothing. Each call sends one request (two in all), and
		// only the call made with offers available starts playback.
		ads.showRewardedSponsorPay();
		Assert.Equal(0, sponsorPay.brandEngageStarts);
		sponsorPay.offersAvailable = true;
		ads.showRewardedSponsorPay();
		Assert.Equal(2, sponsorPay.brandEngageRequests);
		Assert.Equal(1, sponsorPay.brandEngageStarts);

		// A delta of 0.5 pays nothing and queues no pop-up. A delta of 1 pays 2500 bucks and
		// queues a BucksGift pop-up.
		sponsorPay.RaiseDeltaOfCoins(0.5, "t1");
		Assert.Equal(0, pp.BucksCount);
		Assert.Null(PopUpManager.Instance.TakePopUp(PopUp.Scenes.BaseCamp));
		sponsorPay.RaiseDeltaOfCoins(1, "t2");
		Assert.Equal(2500, pp.BucksCount);
		Assert.Equal(PopUp.Type.BucksGift, PopUpManager.Instance.TakePopUp(PopUp.Scenes.BaseCamp).PopUpType);
	}

	[Fact]
	public void UnpaidPurchasesStayUnboughtThroughRestoreAndRefresh() {
		PurchaseController store = Store();
		// The product is not in userPays, so neither the purchase nor the restore and refresh
		// activates the account.
		Buy(EliteAccount.PRODUCT_ID);
		Plugin.RestoreCompletedTransactions();
		store.Refresh();
		Assert.False(EliteAccount.Current.IsActive);
	}

	[Fact]
	public void PaidEliteAccountIsActiveAndRestoredAtTheNextStart() {
		Store();
		// Paying for the bucks pack leaves the elite account inactive, and only paying for the
		// elite product activates it.
		AndroidPlugin.userPays.Add("bucks_pack");
		Buy("bucks_pack");
		Assert.False(EliteAccount.Current.IsActive);
		AndroidPlugin.userPays.Add(EliteAccount.PRODUCT_ID);
		Buy(EliteAccount.PRODUCT_ID);
		Assert.True(EliteAccount.Current.IsActive);

		// Clearing the account and resetting the host, then opening a new store, still gives an
		// active account. The last ProgramStarts clears it again for later tests.
		ProgramStarts();
		EngineHost.Reset();
		Store();
		Assert.True(EliteAccount.Current.IsActive);
		ProgramStarts();
	}
}
