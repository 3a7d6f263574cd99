/*
 * Runs a grid puzzle in which chains of linked items are dragged one cell at a time until each
 * non-black item sits on a cell of its own type. UpdateCfg builds the grid and the item chains
 * from a Cfg. DragAreaC3A feeds DragBegin, DragMove and DragEnd, and each step moves the grabbed
 * end of a chain while the rest follows into the cells just vacated. CheckUnlock is called by name
 * through SendMessageUpwards from ItemC3A after a drag ends, and a replay rebuilds the chosen Cfg
 * from its start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameC3A : BaseMiniGame
{
	[Serializable]
	public class Cfg
	{
		public StateC3A.ItemType[] itemTypes;
		public ItemCfg[] items;
	}

	[Serializable]
	public class ItemCfg
	{
		public Vector2 initIndex; // 初始位置
		public StateC3A.ItemType type;
		public string name = string.Empty;
		/// <summary>
		/// Names an entry earlier in the same Cfg.items array; empty means the item has no parent.
		/// </summary>
		public string parentName = string.Empty;
	}

	public ItemListC3A itemList;
	public GameObject itemPrefab;
	public Transform itemParent;
	public Cfg[] cfgs;
	public int gameIndex;
	public DrawLine drawLine;
	public TweenRotation replayTween;

	public Vector2 fakeOffset = Vector2.zero; // 只是用来模拟手指接触的中心位置
	/// <summary>
	/// Cfg picked at random on revert; it is kept so a replay rebuilds the same layout.
	/// </summary>
	private Cfg selectCfg;
	private List<ItemC3A> currentItems;
	/// <summary>
	/// Set while the replay tween runs; every drag handler returns early during that time.
	/// </summary>
	private bool isReplaying = false;

	protected override void OnRevertCacheData ()
	{
		base.OnRevertCacheData ();
		// 随机一个Cfg
		int index = Ego.GetRandomGameIndex (0, cfgs.Length);
		// Cached progress is not read here; each revert starts from the initial layout of a
		// randomly chosen Cfg.
		selectCfg = cfgs [index];
		UpdateCfg (selectCfg);
	}

	private void UpdateCfg (Cfg cfg)
	{
		itemList.itemTypes = cfg.itemTypes;
		// Cell types are assigned before ReCreat because ItemListC3A.SetGameObject reads itemTypes
		// while each cell is built.
		itemList.ReCreat ();

		// In edit mode (the UpdateCfg context menu) items are only placed visually; in play mode
		// they are also registered in their cells.
		bool needMove = Application.isPlaying;
		List<ItemC3A> list = new List<ItemC3A> ();
		Dictionary<string, ItemC3A> namedList = new Dictionary<string, ItemC3A> ();

		// 清空实例
		EgoTool.CleanChildren (itemParent);

		for (int i = 0; i < cfg.items.Length; i++) {
			ItemCfg itemCfg = cfg.items [i];
			// 默认名称
			if (string.IsNullOrEmpty (itemCfg.name)) {
				// The default is written back into the Cfg entry, so later entries can name this
				// one by its index string, e.g. "0", as parentName.
				itemCfg.name = i.ToString ();
			}

			// 实例物体
			GameObject obj = EgoTool.Instance (itemPrefab, itemParent);
			ItemC3A item = obj.GetComponent<ItemC3A> ();

			// 设置连接关系
			string parentName = itemCfg.parentName;
			if (!string.IsNullOrEmpty (parentName)) {
				// parentName must match an entry earlier in cfg.items, because namedList holds
				// only the entries processed so far and the Dictionary indexer throws for an
				// unknown key.
				ItemC3A parent = namedList [parentName];
				parent.child = item;
				parent.UpdateIcon ();
				item.parent = parent;
			}

			item.itemType = itemCfg.type;
			item.UpdateIcon ();
			// 更新位置
			EgoPoint2 index = new EgoPoint2 (itemCfg.initIndex.x, itemCfg.initIndex.y);
			if (needMove) {
				// If two entries share a start cell, PutInto returns false and the second item is
				// left without a cell.
				PutInto (item, index, true);
			} else {
				item.transform.position = itemList.GetPosition (index);
			}

			// 检查重名
			string selfName = itemCfg.name;
			if (string.IsNullOrEmpty (selfName)) {
				Debug.LogError ("名称不能为空:" + itemCfg.initIndex.ToString ());
			} else if (namedList.ContainsKey (selfName)) {
				Debug.LogError ("重复名称:" + selfName);
			} else {
				namedList.Add (selfName, item);
			}

			list.Add (item);
		}

		currentItems = list;
		if (Application.isPlaying) {
			// Tail links are set only in play mode, after every parent and child link exists.
			UpdateTail (ref currentItems);
		}
		UpdateLine (list);
	}

	/// <summary>
	/// 更新尾部节点
	/// </summary>
	/// <param name="items">Items.</param>
	private void UpdateTail (ref List<ItemC3A> items)
	{
		int size = items.Count;
		// For each head, walks child links to the last node and links head and last node to each
		// other through tail; chain A→B→C gives A.tail = C and C.tail = A. Items that are not
		// heads are skipped.
		for (int i = 0; i < size; i++) {
			ItemC3A item = items [i];
			if (!item.IsHead) {
				continue;
			}
			ItemC3A current = item.child;
			if (current != null) {
				while (current != null) {
					ItemC3A next = current.child;
					if (next == null) {
						break;
					}
					current = next;
				}
			}
			if (current != null) {
				item.tail = current;
				current.tail = item;
			}
		}
	}

	private void UpdateLine ()
	{
		UpdateLine (currentItems);
	}

	private void UpdateLine (List<ItemC3A> items)
	{
		if (items == null) {
			return;
		}
		// Clears earlier lines and draws one white line from each item's anchor to its parent's
		// anchor, so a chain of n items gets n-1 lines.
		drawLine.Clean ();
		List<DrawLineVO> list = new List<DrawLineVO> ();
		for (int i = 0; i < items.Count; i++) {
			ItemC3A item = items [i];
			if (item.parent != null) {
				DrawLineVO vo = new DrawLineVO ();
				vo.from = item.anchor.position;
				vo.to = item.parent.anchor.position;
				vo.color = Color.white;
				list.Add (vo);
			}
		}
		drawLine.DrawByPoints (list);
	}

	[ContextMenu ("UpdateCfg")]
	public void UpdateCfg ()
	{
		// Context menu entry that previews cfgs[gameIndex]; outside play mode the items are
		// positioned but not put into cells.
		Cfg cfg = cfgs [gameIndex];
		UpdateCfg (cfg);
	}

	public void DragBegin (Vector3 pos)
	{
		// Touches are ignored during a replay, outside the grid, on empty or disabled cells, and
		// on items that are not a chain end or have control disabled.
		if (isReplaying) {
			return;
		}
		EgoPoint2 index = itemList.GetIndexByPosition (pos, false);
		if (itemList.CheckOutSide (index)) {
			return;
		}

		StateC3A state = itemList.GetSelctItem (index);
		if (state == null) {
			return;
		}

		ItemC3A item = state.inItem;
		if (item == null) {
			return;
		}

		// 不可用格子上的物品不可拖动
		StateC3A.ItemType stateType = state.itemType;
		if (stateType == StateC3A.ItemType.disable) {
			return;
		}
		if (!item.AllowDrag) {
			return;
		}
		// Kept until DragEnd; DragMove only acts while it is set.
		dragItem = item;
	}

	private ItemC3A dragItem;

	public void DragMove (Vector3 pos)
	{
		if (isReplaying) {
			return;
		}
		if (dragItem == null) {
			return;
		}
		if (currentItems == null) {
			return;
		}
		// 当前格子坐标
		EgoPoint2 currentIndex = dragItem.CurrentIndex;
		// 手指位置对应的格子坐标
		EgoPoint2 dragIndex = itemList.GetIndexByPosition (pos, true);

		// Compares the cell under the finger with the item's cell. The same cell makes the item
		// follow the finger, more than one cell away on either axis is ignored, and a diagonal
		// step becomes a horizontal or vertical one.
		int disX = dragIndex.IntX - currentIndex.IntX;
		int disY = dragIndex.IntY - currentIndex.IntY;
		if (disX == 0 && disY == 0) {
			dragItem.transform.position = pos + (Vector3)fakeOffset;
			UpdateLine ();
			return;
		}

		int absX = Mathf.Abs (disX);
		int absY = Mathf.Abs (disY);
		if (absX > 1 || absY > 1) {
			return;
		}

		// Diagonal example: from (2,3) to (3,4) the right neighbour (3,3) is tried first, then the
		// neighbour from GetDown; the move is dropped if neither is free and enabled.
		if (absX == 1 && absY == 1) {
			if (!FixToIndexX (disX, currentIndex, ref dragIndex)) {
				if (!FixToIndexY (disY, currentIndex, ref dragIndex)) {
					return;
				}
			}
		}

		StateC3A state = itemList.GetSelctItem (dragIndex);
		if (state.itemType == StateC3A.ItemType.disable) {
			return;
		}

		// 如果拖动的是末尾点需要特殊处理
		if (state != null && state.inItem != null && state.inItem.tail == dragItem) {
			state.Clean ();
		} else {
			// 检查是否可以移动，有物体阻挡的区域是不可以移动的
			if (!CanMove (dragIndex)) {
				return;
			}
		}

		// From here the move is accepted. The sprite is placed under the finger, and because
		// MoveItemTo passes refreshPos false for the dragged item, only DragEnd snaps it onto its
		// cell.
		AudioSystem.PlayAudioWith (AudioId.C3AItemDrag);

		// 固定坐标
		dragItem.transform.position = pos + (Vector3)fakeOffset;

		// 移动dragItem
		MoveItemTo (dragItem, dragIndex);
		UpdateLine ();
	}

	/// <summary>
	/// 修正到最靠近的格子坐标
	/// </summary>
	/// <returns><c>true</c>, if inde was fixed, <c>false</c> otherwise.</returns>
	/// <param name="distanceX">Distance x.</param>
	/// <param name="curIndex">Current index.</param>
	private bool FixToIndexX (int distanceX, EgoPoint2 curIndex, ref EgoPoint2 toIndex)
	{
		if (distanceX < 0) {
			EgoPoint2 index = itemList.GetLeft (curIndex);
			if (CanMove (index)) {
				toIndex = index;
				return true;
			}
			return false;
		} else if (distanceX > 0) {
			EgoPoint2 index = itemList.GetRight (curIndex);
			if (CanMove (index)) {
				toIndex = index;
				return true;
			}
			return false;
		}

		return false;
	}

	private bool FixToIndexY (int distanceY, EgoPoint2 curIndex, ref EgoPoint2 toIndex)
	{
		if (distanceY > 0) {
			EgoPoint2 index = itemList.GetDown (curIndex);
			if (CanMove (index)) {
				toIndex = index;
				return true;
			}
			return false;
		} else if (distanceY < 0) {
			EgoPoint2 index = itemList.GetUp (curIndex);
			if (CanMove (index)) {
				toIndex = index;
				return true;
			}
			return false;
		}

		return false;
	}

	private bool CanMove (EgoPoint2 index)
	{
		StateC3A state = itemList.GetSelctItem (index);
		if(state == null){
			return false;
		}
		if (!state.IsEmpty) {
			return false;
		}
		if (state.itemType == StateC3A.ItemType.disable) {
			return false;
		}
		return true;
	}

	private void MoveItemTo (ItemC3A item, EgoPoint2 index)
	{
		// 记录当前索引
		EgoPoint2 lastIndex = item.CurrentIndex;

		// The old cell is saved first because the next chain member moves into it.
		PutInto (item, index, false);

		// A head drags its children along and a tail drags its parents, each follower taking the
		// cell its predecessor just left. For a chain at (0,0),(1,0),(2,0) with the head dragged
		// to (0,1), the head goes to (0,1), its child to (0,0) and the last node to (1,0).
		if (item.child != null) {
			MoveChilds (item.child, lastIndex);
		} else if (item.parent != null) {
			MoveParents (item.parent, lastIndex);
		}
	}

	/// <summary>
	/// 移动所有子节点
	/// </summary>
	/// <param name="item">Item.</param>
	/// <param name="index">Index.</param>
	private void MoveChilds (ItemC3A item, EgoPoint2 index)
	{
		EgoPoint2 lastIndex = item.CurrentIndex;

		// Followers use refreshPos true so they jump onto their new cells at once, unlike the
		// dragged item.
		PutInto (item, index, true);
		if (item.child != null) {
			MoveChilds (item.child, lastIndex);
		}
	}

	/// <summary>
	/// 移动所有非head节点
	/// </summary>
	/// <param name="item">Item.</param>
	/// <param name="index">Index.</param>
	private void MoveParents (ItemC3A item, EgoPoint2 index)
	{
		EgoPoint2 lastIndex = item.CurrentIndex;

		PutInto (item, index, true);
		if (item.parent != null) {
			MoveParents (item.parent, lastIndex);
		}
	}

	public void DragEnd (Vector3 pos)
	{
		if (dragItem != null) {
			AudioSystem.PlayAudioWith (AudioId.C3AItemDrag);
			// ItemC3A.DragEnd snaps the item onto its cell and sends CheckUnlock.
			dragItem.DragEnd ();
			UpdateLine ();
			dragItem = null;
		}
	}

	public void ClickReplay ()
	{
		if (isReplaying) {
			return;
		}
		isReplaying = true;
		// The tween is reset to a full -360 degree turn on z before replaying. ReplayTweenFinish
		// then ends the replay and rebuilds selectCfg, which discards current progress.
		replayTween.enabled = false;
		replayTween.from = Vector3.zero;
		replayTween.to = new Vector3 (0, 0, -360);
		EgoTool.ReplayUITweener (replayTween, true);
		AudioSystem.PlayAudioWith (AudioId.C3AReplay);
	}

	public void ReplayTweenFinish ()
	{
		isReplaying = false;
		UpdateCfg (selectCfg);
	}

	private void CheckUnlock ()
	{
		// 所有格子里面的物品类型都和格子里唯一匹配的时候闯关完成
		foreach (ItemC3A item in currentItems) {
			// Black items are skipped; every other item must sit on a cell whose type equals its
			// own, and one mismatch stops the check.
			if (item.itemType == StateC3A.ItemType.black) {
				continue;
			}
			if (!item.IsRight) {
				return;
			}
		}

		// 通关
		UnLock ();
	}

	protected override void BeUnlock ()
	{
		base.BeUnlock ();
		// After the base schedules the return, dragging is disabled on every item so the solved
		// layout stays fixed.
		SetControlEnable (currentItems.ToArray (), false);
	}

	private void PutInto (ItemC3A item, EgoPoint2 index, bool refreshPos)
	{
		itemList.PutInto (item, index, refreshPos);
	}
}
