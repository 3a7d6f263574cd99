/*
 * Runs a sliding-tile light puzzle on a grid held by itemList. The board is built from one Cfg.
 * Pointer drags then slide a run of items along a row or column with wrap-around, and after each
 * drop the light paths are recomputed and the unlock condition is checked. DragBegin decides
 * whether a drag may start. DragMove locks a direction on the first large enough move, collects
 * the run into dragProperty and moves it on every call through DragByH or DragByV. DragEnd snaps
 * the items into cells. The calls must come in the order DragBegin, DragMove, DragEnd, because
 * allowDrag, dragDir, dragProperty and the shared spare item extraItem carry state between them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 光柱
/// </summary>
public class GameB5A : BaseMiniGame
{
    public ItemListB5A itemList;
    public GameObject itemPrefab;
    public Transform itemParent;

    /// <summary>
    /// Board layouts. One is picked at random when cache data is reverted; gameIndex picks one only
    /// for the editor context-menu rebuild.
    /// </summary>
    public Cfg[] cfgs;
    public int gameIndex = 0;

    /// <summary>
    /// Spun once by ClickReplay, after which ReplayTweenFinish rebuilds the board from selectCfg.
    /// </summary>
    public TweenRotation replayTween;
    /// <summary>
    /// Layout currently in play, reused by the replay reset.
    /// </summary>
    private Cfg selectCfg;
    private bool isReplaying = false;
    /// <summary>
    /// Spare item appended past the far end of a dragged run to show the wrap-around copy. DragEnd
    /// reassigns it to whichever item ends up outside the run, so it is not always the object
    /// created in UpdateCfg.
    /// </summary>
    private ItemB5A extraItem;

    /// <summary>
    /// Locked on the first move of a drag that passes the threshold, and reset to none only by
    /// DragEnd.
    /// </summary>
    private EgoDirection dragDir = EgoDirection.none;
    private bool allowDrag = false;
    private Vector3 dragStartPos;
    /// <summary>
    /// Scale from raw pointer delta to world distance; dragPercentMobie replaces it on mobile
    /// platforms.
    /// </summary>
    public float dragPercent = 0.1f;
    public float dragPercentMobie = 0.1f;
    /// <summary>
    /// Per-axis cap on the scaled movement of one DragMove call; a zero component lets no movement
    /// through on that axis.
    /// </summary>
    public Vector2 maxDelta = Vector2.zero;

    /// <summary>
    /// Bounds and ordered items of the run being dragged. One instance is reused, and DragEnd
    /// clears its list.
    /// </summary>
    private DragProperty dragProperty = new DragProperty();

    /// <summary>
    /// Order in which the light search tries neighbours and in which rays of light sources are
    /// recorded.
    /// </summary>
    EgoDirection[] lightDirs = new EgoDirection[] { EgoDirection.left, EgoDirection.right, EgoDirection.up, EgoDirection.down };

    /// <summary>
    /// Cleared once the puzzle unlocks, after which DragBegin refuses every drag.
    /// </summary>
    private bool controlEnable = true;

    /// <summary>
    /// Picks a random layout through Ego.GetRandomGameIndex and rebuilds the board from it; the
    /// choice stays in selectCfg for the replay.
    /// </summary>
    protected override void OnRevertCacheData()
    {
        base.OnRevertCacheData();
        int index = Ego.GetRandomGameIndex(0, cfgs.Length);
        selectCfg = cfgs[index];
        UpdateCfg(selectCfg);
    }

    /// <summary>
    /// Rebuilds the board. The cell states come from cfg.states and the children of itemParent are
    /// cleared. One item is then spawned per cfg.itemTypes entry, at the cell of the state with the
    /// same index. In play mode the items go into cells through PutInto; in the editor they are
    /// only moved to the cell position. Lights are recomputed at the end, so a new layout can start
    /// with lit paths.
    /// </summary>
    void UpdateCfg(Cfg cfg)
    {
        itemList.itemTypes = cfg.states;
        itemList.ReCreat();

        bool playing = Application.isPlaying;

        EgoTool.CleanChildren(itemParent);

        if (Application.isPlaying)
        {
            // The spare is created first and hidden, named extra, while layout items are named by
            // their index.
            GameObject go = EgoTool.Instance(itemPrefab, itemParent);
            extraItem = go.GetComponent<ItemB5A>();
            extraItem.name = "extra";
            extraItem.gameObject.SetActive(false);
        }

        for (int i = 0; i < cfg.itemTypes.Length; i++)
        {
            StateB5A.ItemType type = cfg.itemTypes[i];

            GameObject item = EgoTool.Instance(itemPrefab, itemParent);
            item.name = i.ToString();
            ItemB5A b5AItem = item.GetComponent<ItemB5A>();
            b5AItem.ChangeType(type);

            // Item i goes to the cell of state i, so cfg.itemTypes must follow the order of the
            // states the list creates.
            StateB5A stateB5A = itemList.GetItem(i);
            EgoPoint2 index = stateB5A.currentIndex;
            if (playing)
            {
                PutInto(b5AItem, index, false);
            }
            else
            {
                b5AItem.transform.position = itemList.GetPosition(index);
            }
        }
        UpdateLights();
    }

    /// <summary>
    /// Editor entry point that rebuilds from cfgs[gameIndex] to preview a layout.
    /// </summary>
    [ContextMenu("UpdateCfg")]
    public void UpdateCfg()
    {
        Cfg cfg = cfgs[gameIndex];
        UpdateCfg(cfg);
    }

    #region 拖拽事件

    #region 开始

    /// <summary>
    /// Allows a drag only when the pressed cell holds a non-empty item and the whole board is
    /// settled: every cell needs a state and an item, and no item may still be tweening. The start
    /// position is stored even when the drag is refused, and DragMove measures the direction from
    /// it.
    /// </summary>
    public void DragBegin(Vector3 pos)
    {
        if (!controlEnable)
        {
            return;
        }
        if (isReplaying)
        {
            return;
        }
        bool checkState = true;
        EgoPoint2 index = itemList.GetIndexByPosition(pos);
        StateB5A state = itemList.GetSelctItem(index);
        ItemB5A selectItem = state.inItem;
        // An empty item marks a gap, so pressing it starts no drag.
        switch (selectItem.itemType)
        {
            case StateB5A.ItemType.empty:
                checkState = false;
                break;
            default:
                checkState = true;
                break;
        }
        if (checkState)
        {
            // The break only leaves the inner loop, but checkState is already false, so one
            // unsettled cell is enough to refuse.
            for (int i = 0; i < itemList.hCount; i++)
            {
                for (int j = 0; j < itemList.vCount; j++)
                {
                    StateB5A tempState = itemList.GetSelctItem(i, j);
                    if (tempState == null)
                    {
                        checkState = false;
                        break;
                    }
                    ItemB5A tempItem = tempState.inItem;
                    if (tempItem == null)
                    {
                        checkState = false;
                        break;
                    }
                    if (tempItem.IsMoving)
                    {
                        checkState = false;
                        break;
                    }
                }
            }
        }
        allowDrag = checkState;
        dragStartPos = pos;
    }
    #endregion

    #region 移动

    /// <summary>
    /// Each call scales and clamps the pointer delta, then moves the current run. Example with
    /// dragPercent 0.1 and maxDelta (1, 1): a delta of (50, 3) becomes (5, 0.3) and is clamped to
    /// (1, 0.3).
    /// </summary>
    public void DragMove(Vector3 pos, Vector2 delta)
    {
        if (!allowDrag)
        {
            return;
        }
        float percent = dragPercent;
        if (Application.isMobilePlatform)
        {
            percent = dragPercentMobie;
        }
        Vector2 delta1 = delta * percent;
        float distanceX = delta1.x;
        float distanceY = delta1.y;

        if (Mathf.Abs(distanceX) > maxDelta.x)
        {
            distanceX = Mathf.Sign(distanceX) * maxDelta.x;
        }

        if (Mathf.Abs(distanceY) > maxDelta.y)
        {
            distanceY = Mathf.Sign(distanceY) * maxDelta.y;
        }

        // The cell under the pointer matters only when the run is first collected.
        EgoPoint2 index = itemList.GetIndexByPosition(pos);
        // The pointer must move more than 0.1 world units from the start before a direction is
        // chosen. x is tested first, so a diagonal move becomes horizontal.
        float unitDistance = 0.1f;
        if (dragDir == EgoDirection.none)
        {
            Vector2 dis = pos - dragStartPos;
            if (dis.x > unitDistance)
            {
                dragDir = EgoDirection.right;
            }
            else if (dis.x < -unitDistance)
            {
                dragDir = EgoDirection.left;
            }
            else if (dis.y > unitDistance)
            {
                dragDir = EgoDirection.up;
            }
            else if (dis.y < -unitDistance)
            {
                dragDir = EgoDirection.down;
            }
            if (dragDir == EgoDirection.none)
            {
                return;
            }
            // The run is collected only once per drag, while the list is still empty.
            List<ItemB5A> dragItems = dragProperty.dragItems;
            if (dragItems.Count == 0)
            {
                EgoPoint2 lastIndex = new EgoPoint2();
                switch (dragDir)
                {
                    case EgoDirection.left:
                    case EgoDirection.right:
                        EgoPoint2 leftMost = itemList.GetLeftMost(index);
                        // Walking left from the pressed cell, items are inserted at the front, so
                        // the list stays ordered left to right. An empty item ends the run, and
                        // minIndex becomes the cell just right of it. Example: in a row with an
                        // empty item at x 1, pressing x 3 collects x 2, then stops with minIndex
                        // at x 2.
                        for (int i = index.IntX - 1; i >= leftMost.IntX; i--)
                        {
                            EgoPoint2 tempindex = new EgoPoint2(i, leftMost.IntY);
                            StateB5A state = itemList.GetSelctItem(tempindex);
                            ItemB5A tempItem = state.inItem;
                            if (tempItem != null)
                            {
                                if (tempItem.itemType == StateB5A.ItemType.empty)
                                {
                                    leftMost = new EgoPoint2(tempindex.IntX + 1, index.IntY);
                                    break;
                                }
                                else
                                {
                                    dragItems.Insert(0, tempItem);
                                }
                            }
                        }
                        dragProperty.minIndex = leftMost;

                        EgoPoint2 rightMost = itemList.GetRightMost(index);
                        // The right walk starts at the pressed cell itself and appends, so the
                        // pressed item is included once; an empty item sets maxIndex to the cell
                        // left of it. Continuing the example, if GetRightMost gives x 4, then x 3
                        // and x 4 are added and the run is x 2 to 4, with lastIndex at x 5.
                        for (int i = index.IntX; i <= rightMost.IntX; i++)
                        {
                            EgoPoint2 tempindex = new EgoPoint2(i, rightMost.IntY);
                            StateB5A state = itemList.GetSelctItem(tempindex);
                            ItemB5A tempItem = state.inItem;
                            if (tempItem != null)
                            {
                                if (tempItem.itemType == StateB5A.ItemType.empty)
                                {
                                    rightMost = new EgoPoint2(tempindex.IntX - 1, index.IntY);
                                    break;
                                }
                                else
                                {
                                    dragItems.Add(tempItem);
                                }
                            }
                        }
                        dragProperty.maxIndex = rightMost;
                        lastIndex = new EgoPoint2(rightMost.IntX + 1, index.y);
                        break;
                    case EgoDirection.up:
                    case EgoDirection.down:
                        // Same walks along the column: items with smaller y go to the front, so
                        // the list is ordered by ascending y, and lastIndex is the cell after
                        // downMost.
                        EgoPoint2 upMost = itemList.GetUpMost(index);
                        for (int i = index.IntY - 1; i >= upMost.IntY; i--)
                        {
                            EgoPoint2 tempindex = new EgoPoint2(upMost.IntX, i);
                            StateB5A state = itemList.GetSelctItem(tempindex);
                            ItemB5A tempItem = state.inItem;
                            if (tempItem != null)
                            {
                                if (tempItem.itemType == StateB5A.ItemType.empty)
                                {
                                    upMost = new EgoPoint2(index.IntX, tempindex.IntY + 1);
                                    break;
                                }
                                else
                                {
                                    dragItems.Insert(0, tempItem);
                                }
                            }
                        }
                        dragProperty.minIndex = upMost;

                        EgoPoint2 downMost = itemList.GetDownMost(index);
                        for (int i = index.IntY; i <= downMost.IntY; i++)
                        {
                            EgoPoint2 tempindex = new EgoPoint2(downMost.IntX, i);
                            StateB5A state = itemList.GetSelctItem(tempindex);
                            ItemB5A tempItem = state.inItem;
                            if (tempItem != null)
                            {
                                if (tempItem.itemType == StateB5A.ItemType.empty)
                                {
                                    downMost = new EgoPoint2(index.IntX, tempindex.IntY - 1);
                                    break;
                                }
                                else
                                {
                                    dragItems.Add(tempItem);
                                }
                            }
                        }
                        dragProperty.maxIndex = downMost;
                        lastIndex = new EgoPoint2(downMost.IntX, downMost.IntY + 1);
                        break;
                }

                // The spare is placed in the cell past the max end and takes the type of the run's
                // first item, so the item leaving one end already appears at the other. It joins
                // the list as its last element.
                if (extraItem != null)
                {
                    Vector3 lastPos = itemList.GetPosition(lastIndex, false);
                    ItemB5A lastItem = dragItems[0];
                    extraItem.MoveTo(lastPos, false);
                    extraItem.gameObject.SetActive(true);
                    extraItem.ChangeType(lastItem.itemType);
                    dragItems.Add(extraItem);
                }
                dragProperty.dragItems = dragItems;
            }
        }
        // Every call after the direction is locked, including the one that locked it, moves the
        // run by the clamped distance.
        DragList(dragProperty, dragDir, distanceX, distanceY);
    }

    /// <summary>
    /// Only the component along the locked axis is used.
    /// </summary>
    public void DragList(DragProperty dragProperty, EgoDirection dir, float distanceX, float distanceY)
    {
        switch (dir)
        {
            case EgoDirection.left:
            case EgoDirection.right:
                DragByH(dragProperty, distanceX);
                break;
            case EgoDirection.up:
            case EgoDirection.down:
                DragByV(dragProperty, distanceY);
                break;
        }
    }

    /// <summary>
    /// The leading item in the move direction is moved: first when moving left, last when moving
    /// right. Every other item is then placed one cell width from its neighbour, so the run stays
    /// evenly spaced. When the leader reaches the cell beyond the run's end, it is rotated to the
    /// other end of the list. The new trailing item then copies the leader's type and rays, so the
    /// wrap looks continuous.
    /// </summary>
    void DragByH(DragProperty dragProperty, float distance)
    {
        List<ItemB5A> dragItems = dragProperty.dragItems;
        ItemB5A first = null, last = null;
        UpdateFirstAndLastItem(dragItems, ref first, ref last);

        EgoPoint2 minIndex = dragProperty.minIndex;
        EgoPoint2 maxIndex = dragProperty.maxIndex;

        // One cell beyond each end of the run; reaching these positions triggers the rotation.
        Vector3 posLeftLimit = itemList.GetPosition(new EgoPoint2(minIndex.IntX - 1, minIndex.y), false);
        Vector3 posRightLimit = itemList.GetPosition(new EgoPoint2(maxIndex.IntX + 1, maxIndex.y), false);

        // Positions of the run's end cells, which CheckCanMoveH uses as the limits for blocks.
        Vector3 posLeft = itemList.GetPosition(new EgoPoint2(minIndex.IntX, minIndex.y), false);
        Vector3 posRight = itemList.GetPosition(new EgoPoint2(maxIndex.IntX, maxIndex.y), false);

        Vector2 dis = Vector2.zero;
        dis.x = distance;

        // A distance of exactly zero takes the right-moving branch.
        if (distance < 0)
        {
            bool canMove = CheckCanMoveH(dragItems, EgoDirection.left, posLeft, posRight, dragProperty, distance);
            if (canMove)
            {
                first.MoveBy(dis);
                if (first.CurrentPos.x <= posLeftLimit.x)
                {
                    dragItems.Remove(first);
                    dragItems.Add(first);
                    UpdateFirstAndLastItem(dragItems, ref first, ref last);
                }
            }
            else
            {
                // When a block stops the move, the leader snaps to the cell under its centre, and
                // the loop below lines the rest up behind it.
                EgoPoint2 endIndex = itemList.GetIndexByPosition(first.CenterPos, false);
                Vector3 endPos = itemList.GetPosition(endIndex, false);
                first.MoveTo(endPos);
            }

            // Example with a cell width of 1: if first is now at x 1.7, the others are placed at
            // 2.7, 3.7 and so on.
            for (int i = 1; i < dragItems.Count; i++)
            {
                ItemB5A preItem = dragItems[i - 1];
                ItemB5A curItem = dragItems[i];
                Vector2 offset = itemList.size;
                offset.y = 0;
                curItem.MoveTo(preItem.CurrentPos + (Vector3)offset);
            }
            // The trailing item, which is the spare or a rotated item past the max end, mirrors
            // the current head.
            if (canMove)
            {
                last.ChangeByBindItem(first);
            }
        }
        else
        {
            bool canMove = CheckCanMoveH(dragItems, EgoDirection.right, posLeft, posRight, dragProperty, distance);
            if (canMove)
            {
                last.MoveBy(dis);
                if (last.CurrentPos.x >= posRightLimit.x)
                {
                    dragItems.Remove(last);
                    dragItems.Insert(0, last);
                    UpdateFirstAndLastItem(dragItems, ref first, ref last);
                }
            }
            else
            {
                EgoPoint2 endIndex = itemList.GetIndexByPosition(last.CenterPos, false);
                Vector3 endPos = itemList.GetPosition(endIndex, false);
                last.MoveTo(endPos);
            }

            // Mirror of the left case: each item is placed one cell width left of the next one.
            for (int i = dragItems.Count - 2; i >= 0; i--)
            {
                ItemB5A preItem = dragItems[i + 1];
                ItemB5A curItem = dragItems[i];
                Vector2 offset = itemList.size;
                offset.y = 0;
                curItem.MoveTo(preItem.CurrentPos - (Vector3)offset);
            }
            if (canMove)
            {
                first.ChangeByBindItem(last);
            }
        }
        dragProperty.dragItems = dragItems;
    }

    /// <summary>
    /// Returns false only when a block in the end cell on the moving side would reach that cell's
    /// position after this step. Blocks can therefore move inside the run but never wrap. Other
    /// types, and blocks whose cell lies outside the run, are ignored. Example: moving left with
    /// the min cell at x 2, a block at x 2.1 and a distance of -0.3 would reach 1.8, so the move is
    /// refused.
    /// </summary>
    bool CheckCanMoveH(List<ItemB5A> items, EgoDirection dir, Vector3 limitLeft, Vector3 limitRight, DragProperty dragProperty, float distance)
    {
        EgoPoint2 minIndex = dragProperty.minIndex;
        EgoPoint2 maxIndex = dragProperty.maxIndex;
        foreach (ItemB5A item in items)
        {
            if (item.itemType != StateB5A.ItemType.block)
            {
                continue;
            }
            EgoPoint2 index = itemList.GetIndexByPosition(item.CenterPos, false);
            if (dragProperty.IsOutSide(index))
            {
                continue;
            }
            switch (dir)
            {
                case EgoDirection.left:
                    if (index.Equals(minIndex))
                    {
                        if (item.CurrentPos.x + distance <= limitLeft.x)
                        {
                            return false;
                        }
                    }
                    break;
                case EgoDirection.right:
                    if (index.Equals(maxIndex))
                    {
                        if (item.CurrentPos.x + distance >= limitRight.x)
                        {
                            return false;
                        }
                    }
                    break;
            }
        }
        return true;
    }

    /// <summary>
    /// Vertical counterpart of DragByH. A positive distance moves first toward the cell before
    /// minIndex and wraps it to the end of the list. A negative or zero distance moves last toward
    /// the cell after maxIndex and wraps it to the front. Followers are spaced by the cell height:
    /// subtracted along the list when moving up, added toward the front when moving down.
    /// </summary>
    void DragByV(DragProperty dragProperty, float distance)
    {
        List<ItemB5A> dragItems = dragProperty.dragItems;
        ItemB5A first = null, last = null;
        UpdateFirstAndLastItem(dragItems, ref first, ref last);
        EgoPoint2 minIndex = dragProperty.minIndex;
        EgoPoint2 maxIndex = dragProperty.maxIndex;

        Vector3 posUpLimit = itemList.GetPosition(new EgoPoint2(minIndex.x, minIndex.IntY - 1), false);
        Vector3 posDownLimit = itemList.GetPosition(new EgoPoint2(maxIndex.x, maxIndex.IntY + 1), false);

        Vector3 posUp = itemList.GetPosition(new EgoPoint2(minIndex.x, minIndex.IntY), false);
        Vector3 posDown = itemList.GetPosition(new EgoPoint2(maxIndex.x, maxIndex.IntY), false);

        Vector2 dis = Vector2.zero;
        dis.y = distance;

        if (distance > 0)
        {
            bool canMove = CheckCanMoveV(dragItems, EgoDirection.up, posUp, posDown, dragProperty, distance);
            if (canMove)
            {
                first.MoveBy(dis);
                if (first.CurrentPos.y >= posUpLimit.y)
                {
                    dragItems.Remove(first);
                    dragItems.Add(first);
                    UpdateFirstAndLastItem(dragItems, ref first, ref last);
                }
            }
            else
            {
                EgoPoint2 endIndex = itemList.GetIndexByPosition(first.CenterPos, false);
                Vector3 endPos = itemList.GetPosition(endIndex, false);
                first.MoveTo(endPos);
            }

            for (int i = 1; i < dragItems.Count; i++)
            {
                ItemB5A preItem = dragItems[i - 1];
                ItemB5A curItem = dragItems[i];
                Vector2 offset = itemList.size;
                offset.x = 0;
                curItem.MoveTo(preItem.CurrentPos - (Vector3)offset);
            }
            if (canMove)
            {
                last.ChangeByBindItem(first);
            }
        }
        else
        {
            bool canMove = CheckCanMoveV(dragItems, EgoDirection.down, posUp, posDown, dragProperty, distance);
            if (canMove)
            {
                last.MoveBy(dis);
                if (last.CurrentPos.y <= posDownLimit.y)
                {
                    dragItems.Remove(last);
                    dragItems.Insert(0, last);
                    UpdateFirstAndLastItem(dragItems, ref first, ref last);
                }
            }
            else
            {
                EgoPoint2 endIndex = itemList.GetIndexByPosition(last.CenterPos, false);
                Vector3 endPos = itemList.GetPosition(endIndex, false);
                last.MoveTo(endPos);
            }

            for (int i = dragItems.Count - 2; i >= 0; i--)
            {
                ItemB5A preItem = dragItems[i + 1];
                ItemB5A curItem = dragItems[i];
                Vector2 offset = itemList.size;
                offset.x = 0;
                curItem.MoveTo(preItem.CurrentPos + (Vector3)offset);
            }
            if (canMove)
            {
                first.ChangeByBindItem(last);
            }
        }
        dragProperty.dragItems = dragItems;
    }

    /// <summary>
    /// Same block test as CheckCanMoveH on the y axis. Moving up checks blocks in the minIndex cell
    /// against the top end cell; moving down checks blocks in the maxIndex cell against the bottom
    /// end cell.
    /// </summary>
    bool CheckCanMoveV(List<ItemB5A> items, EgoDirection dir, Vector3 limitUp, Vector3 limitDown, DragProperty dragProperty, float distance)
    {
        EgoPoint2 minIndex = dragProperty.minIndex;
        EgoPoint2 maxIndex = dragProperty.maxIndex;
        foreach (ItemB5A item in items)
        {
            if (item.itemType != StateB5A.ItemType.block)
            {
                continue;
            }
            EgoPoint2 index = itemList.GetIndexByPosition(item.CenterPos, false);
            if (dragProperty.IsOutSide(index))
            {
                continue;
            }
            switch (dir)
            {
                case EgoDirection.up:
                    if (index.Equals(minIndex))
                    {

                        if (item.CurrentPos.y + distance >= limitUp.y)
                        {
                            return false;
                        }
                    }
                    break;
                case EgoDirection.down:
                    if (index.Equals(maxIndex))
                    {
                        if (item.CurrentPos.y + distance <= limitDown.y)
                        {
                            return false;
                        }
                    }
                    break;
            }
        }
        return true;
    }

    /// <summary>
    /// 更新首尾的标记
    /// </summary>
    /// <param name="dragItems"></param>
    /// <param name="first"></param>
    /// <param name="last"></param>
    void UpdateFirstAndLastItem(List<ItemB5A> dragItems, ref ItemB5A first, ref ItemB5A last)
    {
        // The list must not be empty, since reading index 0 of an empty list throws.
        first = dragItems[0];
        last = dragItems[dragItems.Count - 1];
    }

    #endregion

    #region 结束
    /// <summary>
    /// Each run item is put into the cell under its centre, with a tween and overwrite. The one
    /// item left outside the run bounds is instead tweened to that outside cell and becomes the new
    /// spare. A drag that never locked a direction arrives with an empty list, so only the reset,
    /// the light update, the unlock check and the sound run.
    /// </summary>
    public void DragEnd(Vector3 pos)
    {
        if (!allowDrag)
        {
            return;
        }

        bool extra = false;
        List<ItemB5A> dragItems = dragProperty.dragItems;
        foreach (ItemB5A item in dragItems)
        {
            Vector3 itemPos = item.CenterPos;
            EgoPoint2 index = itemList.GetIndexByPosition(itemPos, false);
            // The list holds one item more than the run has cells, so exactly one item is expected
            // outside it; any further outside item is only logged.
            if (dragProperty.IsOutSide(index))
            {
                if (!extra)
                {
                    extraItem = item;
                    Vector3 endPos = itemList.GetPosition(index, false);
                    extraItem.MoveTo(endPos, true);
                    extra = true;
                }
                else
                {
                    Debug.LogError("有多个对象没有放到格子里!" + item.name);
                }
                continue;
            }
            PutInto(item, index, true, true);
        }

        dragProperty.dragItems.Clear();
        dragDir = EgoDirection.none;
        allowDrag = false;
        // Lights are set before CheckUnlock, because unlocking reads whether every state's lights
        // are shown.
        UpdateLights();
        CheckUnlock();
        AudioSystem.PlayAudioWith(AudioId.B5AItemMove);
    }
    #endregion

    #endregion

    /// <summary>
    /// Rays and the per-state check flags must be reset first, because the path search skips sides
    /// already marked.
    /// </summary>
    void UpdateLights()
    {
        CloseAllSmallLights();
        UpdateBigLights();
    }

    /// <summary>
    /// Visits every cell as a possible light source. A state is tried only if it has a light, holds
    /// an item and accepts that item's type; CheckConnectNextLight then looks for a path of
    /// same-type items to another state that accepts the type. On success, the start and end states
    /// show all their lights. The source item also shows rays on each side where its state has a
    /// non-empty light type, and every ray collected along the path is turned on.
    /// </summary>
    void UpdateBigLights()
    {
        List<StateB5A> checkStates = new List<StateB5A>();
        for (int i = 0; i < itemList.hCount; i++)
        {
            for (int j = 0; j < itemList.vCount; j++)
            {
                StateB5A state = itemList.GetSelctItem(i, j);
                // End states lit earlier in this pass are skipped; otherwise the
                // ShowAllLights(false) below would turn them off when the loop reaches them.
                if (checkStates.Contains(state))
                {
                    continue;
                }
                state.ShowAllLights(false);
                if (state == null)
                {
                    continue;
                }
                if (!state.HasLight)
                {
                    continue;
                }
                ItemB5A item = state.inItem;
                if (item == null)
                {
                    continue;
                }
                if (!state.HasLightType(item.itemType))
                {
                    continue;
                }
                List<StateB5A> endStates = new List<StateB5A>();
                List<SmallLightProperty> lightPropertys = new List<SmallLightProperty>();
                // Check flags are not cleared between start cells, so a side already walked from
                // an earlier source is not walked again in this pass.
                bool check = CheckConnectNextLight(state, state, ref endStates, ref lightPropertys);
                state.ShowAllLights(check);
                if (check)
                {
                    if (state.HasLight)
                    {
                        SmallLightProperty property = CreateLightProperty(item);
                        for (int k = 0; k < lightDirs.Length; k++)
                        {
                            EgoDirection dir = lightDirs[k];
                            if (state.GetLightType(dir) != StateB5A.ItemType.empty)
                            {
                                property.lightDirs.Add(dir);
                            }
                        }
                        lightPropertys.Add(property);
                    }
                    foreach (StateB5A s in endStates)
                    {
                        s.ShowAllLights(true);
                        checkStates.Add(s);
                    }
                    foreach (SmallLightProperty lightProperty in lightPropertys)
                    {
                        foreach (EgoDirection lightDir in lightProperty.lightDirs)
                        {
                            lightProperty.item.ShowLight(lightDir, true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears every state's direction check flags and hides all four rays of every item.
    /// </summary>
    void CloseAllSmallLights()
    {
        for (int i = 0; i < itemList.hCount; i++)
        {
            for (int j = 0; j < itemList.vCount; j++)
            {
                StateB5A sate = itemList.GetSelctItem(i, j);
                if (sate == null)
                {
                    continue;
                }
                sate.CleanCheckState();
                ItemB5A item = sate.inItem;
                if (item == null)
                {
                    continue;
                }
                item.ShowAllLight(false);
            }
        }
    }


    /// <summary>
    /// Rays to switch on for one item. lightDirs is a list that CreateLightProperty creates, so it
    /// must be built through that method.
    /// </summary>
    public struct SmallLightProperty
    {
        public ItemB5A item;
        public List<EgoDirection> lightDirs;
    }

    /// <summary>
    /// Depth-first search that returns true when a chain of items of fromItem's type reaches a
    /// state accepting that type. Each side crossed is marked on both states, so no side is walked
    /// twice. The first branch found wins: this item gets a ray toward the next cell, and the next
    /// item gets a ray back. Example: a red source at (0,0), a red item at (1,0) and a
    /// red-accepting state at (2,0) give rays right at (0,0), left and right at (1,0), and left at
    /// (2,0).
    /// </summary>
    bool CheckConnectNextLight(StateB5A startState, StateB5A fromState, ref List<StateB5A> endStates, ref List<SmallLightProperty> lightPropertys)
    {
        ItemB5A fromItem = fromState.inItem;
        if (fromItem == null)
        {
            return false;
        }
        // Blocks and empty items carry no light, so a chain cannot pass through them.
        if (!fromItem.HasLight)
        {
            return false;
        }
        bool create = false;
        SmallLightProperty ourProperty = CreateLightProperty(fromItem);
        StateB5A.ItemType lightType = fromItem.itemType;
        EgoPoint2 beginIndex = fromState.currentIndex;
        for (int i = 0; i < lightDirs.Length; i++)
        {
            EgoDirection dir = lightDirs[i];
            if (fromState.IsDirectionCheck(dir))
            {
                continue;
            }
            fromState.SetCheckState(dir, true);

            EgoPoint2 index = itemList.GetPointByDirection(beginIndex, dir);
            if (itemList.CheckOutSide(index))
            {
                continue;
            }
            StateB5A targetState = itemList.GetSelctItem(index);
            // Meeting the start state again ends this level without trying the remaining
            // directions.
            if (targetState == startState)
            {
                break;
            }
            EgoDirection reverseDir = EgoTool.GetReverseDir(dir);
            if (targetState.IsDirectionCheck(reverseDir))
            {
                continue;
            }
            // The neighbour's facing side is marked before the type test, so a mismatched
            // neighbour is not tested again from this side.
            targetState.SetCheckState(reverseDir, true);
            if (targetState.inItem.itemType != lightType)
            {
                continue;
            }
            // A state accepting this type ends the path; its item also gets rays on each side
            // where its state has a non-empty light type.
            if (targetState.HasLightType(lightType))
            {
                create = true;
                ourProperty.lightDirs.Add(dir);
                SmallLightProperty endProperty = CreateLightProperty(targetState.inItem);
                for (int j = 0; j < lightDirs.Length; j++)
                {
                    EgoDirection lightDir = lightDirs[j];
                    if (targetState.GetLightType(lightDir) != StateB5A.ItemType.empty)
                    {
                        endProperty.lightDirs.Add(lightDir);
                    }
                }
                endProperty.lightDirs.Add(reverseDir);
                lightPropertys.Add(endProperty);
                if (!endStates.Contains(targetState))
                {
                    endStates.Add(targetState);
                }
                break;
            }
            else
            {
                // Otherwise the neighbour becomes the next step; its own search records its rays
                // before this level adds the ray back into it.
                bool captureNext = CheckConnectNextLight(startState, targetState, ref endStates, ref lightPropertys);
                if (captureNext)
                {
                    create = captureNext;
                    ourProperty.lightDirs.Add(dir);
                    SmallLightProperty endProperty = CreateLightProperty(targetState.inItem);
                    endProperty.lightDirs.Add(reverseDir);
                    lightPropertys.Add(endProperty);
                    break;
                }
            }
        }
        if (create)
        {
            lightPropertys.Add(ourProperty);
        }
        return create;
    }

    SmallLightProperty CreateLightProperty(ItemB5A item)
    {
        SmallLightProperty property = new SmallLightProperty();
        property.item = item;
        property.lightDirs = new List<EgoDirection>();
        return property;
    }

    /// <summary>
    /// Starts a full reset. While the spin runs, isReplaying blocks new drags and repeated clicks;
    /// the tween is reset to turn from 0 to -360 degrees on z before it is replayed.
    /// </summary>
    public void ClickReplay()
    {
        if (isReplaying)
        {
            return;
        }
        AudioSystem.PlayAudioWith(AudioId.B5AReplay);
        isReplaying = true;
        replayTween.enabled = false;
        replayTween.from = Vector3.zero;
        replayTween.to = new Vector3(0, 0, -360);
        EgoTool.ReplayUITweener(replayTween, true);
    }


    /// <summary>
    /// Clears the replay flag and rebuilds the board from the layout in play, returning every item
    /// to its starting cell.
    /// </summary>
    public void ReplayTweenFinish()
    {
        isReplaying = false;
        UpdateCfg(selectCfg);
    }

    /// <summary>
    /// One layout: states configure the grid cells, and itemTypes gives the type of the item placed
    /// in the cell of the state with the same index.
    /// </summary>
    [Serializable]
    public class Cfg
    {
        public StateB5A.LightProperty[] states;
        public StateB5A.ItemType[] itemTypes;
    }

    /// <summary>
    /// Unlocks only when every state that has a light shows all its lights; the first state that
    /// does not, or a missing state, ends the check without unlocking. After unlocking,
    /// controlEnable is cleared, so no further drags start.
    /// </summary>
    void CheckUnlock()
    {
        for (int i = 0; i < itemList.hCount; i++)
        {
            for (int j = 0; j < itemList.vCount; j++)
            {
                StateB5A state = itemList.GetSelctItem(i, j);
                if (state == null)
                {
                    return;
                }
                if (state.HasLight)
                {
                    if (!state.IsAllLightShow())
                    {
                        return;
                    }
                }
            }
        }
        UnLock();
        controlEnable = false;
    }

    void PutInto(ItemB5A item, EgoPoint2 index, bool useTween)
    {
        PutInto(item, index, useTween, false);
    }

    void PutInto(ItemB5A item, EgoPoint2 index, bool useTween, bool overWrite)
    {
        itemList.PutInto(item, index, useTween, overWrite);
    }

    /// <summary>
    /// Describes the dragged run: the inclusive cell bounds minIndex to maxIndex, and its items in
    /// list order.
    /// </summary>
    public class DragProperty
    {
        public EgoPoint2 minIndex;
        public EgoPoint2 maxIndex;
        public List<ItemB5A> dragItems = new List<ItemB5A>();

        /// <summary>
        /// True when index lies outside the inclusive box between minIndex and maxIndex; for a run
        /// in one row or column, that box holds only the run's cells.
        /// </summary>
        public bool IsOutSide(EgoPoint2 index)
        {
            if (index.x > maxIndex.x)
            {
                return true;
            }
            if (index.x < minIndex.x)
            {
                return true;
            }
            if (index.y < minIndex.y)
            {
                return true;
            }
            if (index.y > maxIndex.y)
            {
                return true;
            }
            return false;
        }
    }

}
