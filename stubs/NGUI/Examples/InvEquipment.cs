// Stand-in for NGUI's example InvEquipment: one item per equipment slot; equipping returns what the slot held.
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems;

	/// <summary>Puts the item in its base item's slot; returns the item replaced, or the item itself when it has no base item.</summary>
	public InvGameItem Equip (InvGameItem item)
	{
		if (item == null) return null;
		InvBaseItem baseItem = item.baseItem;
		if (baseItem != null) return Replace(baseItem.slot, item);
		Debug.LogWarning("Can't resolve the item ID of " + item.baseItemID);
		return item;
	}

	/// <summary>
	/// Puts the item (or null, to empty it) in the slot and returns what the slot held; an item made for
	/// another slot, or the slot None, leaves the slot as it is and gives the item back.
	/// </summary>
	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		InvBaseItem baseItem = (item != null) ? item.baseItem : null;
		if (slot == InvBaseItem.Slot.None)
		{
			if (item != null) Debug.LogWarning("Can't equip \"" + item.name + "\" because it doesn't specify an item slot");
			return item;
		}
		if (baseItem != null && baseItem.slot != slot) return item;
		if (mItems == null) mItems = new InvGameItem[(int)InvBaseItem.Slot._LastDoNotUse - 1];
		InvGameItem prev = mItems[(int)slot - 1];
		mItems[(int)slot - 1] = item;
		return prev;
	}

	public InvGameItem GetItem (InvBaseItem.Slot slot)
	{
		int index = (int)slot - 1;
		if (mItems != null && index >= 0 && index < mItems.Length) return mItems[index];
		return null;
	}
}
