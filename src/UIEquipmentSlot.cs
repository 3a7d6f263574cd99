/*
 * Binds an item slot to one equipment slot: it shows what that slot holds and swaps items through
 * InvEquipment.Replace, which returns the displaced item.
 */
using UnityEngine;

/// <summary>
/// This example script demonstrates how to override the UIItemSlot's logic for handling inventory.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	protected override InvGameItem observedItem { get { return equipment != null ? equipment.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without equipment the given item is handed back unchanged.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
