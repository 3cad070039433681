using UnityEngine;

namespace Brarozo.InAppPurchase
{
	/// <summary>
	/// Registers the store products and loads the purchases (on the object NGuiScreenLevels finds).
	/// The store's answers go to the elite account, the one purchase the game knows.
	/// </summary>
	public class PurchaseController : MonoBehaviour
	{
		public InAppInfo[] inAppPurchases = new InAppInfo[0];

		void Start()
		{
			AndroidPlugin.listener = EliteAccount.Current;
			Plugin.RegisterIdentifiers(inAppPurchases);
			Plugin.LoadPurchases();
		}

		/// <summary>
		/// Loads the purchases again, e.g. when the server is back online.
		/// </summary>
		public void Refresh()
		{
			Plugin.LoadPurchases();
		}
	}
}
