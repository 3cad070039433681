/*
 * A static wrapper that forwards in-app purchase calls to AndroidPlugin. It registers product
 * identifiers with their consumable flags, loads products, buys a product by id and restores
 * completed transactions.
 */
using UnityEngine;

namespace Brarozo.InAppPurchase
{
	public class Plugin
	{
		public Plugin ()
		{
		}
		
		public static void Init(bool sandbox)
		{

		}
		
		public static void RegisterIdentifiers(InAppInfo[] inAppPurchases)
		{
			// Runs once before the loop, so every identifier is registered after it, in array
			// order.
			AndroidPlugin.initRegisteredProductIdentifiers();

			foreach(InAppInfo info in inAppPurchases)
			{
				AndroidPlugin.registerProductIdentifier(info.identifier, info.isConsumable);
			}
		}
		
		public static void LoadPurchases()
		{
			AndroidPlugin.loadInAppPurchases();
		}
		
		public static void InitTransactionObserver()
		{

		}
		
		public static void BuyPurchase(Purchase purchase)
		{
			AndroidPlugin.buyProduct(purchase.id);
		}
		
		public static void RestoreCompletedTransactions()
		{
			AndroidPlugin.restoreCompletedTransactions();
		}
	}
}
