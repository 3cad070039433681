using UnityEngine;

/// <summary>
/// Gives the parent game object the specified items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;
    
    void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// Ensure that we have an Equipment component available
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// Random quality
			int qMax = (int)InvGameItem.Quality._LastDoNotUse;

			// Equip random items
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(id);

				// Unknown IDs are skipped.
				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(id, baseItem);
					// The int overload of Random.Range excludes the maximum, so quality falls in 0
					// to 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, qMax);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					eq.Equip(item);
				}
			}
		}
        // The component removes itself after one run, even when there were no items.
        Destroy(this);
	}
}
