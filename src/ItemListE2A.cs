/*
 * Builds the grid of StateE2A cells. As each cell is created it is stored at [x, y], named by
 * position and creation order, and given the next type from itemTypes. Cells created after that
 * array runs out keep their own type. PutInto moves an item into a cell only when the cell is
 * empty.
 */
using UnityEngine;

public class ItemListE2A : InstanceList
{
    public StateE2A.ItemType[] itemTypes;

    StateE2A[,] selectItems;

    int index;

    protected override void ReadyCreat()
    {
        base.ReadyCreat();
        this.index = 0;
        selectItems = new StateE2A[hCount, vCount];
    }

    public override void SetGameObject(GameObject obj, int x, int y)
    {
        base.SetGameObject(obj, x, y);

        var selectItem = obj.GetComponent<StateE2A>();
        // Example: a cell at x 1, y 0 created third is named 1_0(2).
        selectItem.child.name = x + "_" + y + "(" + index + ")";
        selectItems[x, y] = selectItem;

        if (this.index <= itemTypes.Length - 1)
        {
            var type = itemTypes[index];
            selectItem.ChangeType(type);
        }

        this.index++;
    }

    public bool PutInto(ItemE2A item, EgoPoint2 index, bool useTween)
    {
        var targetState = GetSelctItem(index);

        if (!targetState.IsEmpty)
        {
            return false;
        }

        targetState.MoveIn(item, index, useTween);
        return true;
    }

    public StateE2A GetSelctItem(EgoPoint2 index)
    {
        return GetSelctItem((int)index.x, (int)index.y);
    }

    public StateE2A GetSelctItem(int x, int y)
    {
        // Outside the grid, or before creation, the lookup yields null.
        if (CheckOutSide(x, y))
        {
            return null;
        }

        return selectItems != null ? selectItems[x, y]:null;
    }

}
