/*
 * On click, picks a random item from the first item database and equips it with random quality and
 * level; nothing happens without an equipment target or when the database is empty.
 */
using UnityEngine;

/// <summary>
/// Example script showing how to equip a random item when the object gets clicked on.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		var db = InvDatabase.list[0];
		var items = db.items;
		if (items.Count == 0) return;

		int qualities = 12;
		int itemIndex = UnityEngine.Random.Range(0, items.Count);

		var baseItem = items[itemIndex];
		// The list index is what gets passed as the item's id.
		var item = new InvGameItem(itemIndex, baseItem);

		item.quality = (InvGameItem.Quality)UnityEngine.Random.Range(0, qualities);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
