using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This is an example script showing how it's possible to equip an item at random.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		// Items are picked only from the first database.
		List<InvBaseItem> items = InvDatabase.list[0].items;
		// An empty list means nothing gets equipped.
		if (items.Count == 0) return;

		int itemLevel = 12;
		int itemIndex = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[itemIndex];

		// The list index is used as the item ID.
		InvGameItem item = new InvGameItem(itemIndex, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, itemLevel);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
