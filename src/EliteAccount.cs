using Brarozo.InAppPurchase;

/// <summary>
/// The elite account, a store purchase that raises the XP the player earns; active only once the
/// store reports it bought or restored.
/// </summary>
public class EliteAccount : IPurchaseListnerer {

	public const string PRODUCT_ID = "elite_account";
	const float XP_MULTIPLIER = 2f;

	static EliteAccount current;

	public static EliteAccount Current {
		get {
			if (current == null) {
				current = new EliteAccount();
			}
			return current;
		}
	}

	public bool IsActive { get; private set; }

	public int GetAdjustedValue(int value) {
		return IsActive ? (int)(value * XP_MULTIPLIER) : value;
	}

	public void PurchaseBought(string transactionID, Purchase purchase, int productQuantity, double timestamp) {
		if (purchase.id == PRODUCT_ID) IsActive = true;
	}

	public void PurchaseRestored(string transactionID, string originalTransactionID, Purchase purchase, int productQuantity, double timestamp) {
		if (purchase.id == PRODUCT_ID) IsActive = true;
	}

	// A purchase that did not go through leaves the account as it was.
	public void PurchaseCancelled(Purchase purchase, int productQuantity, double timestamp) { }
	public void PurchaseFailed(int errorCode, string errorDescription, Purchase purchase, int productQuantity, double timestamp) { }
	public void PurchaseNotVerified(Purchase purchase, int productQuantity, double timestamp) { }
}
