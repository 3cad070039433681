/*
 * Serializable product entry that pairs a store identifier with its consumable flag.
 */
using UnityEngine;

namespace Brarozo.InAppPurchase
{
	[System.Serializable]
	public class InAppInfo
	{
		public string identifier;
		public bool isConsumable;
	}
}
