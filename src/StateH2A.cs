/*
 * A slot in the H2A puzzle that holds at most one item. Clicking a filled slot moves its item to
 * the first empty slot in bindStates order and frees this slot. If no bound slot is empty, a
 * can't-move sound plays.
 */
using UnityEngine;

public class StateH2A : BaseLevelItem {
	public enum ItemType
	{
		none,
		type1,
		type2,
		type3,
		type4,
		type5,
		type6
	}
	public ItemType currentType = ItemType.none;
	public StateH2A[] bindStates;
	public ItemH2A inItem = null;

	public void OnClick()
	{
		if (!ControlEnable)
			return;
		if (IsEmpty)
			return;
		bool hasChecked = false;
		foreach (var bindState in this.bindStates) {
			if (bindState.IsEmpty) {
				hasChecked = true;
				bindState.MoveIn (this.inItem, true);
				MoveOut ();
				break;
			}
		}
		if (!hasChecked) {
			AudioSystem.PlayAudioWith (AudioId.H2ACanNotMove);
		}
	}

	public void MoveIn(ItemH2A item, bool useTween)
	{
		this.inItem = item;
		item.MoveIn (this, useTween);
	}

	public void MoveOut()
	{
		this.inItem = null;
	}

	public bool IsEmpty {
		get {
			return this.inItem==null;
		}
	}
}
