/*
 * Builds the F0A grid, recording each cell's coordinates and its starting type from itemTypes,
 * which is read in creation order. It also tracks the head cell, which is the one configured full,
 * and how many cells the path can cover.
 */
using UnityEngine;

public class ItemListF0A : InstanceList
{
    public StateF0A.ItemType[] itemTypes;

    private StateF0A[,] selectItems;
    private StateF0A headItem;

    private int index;
    private int emptyCount;

    protected override void ReadyCreat()
    {
        base.ReadyCreat();
        index = 0;
        emptyCount = 0;
        // Reset before every rebuild so that counts and lookups from a previous config don't carry
        // over.
        selectItems = new StateF0A[hCount, vCount];
        headItem = null;
    }

    protected override void CreatComplete()
    {
        base.CreatComplete();
    }

    public override void SetGameObject(GameObject obj, int x, int y)
    {
        base.SetGameObject(obj, x, y);
        StateF0A _state = obj.GetComponent<StateF0A>();
        _state.child.name = "" + x + "_" + y + "(" + index + ")";
        _state.currentIndex = new EgoPoint2(x, y);
        selectItems[x, y] = _state;
        // Cells past the end of itemTypes keep whatever type they already have and add nothing to
        // emptyCount.
        if (index <= itemTypes.Length - 1)
        {
            StateF0A.ItemType _itemType = itemTypes[index];
            // If several cells are configured full, the last one created becomes the head.
            if (_itemType == StateF0A.ItemType.full)
            {
                headItem = _state;
            }

            if (_itemType != StateF0A.ItemType.disable)
            {
                emptyCount++;
            }

            _state.ChangeType(_itemType);
        }
        index++;
    }

    public StateF0A GetSelctItem(EgoPoint2 index)
    {
        return GetSelctItem((int)index.x, (int)index.y);
    }

    public StateF0A GetSelctItem(int x, int y)
    {
        if (CheckOutSide(x, y))
        {
            return null;
        }
        return selectItems==null?null:selectItems[x, y];
    }

    public StateF0A HeadItem
    {
        get
        {
            return headItem;
        }
    }

    public int EmptyCount
    {
        get
        {
            return emptyCount;
        }
    }
}
