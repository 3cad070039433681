/*
 * Callback contract for purchase outcomes: each call passes the Purchase, the quantity and a
 * timestamp, with transaction IDs on a buy or restore and an error code and description on
 * failure.
 */
namespace Brarozo.InAppPurchase
{
	public interface IPurchaseListnerer
	{
		void PurchaseBought(string transactionID, Purchase purchase, int productQuantity, double timestamp);
		void PurchaseRestored(string transactionID, string originalTransactionID, Purchase purchase, int productQuantity, double timestamp);
		void PurchaseCancelled(Purchase purchase, int productQuantity, double timestamp);
		void PurchaseFailed(int errorCode, string errorDescription, Purchase purchase, int productQuantity, double timestamp);
		void PurchaseNotVerified(Purchase purchase, int productQuantity, double timestamp);
	}
}
