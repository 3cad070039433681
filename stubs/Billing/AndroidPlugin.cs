// Stands in for the store billing bridge (AndroidPlugin): a store where the user pays for nothing unless a test says so.
using System.Collections.Generic;
using Brarozo.InAppPurchase;

/// <summary>
/// Records what is asked and answers through listener. A purchase is cancelled unless its product
/// is in userPays; products bought and not consumable are reported restored on load and restore.
/// </summary>
public static class AndroidPlugin {
	/// <summary>Receives the store's answers.</summary>
	public static IPurchaseListnerer listener;
	/// <summary>Test/host side: products the user pays for when asked to buy them (none by default).</summary>
	public static HashSet<string> userPays = new HashSet<string>();

	/// <summary>Product id -> consumable.</summary>
	public static Dictionary<string, bool> registeredProducts = new Dictionary<string, bool>();
	public static List<string> buyRequests = new List<string>();
	public static int loadRequests;

	/// <summary>Product id -> transaction id of the purchases the user holds.</summary>
	public static Dictionary<string, string> owned = new Dictionary<string, string>();

	public static void initRegisteredProductIdentifiers() { registeredProducts.Clear(); }

	public static void registerProductIdentifier(string identifier, bool isConsumable) {
		registeredProducts[identifier] = isConsumable;
	}

	public static void loadInAppPurchases() {
		loadRequests++;
		ReportOwned();
	}

	public static void buyProduct(string productId) {
		buyRequests.Add(productId);
		Purchase purchase = new Purchase(productId, "", "", 0f, "", false);
		if (!userPays.Contains(productId)) {
			if (listener != null) listener.PurchaseCancelled(purchase, 1, Timestamp());
			return;
		}
		string transactionID = "transaction." + (buyRequests.Count);
		bool consumable;
		if (!registeredProducts.TryGetValue(productId, out consumable) || !consumable) owned[productId] = transactionID;
		if (listener != null) listener.PurchaseBought(transactionID, purchase, 1, Timestamp());
	}

	public static void restoreCompletedTransactions() {
		ReportOwned();
	}

	static void ReportOwned() {
		if (listener == null) return;
		foreach (KeyValuePair<string, string> held in owned)
			listener.PurchaseRestored(held.Value, held.Value, new Purchase(held.Key, "", "", 0f, "", false), 1, Timestamp());
	}

	static double Timestamp() { return (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds; }
}
