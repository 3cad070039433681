using UnityEngine;

namespace Brarozo.InAppPurchase
{
	/// <summary>
	/// Registers the store products and loads the purchases (on the object NGuiScreenLevels finds).
	/// </summary>
	public class PurchaseController : MonoBehaviour
	{
		public InAppInfo[] inAppPurchases = new InAppInfo[0];

		void Start()
		{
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
