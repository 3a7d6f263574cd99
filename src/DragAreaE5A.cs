/*
 * Places puzzle pieces onto a grid of cells held by puzzleList. A piece's grid index comes from
 * its anchor position. PutInto checks every cell the piece covers, found by adding its PlaceList
 * offsets to that index. Only when all of those cells exist and are empty does it mark them full
 * and snap the piece there. PutOut empties the cells the piece recorded and detaches it, and a
 * successful drop sends CheckFinishGame up the hierarchy.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragAreaE5A : BaseObject
{
    public PuzzleList_E5A puzzleList;

    /// <summary>
    /// Last hovered grid index; float.MaxValue in both coordinates means no index is held, so the
    /// first DropMoveIn after a reset always records a new one.
    /// </summary>
    EgoPoint2 oldIndex;

    protected override void OnAwake()
    {
        base.OnAwake();
        ResetOldIndex();
    }

    /// <summary>
    /// Lifting a piece frees its cells without sending it back (reset false), so it stays with the
    /// drag.
    /// </summary>
    public void DragBegin(ItemE5A item)
    {
        PutOut(item, false);
        DropMoveIn(item);
    }

    public void DropMoveIn(ItemE5A item)
    {
        EgoPoint2 index = GetItemIndex(item);
        
        if (oldIndex.Equals(index)) return;
        
        oldIndex = index;
    }

    public void DropMoveOut(ItemE5A item)
    {
        ResetOldIndex();
    }

    public void DropIn(ItemE5A item)
    {
        EgoPoint2 index = GetItemIndex(item);
        DropIn(item, index);
    }

    public void DropIn(ItemE5A item, EgoPoint2 index)
    {
        ResetOldIndex();

        // A failed placement sends the piece back to its original position through DropOut.
        if (!PutInto(item, index))
        {
            DropOut(item);
        }else
        {
            SendMessageUpwards("CheckFinishGame", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void DropOut(ItemE5A item)
    {
        PutOut(item, true);
        ResetOldIndex();
    }

    void ResetOldIndex()
    {
        oldIndex.x = float.MaxValue;
        oldIndex.y = float.MaxValue;
    }

    /// <summary>
    /// Returns one entry per PlaceList offset, in the same order, and an entry is null where the
    /// offset plus fromIndex falls outside the grid. Example: offsets (0,0) and (1,0) from index
    /// (2,3) look up cells (2,3) and (3,3).
    /// </summary>
    List<StateItemE5A> GetIndexsByItem(EgoPoint2 fromIndex, ItemE5A fromItem)
    {
        List<StateItemE5A> result = new List<StateItemE5A>();
        foreach (var placeIndex in fromItem.PlaceList)
        {
            EgoPoint2 index = placeIndex + fromIndex;
            StateItemE5A selectItem = this.puzzleList.GetSelctItem(index);
            result.Add(selectItem);
        }

        return result;
    }

    bool PutInto(ItemE5A item)
    {
        EgoPoint2 index = GetItemIndex(item);
        return PutInto(item, index);
    }

    bool PutInto(ItemE5A item, EgoPoint2 index)
    {
        List<StateItemE5A> items = GetIndexsByItem(index, item);

        // Every cell is checked before any is changed, so a failed placement leaves the grid
        // untouched.
        foreach (var selectItem in items)
        {
            if (selectItem == null) return false;
            if(!selectItem.IsAllowPut)
            {
                return false;
            }
        }

        foreach (var selectItem in items)
        {
            selectItem.ChangeState(StateItemE5A.PuzzleState.full);
        }

        item.PutInto(puzzleList.GetPosition(index), items);

        return true;
    }

    void PutOut(ItemE5A item, bool reset)
    {
        var selectItem = item.IntoItems;
        if(selectItem != null)
        {
            foreach (var placeItem in selectItem)
            {
                if (placeItem == null) continue;
                placeItem.ChangeState(StateItemE5A.PuzzleState.empty);
            }
        }
        item.PutOut(reset);
    }

    EgoPoint2 GetItemIndex(ItemE5A item)
    {
        return puzzleList.GetIndexByPosition(item.anchor.position, false);
    }
}
