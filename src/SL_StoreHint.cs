/*
 * Serializable save record of store-hint state. It holds screen and visit counters plus the in-app
 * IDs currently hinted and already shown, and starts at zero and empty.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SL_StoreHint{

	public int screenCountAftermatch;
	public int screenCountSlots;
	public int visitGameCount;
	public string actualInAppIdOfHint;
	public string[] inAppIdOfShowedHints;
	public string[] inAppIdOfShowedHintsWithSale;

	public SL_StoreHint()
	{
		this.screenCountAftermatch = 0;
		this.screenCountSlots = 0;
		this.visitGameCount = 0;
		this.actualInAppIdOfHint = string.Empty;
		this.inAppIdOfShowedHints = new string[]{};
		this.inAppIdOfShowedHintsWithSale = new string[]{};
	}
}
