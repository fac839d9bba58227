/*
 * Gives this object a set of starting items, once. On start it resolves each configured item ID,
 * rolls a random quality and level for it, and equips it on this object's InvEquipment, adding one
 * if absent. It then removes itself.
 */
using UnityEngine;

/// <summary>
/// This is an example script showing how it's possible to equip items on login.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equipment = GetComponent<InvEquipment>();

			if (equipment == null)
			{
				equipment = gameObject.AddComponent<InvEquipment>();
			}

			int itemLevel = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(itemID);

				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(itemID, baseItem);
					// Integer Random.Range excludes its upper bound, so the quality index is 0 to
					// 11 before the cast.
					item.quality = (InvGameItem.Quality)Random.Range(0, itemLevel);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					equipment.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemID);
			}
		}
		// The component is destroyed even when the array is empty, so Start's work never repeats.
		Destroy(this);
	}
}
