/*
 * Connects three ad services at Start and routes their callbacks. Tapjoy shows an offer wall, and
 * closing its view asks OnlineSettings to check for a reward. Chartboost interstitials are
 * throttled by a counter. SponsorPay rewarded video is requested, started only when offers exist,
 * and a coin delta of at least one grants 2500 bucks with a gift popup. Chartboost and Tapjoy view
 * handlers are attached in OnEnable and removed in OnDisable, while SponsorPay handlers are
 * attached once in initSponsorPay.
 */
using UnityEngine;
using System.Collections.Generic;
using ChartboostSDK;

public class AdsController : MonoBehaviour {

	#region Public Variables
	#endregion
	
	#region Private Variables
	private const string 				TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";
	private const string 				TAPJOY_SECRET_KEY = "YOUR_TAPJOY_SECRET_KEY";
	private SponsorPay.SponsorPayPlugin sponsorPayPlugin;
	#endregion
	
	#region Custom Variables
	/// <summary>
	/// Counts interstitial requests since the last displayed interstitial;
	/// showInterstitialChartboost raises it and didDisplayInterstitial resets it to zero.
	/// </summary>
	public int interstitialsCounter;
	/// <summary>
	/// Requests needed before an interstitial may show; with 3 and a counter at zero, the first two
	/// calls show nothing and the third can show.
	/// </summary>
	public int interstitialsLevel;
	public float interstitialsSpent = 3;
	#endregion
	
	#region Tapjoy Stuff
	private static string ENABLE_LOGGING_IOS = "TJC_OPTION_ENABLE_LOGGING";
	private static string ENABLE_LOGGING_ANDROID = "enable_logging";
	#endregion

	void Start()
	{
		initTapjoy();
		initSponsorPay();
	}
	
	void OnGUI() {

	}
	
	void OnEnable() {
		// These handlers are attached in OnEnable, so they are in place before Start connects the
		// services and again after OnDisable removed them.
		TapjoyPlugin.viewOpened += HandleViewOpened;
		TapjoyPlugin.viewClosed += HandleViewClosed;
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
	}
	
	void OnDisable() {
		TapjoyPlugin.viewOpened -= HandleViewOpened;
		TapjoyPlugin.viewClosed -= HandleViewClosed;
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial -= didDismissInterstitial;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
	}
	
	#region Custom Methods
	
	/// <summary>
	/// Only Android and iPhone players send a connect request; on any other platform, such as the
	/// editor, nothing is sent.
	/// </summary>
	public void initTapjoy() {
		Dictionary <string, object> connectFlags = new Dictionary<string, object>();
		if (Application.platform == RuntimePlatform.Android) {
			connectFlags.Add(ENABLE_LOGGING_ANDROID, true);
			TapjoyPlugin.RequestTapjoyConnect(TAPJOY_APP_ID, TAPJOY_SECRET_KEY, connectFlags);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			connectFlags.Add(ENABLE_LOGGING_IOS, true);
			connectFlags.Add("TJC_OPTION_COLLECT_MAC_ADDRESS", "1");
			TapjoyPlugin.RequestTapjoyConnect(TAPJOY_APP_ID, TAPJOY_SECRET_KEY, connectFlags);
		}
	}
	
	public void initSponsorPay(){
		string appId      = "YOUR_SPONSORPAY_APP_ID";
		string userId     = "1";  // Your UserID in your system
		string securityToken = "YOUR_SPONSORPAY_SECURITY_TOKEN";
		sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;
		sponsorPayPlugin.Start(appId, userId, securityToken);
		// These subscriptions are never removed, so calling initSponsorPay a second time would
		// attach each handler again and run it twice per event.
		sponsorPayPlugin.OnOfferWallResultReceived += OnOFWResultReceived;
		sponsorPayPlugin.OnBrandEngageRequestResponseReceived += OnSPBrandEngageResponseReceived;
		sponsorPayPlugin.OnBrandEngageRequestErrorReceived += OnSPBrandEngageErrorReceived;
		sponsorPayPlugin.OnBrandEngageResultReceived += OnMBEResultReceived;
		sponsorPayPlugin.OnDeltaOfCoinsReceived += OnSPDeltaOfCoinsReceived;
		sponsorPayPlugin.OnDeltaOfCoinsRequestFailed += OnSPDeltaOfCoinsRequestFailed;
	}
	
	public void showOfferWallTapjoy() {
		TapjoyPlugin.ShowOffers();
	}
	
	public void showInterstitialChartboost() {
		// The counter grows on every call, even when the spend check blocks the ad.
		interstitialsCounter++;
		// Players whose recorded spend exceeds 2.99 never see interstitials; otherwise, once the
		// counter reaches interstitialsLevel, every later call tries to show until a display
		// resets the counter.
		if (SaveLoad.data.playerPreferences.usdSpent <= 2.99 && interstitialsCounter >= interstitialsLevel) {
			Chartboost.showInterstitial(CBLocation.Default);
		}
	}
	
	public void cacheInterstitialChartboost() {
		Chartboost.cacheInterstitial(CBLocation.Default);
	}
	
	public void showRewardedSponsorPay() {
		sponsorPayPlugin.RequestBrandEngageOffers("Coins", true);
	}
	
	public void OnOFWResultReceived(string message)
	{
	}

	public void OnSPBrandEngageResponseReceived(bool offersAvailable)
	{
		// This is the second step of the rewarded flow started by showRewardedSponsorPay; without
		// available offers nothing is shown.
		if (offersAvailable == true)
			{ sponsorPayPlugin.StartBrandEngage();    }
		else {  }
	}

	public void OnSPBrandEngageErrorReceived(string message)
	{
	}

	public void OnMBEResultReceived(string message)
	{
	}

	public void OnSPDeltaOfCoinsReceived(double deltaOfCoins, string lastTransactionId)
	{
		// The grant is a fixed 2500 bucks regardless of the delta size: a delta of 5 also gives
		// 2500, while 0.5 gives nothing.
		if(deltaOfCoins >= 1) {
			GameObject.FindWithTag("GameSettings").GetComponent<PlayerPreferences>().AddBucks(2500, false);
			PopUpManager.Instance.AddGiftPopUp(Currency.bucks, 2500);
		}
	}

	public void OnSPDeltaOfCoinsRequestFailed(SponsorPay.RequestError error)
	{
	}
	#endregion
	#region Tapjoy Delegate Methods
	public void HandleViewOpened (TapjoyViewType viewType)
	{
	}
	public void HandleViewClosed (TapjoyViewType viewType)
	{
		// Any closed Tapjoy view, whatever its type, triggers this reward check.
		GameObject.Find ("OnlineSettings").GetComponent<OnlineSettings> ().CheckTapjoyReward ();
	}
	#endregion

	#region TJCEventDelegate implementation
	public void SendEventSucceeded (TapjoyEvent tapjoyEvent, bool contentIsAvailable)
	{
		// An event reporting available content is shown at once; otherwise nothing happens.
		if (contentIsAvailable) {
			tapjoyEvent.Show ();
		}
		
	}
	public void SendEventFailed (TapjoyEvent tapjoyEvent, string error)
	{
	}
	public void ContentDidAppear(TapjoyEvent tapjoyEvent)
	{
	}
	public void ContentDidDisappear(TapjoyEvent tapjoyEvent)
	{
	}
	public void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest request)
	{
		// Every action request is marked completed right away without acting on it.
		request.EventRequestCompleted ();
	}
	#endregion
	#region Chartboost Delegate
	private void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) {}
	private void didDismissInterstitial(CBLocation location) {}
	private void didCloseInterstitial(CBLocation location) {}
	private void didClickInterstitial(CBLocation location) {}
	
	private void didCacheInterstitial(CBLocation location) {}
	
	private void didDisplayInterstitial(CBLocation location) {
		// Only an actual display resets the count, so failed loads or blocked requests leave it
		// raised and the next request can try again immediately.
		interstitialsCounter = 0;
	}
	#endregion
}
