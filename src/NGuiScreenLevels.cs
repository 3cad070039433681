/*
 * Drives the levels screen. Activate switches on each level entry, looks up the loader, purchase
 * controller and weapon preferences, and starts connection checks with this screen as the
 * listener. Deactivate reverses the entries and the connection checks. When the server reports
 * coming online, purchases are refreshed.
 */
using UnityEngine;

public class NGuiScreenLevels : MonoBehaviour, InternetConnectionStatus.Listener
{
	[HideInInspector] public NGuiLoader nGuiLoader;

	public NGuiLevel[] nGuiLevels;
  
  public GameObject loadingPanel;
  public TweenAlpha loadingPanelTweenAlpha;
	
	Brarozo.InAppPurchase.PurchaseController purchaseController;

    [HideInInspector]
    public WeaponPreferences weaponPreferences;

	public void Activate()
	{
		nGuiLoader = GameObject.FindGameObjectWithTag("NGui").GetComponent<NGuiLoader>();
        
        for (int i = 0; i < nGuiLevels.Length; i++)
        {
            nGuiLevels[i].Activate();
        }

        // This is found before the listener is registered because BrarozoServerOnlineChanged calls
        // Refresh on it.
        purchaseController = GameObject.Find("BrarozoInAppPurchaseController").GetComponent<Brarozo.InAppPurchase.PurchaseController>();
		InternetConnectionStatus.RegisterListener(this);
		InternetConnectionStatus.StartCheckingConnection(3.0f);

        weaponPreferences = GameObject.FindGameObjectWithTag("GameSettings").GetComponent<WeaponPreferences>();
	}

	public void Deactivate()
	{
        for (int i = 0; i < nGuiLevels.Length; i++)
        {
            nGuiLevels[i].Deactivate();
        }

		InternetConnectionStatus.StopCheckingConnection();
		InternetConnectionStatus.UnregisterListener(this);
	}

	public void ActivateLoadingPanel()
	{
        if (loadingPanel != null)
        {
          NGUITools.SetActive(loadingPanel, true);
        }
        if (loadingPanelTweenAlpha != null)
        {
          // The tween is reset before playing, so each call restarts the fade from its first
          // frame.
          loadingPanelTweenAlpha.ResetToBeginning();
          loadingPanelTweenAlpha.PlayForward();
        }
	}

    public void DeactivateLoadingPanel()
    {
      if (loadingPanel != null)
      {
        // This only hides the panel; the alpha tween is not stopped.
        NGUITools.SetActive(loadingPanel, false);
      }
    }
	
	public void BrarozoServerOnlineChanged(bool oldBrarozoServerOnline, bool newBrarozoServerOnline)
	{
		// Only a change to online triggers a refresh; going offline is ignored.
		if(newBrarozoServerOnline)
		{
			purchaseController.Refresh();
		}
	}
	
	public void InternetConnectionChanged(bool oldInternetConnection, bool newInternetConnection)
	{
	}
	
	public void InternetReachabilityChanged(NetworkReachability oldInternetReachability, NetworkReachability newInternetReachability)
	{
	}
}
