// Stand-in for NGUI's example UIItemSlot: a slot showing an item's name; a click picks its item up or swaps it with the held one.
using UnityEngine;

public abstract class UIItemSlot : MonoBehaviour
{
	/// <summary>Shows the observed item's name, or its own first text when the slot is empty.</summary>
	public UILabel label;

	/// <summary>The item on the cursor, shared by all slots.</summary>
	static protected InvGameItem mDraggedItem;

	InvGameItem mItem;
	string mText = "";

	abstract protected InvGameItem observedItem { get; }

	/// <summary>Puts the item in the slot and returns the item that comes out.</summary>
	abstract protected InvGameItem Replace (InvGameItem item);

	void OnClick ()
	{
		if (mDraggedItem != null) mDraggedItem = Replace(mDraggedItem);
		else if (observedItem != null) mDraggedItem = Replace(null);
	}

	void Update ()
	{
		InvGameItem i = observedItem;
		if (mItem == i) return;
		mItem = i;
		if (label == null) return;
		if (string.IsNullOrEmpty(mText)) mText = label.text;
		label.text = (i != null) ? i.name : mText;
	}
}
