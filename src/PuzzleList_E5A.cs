/*
 * Grid of StateItemE5A cells, filled as InstanceList creates each cell. Lookups return null
 * outside the grid or before creation.
 */
using UnityEngine;

public class PuzzleList_E5A : InstanceList
{
    StateItemE5A[,] selectItems;

    protected override void ReadyCreat()
    {
        base.ReadyCreat();
        selectItems = new StateItemE5A[hCount, vCount];
    }

    public override void SetGameObject(GameObject obj, int x, int y)
    {
        base.SetGameObject(obj, x, y);

        var selectItem = obj.GetComponent<StateItemE5A>();
        selectItem.child.name = x + "_" + y;
        selectItems[x, y] = selectItem;
    }

    public StateItemE5A GetSelctItem(EgoPoint2 index)
    {
        // The int cast truncates fractional indexes toward zero.
        return GetSelctItem((int)index.x, (int)index.y);
    }

    public StateItemE5A GetSelctItem(int x, int y)
    {
        if (CheckOutSide(x, y))
        {
            return null;
        }
        return selectItems != null ? selectItems[x, y] : null;
    }
}
