// Stands in for NGUI's example inventory system (InvBaseItem, InvDatabase, InvGameItem, InvEquipment) used by EquipItems.
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class InvBaseItem {
	public enum Slot {
		None,
		Weapon,
		Shield,
		Body,
		Shoulders,
		Bracers,
		Boots,
		Trinket,
		_LastDoNotUse
	}

	/// <summary>Item ID within its database.</summary>
	public int id16;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

/// <summary>
/// A database of base items. Item IDs across databases are (databaseID &lt;&lt; 16) | id16.
/// </summary>
public class InvDatabase : MonoBehaviour {
	static List<InvDatabase> mList = new List<InvDatabase>();

	public int databaseID = 0;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable() { mList.Add(this); }

	void OnDisable() { mList.Remove(this); }

	public static InvBaseItem FindByID(int id32) {
		int dbID = id32 >> 16;
		int itemID = id32 & 0xFFFF;
		foreach (InvDatabase db in mList) {
			if (db.databaseID != dbID) continue;
			foreach (InvBaseItem item in db.items)
				if (item.id16 == itemID) return item;
		}
		return null;
	}
}

[System.Serializable]
public class InvGameItem {
	public enum Quality {
		Broken,
		Cursed,
		Damaged,
		Worn,
		Sturdy,
		Polished,
		Improved,
		Crafted,
		Superior,
		Enchanted,
		Epic,
		Legendary,
		_LastDoNotUse
	}

	InvBaseItem mBaseItem;

	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem bi) {
		mBaseItem = bi;
	}

	public InvBaseItem baseItem { get { return mBaseItem; } }
}

/// <summary>
/// What a character wears: one item per slot.
/// </summary>
public class InvEquipment : MonoBehaviour {
	InvGameItem[] mItems = new InvGameItem[(int)InvBaseItem.Slot._LastDoNotUse - 1];

	/// <summary>
	/// Puts the item in the slot of its base item and returns the item it replaces; an item without
	/// a slot is returned as it is.
	/// </summary>
	public InvGameItem Equip(InvGameItem item) {
		if (item == null || item.baseItem == null || item.baseItem.slot == InvBaseItem.Slot.None) return item;
		int index = (int)item.baseItem.slot - 1;
		InvGameItem prev = mItems[index];
		mItems[index] = item;
		return prev;
	}
}
