/*
 * Holds one store product's id, title, description, numeric and formatted price, and downloadable
 * flag. Buy hands the object to Plugin.BuyPurchase, which forwards only the id to AndroidPlugin.
 * ToString lists every field on one line.
 */
using UnityEngine;

namespace Brarozo.InAppPurchase
{
	public class Purchase
	{
		public string id;
		public string title;
		public string description;
		
		public float price;
		public string formattedPrice;
		public bool downloadable;
		
		public Purchase(string id, string title, string description, float price, string formattedPrice, bool downloadable)
		{
			this.id = id;
			this.title = title;
			this.description = description;
			this.price = price;
			this.formattedPrice = formattedPrice;
			this.downloadable = downloadable;
		}
		
		public void Buy()
		{
			Plugin.BuyPurchase(this);
		}
		
		public override string ToString ()
		{
			return string.Format("Brarozo.InAppPurchase.Purchase - id: {0}, title: {1}, description: {2}, price: {3}, formattedPrice: {4}, downloadable: {5}",
				id, title, description, price, formattedPrice, downloadable);
		}
	}
}
