/*
 * Builds the F2A grid from itemTypes in creation order. Each cell's coordinates and type are
 * stored in a 2D lookup, and the head cells (any numbered type) are collected for line drawing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemListF2A : InstanceList
{
    public StateF2A.ItemType[] itemTypes;

    private StateF2A[,] selectItems;
    private List<StateF2A> headItems = new List<StateF2A>();

    private int index;
    private int emptyCount;

    protected override void ReadyCreat()
    {
        base.ReadyCreat();
        index = 0;
        emptyCount = 0;
        headItems.Clear();
        selectItems = new StateF2A[hCount, vCount];
    }

    public override void SetGameObject(GameObject obj, int x, int y)
    {
        base.SetGameObject(obj, x, y);
        StateF2A _state = obj.GetComponent<StateF2A>();
        _state.child.name = "" + x + "_" + y + "(" + index + ")";
        _state.currentIndex = new EgoPoint2(x, y);
        selectItems[x, y] = _state;
        // Cells past the end of itemTypes keep their existing type and are never added as heads.
        if (index <= itemTypes.Length - 1)
        {
            StateF2A.ItemType _itemType = itemTypes[index];
            _state.ChangeType(_itemType);
            if (_state.IsHead)
            {
                headItems.Add(_state);
            }
        }
        index++;
    }

    public StateF2A GetSelctItem(EgoPoint2 index)
    {
        return GetSelctItem((int)index.x, (int)index.y);
    }

    public StateF2A GetSelctItem(int x, int y)
    {
        if (CheckOutSide(x, y))
        {
            return null;
        }
        return selectItems == null ? null : selectItems[x, y];
    }

    public int EmptyCount
    {
        get
        {
            return emptyCount;
        }
    }

    public List<StateF2A> HeadItems
    {
        get
        {
            return headItems;
        }
    }

    /// <summary>
    /// Exposed directly so that GameF2A.CheckUnlock can scan every cell.
    /// </summary>
    public StateF2A[,] SelectItems
    {
        get
        {
            return selectItems;
        }
    }
}
