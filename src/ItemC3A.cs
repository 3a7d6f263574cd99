/*
 * A draggable grid item that records which StateC3A cell holds it and is linked into chains
 * through parent, child and tail. Moving into a cell releases the old one. Its icon switches
 * between light and dark sprites according to whether its type matches the cell, and ending a drag
 * snaps it onto the cell and sends CheckUnlock up the hierarchy.
 */
using UnityEngine;

public class ItemC3A : BaseLevelItem
{
	public Transform anchor;
	public SpriteRenderer icon;
	public Sprite[] lightIcons;
	public Sprite[] darkIcons;
	public Sprite tailIcon;
	public StateC3A.ItemType itemType = StateC3A.ItemType.red;

	public ItemC3A child;
	public ItemC3A parent;
	/// <summary>
	/// Set by GameC3A.UpdateTail: a head points to its last node and that last node points back to
	/// the head.
	/// </summary>
	public ItemC3A tail;
	private StateC3A curState;
	private EgoPoint2 curIndex;

	public void MoveIn (StateC3A state, EgoPoint2 index, bool refreshPos)
	{
		if (curState != null) {
			// Frees the previous cell so the chain member behind can move into it.
			curState.MoveOut ();
		}

		curIndex = index;
		curState = state;
		if (refreshPos) {
			transform.position = state.transform.position;
		}
		UpdateState ();
	}

	public void DragEnd ()
	{
		if (curState != null) {
			transform.position = curState.transform.position;
		}
		CheckState ();
	}

	private void CheckState ()
	{
		UpdateState ();
		SendMessageUpwards ("CheckUnlock", SendMessageOptions.DontRequireReceiver);
	}

	[ContextMenu ("UpdateIcon")]
	public void UpdateIcon ()
	{
		icon.sprite = darkIcons [(int)itemType];
	}

	private void UpdateState ()
	{
		// Shows the light sprite when the cell's type matches and the dark one otherwise. Sprite
		// arrays are indexed by the ItemType value, e.g. red (2) uses element 2. A black item with
		// no child always shows tailIcon instead.
		Sprite sp = IsRight ? lightIcon : darkIcon;

		// 黑色物体不亮
		if (itemType == StateC3A.ItemType.black && child == null) {
			sp = tailIcon;
		}

		icon.sprite = sp;
	}

	public bool IsRight {
		get {
			if (curState == null) {
				return false;
			}
			return itemType == curState.itemType;
		}
	}

	public Sprite lightIcon {
		get {
			return lightIcons [(int)itemType];
		}
	}

	public Sprite darkIcon {
		get {
			return darkIcons [(int)itemType];
		}
	}

	public EgoPoint2 CurrentIndex {
		get {
			return curIndex;
		}
	}

	/// <summary>
	/// 是否能被拖动
	/// </summary>
	public bool IsTailOrHead {
		get {
			// True for items lacking a parent or a child, so unlinked single items count as ends
			// too.
			if (child != null && parent != null) {
				return false;
			}
			return true;
		}
	}

	public bool IsHead {
		get {
			if (child != null && parent == null) {
				return true;
			}
			return false;
		}
	}

	public bool AllowDrag {
		get {
			// 只有头尾才能拖动
			if (!IsTailOrHead) {
				return false;
			}
			return ControlEnable;
		}
    }

    public void CleanState()
    {
        if (curState != null)
        {
            curState = null;
        }
    }

    public void Replay ()
	{
		if (curState != null) {
			curState.MoveOut ();
			curState = null;
		}
	}
}
