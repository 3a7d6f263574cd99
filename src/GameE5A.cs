/*
 * Restoring cached state picks one of the puzzle layouts at random and shows only its list. It
 * then places that layout's pieces into dropArea at their configured cell, or at their answer cell
 * once unlocked. The game unlocks when every cell of list is full, which is checked on each
 * CheckFinishGame message that DragAreaE5A sends after a successful drop. The prop piece is shown
 * only if pieceGameId is unlocked.
 */
using UnityEngine;

public class GameE5A : BaseMiniGame
{
    [System.Serializable]
    public class Item
    {
        public GameObject list;
        public ItemE5A propItem;
        public ItemE5A[] placeItems;
    }

    public DragAreaE5A dropArea;
    public PuzzleList_E5A list;
    public Item[] puzzles;
    public GameId pieceGameId;
    public int gameIndex;

    Item selectItem;
    bool checkUnlock = true;

    protected override void OnRevertCacheData()
    {
        base.OnRevertCacheData();
        var index = Ego.GetRandomGameIndex(0, this.puzzles.Length);
        selectItem = puzzles[index];
        
        for(int i = 0; i < puzzles.Length; i++)
        {
            var puzzle = puzzles[i];
            puzzle.list.SetActive(puzzle == this.selectItem);
        }

        UpdatePlaceItems(selectItem.placeItems, isUnlock);
        UpdateHasProp();
    }

    void UpdatePlaceItems(ItemE5A[] items, bool isUnlock)
    {
        // Blocks CheckFinishGame while pieces are placed by code, so restoring a full layout does
        // not call UnLock from inside this loop.
        this.checkUnlock = false;
        foreach (var item in items)
        {
            var property = item.property;
            var index = isUnlock ? property.answerIndex : property.putIndex;

            if (property.putInto || isUnlock)
            {
                dropArea.DropIn(
                    item,
                    new EgoPoint2(index.x, index.y));
            }

            // Once unlocked every piece is locked; otherwise the configured controlEnable applies.
            item.ControlEnable = isUnlock ? false : property.controlEnable;
        }
        this.checkUnlock = true;
    }

    public void UpdateHasProp()
    {
        selectItem.propItem.gameObject.SetActive(UserData.GameIsUnLock(pieceGameId));
    }

    void CheckFinishGame()
    {
        if (!this.checkUnlock) return;

        // x and y stay within hCount by vCount, so GetSelctItem returns a cell here, not the null
        // it gives outside the grid.
        for (int x = 0; x < list.hCount; x++)
        {
            for (int y = 0; y < list.vCount; y++)
            {
                if (!list.GetSelctItem(x, y).IsFull)
                {
                    return;
                }
            }
        }
        UnLock();
    }

    protected override void BeUnlock()
    {
        base.BeUnlock();
        foreach (var item in selectItem.placeItems)
        {
            item.ControlEnable = false;
        }
    }
}
