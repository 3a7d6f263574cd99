/*
 * Runs a one-stroke grid puzzle: one of cfgs is picked, the item list builds the grid from its
 * cell types, and the path starts at the head cell. Taps and drag moves both go through
 * CheckAndAddItem. It extends the path by one orthogonal step onto an empty cell, or, when a cell
 * already on the path is touched, cuts the path back to that cell. The line is redrawn after every
 * change, and the puzzle unlocks on press or drag end once the path covers every non-disabled
 * cell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameF0A : BaseMiniGame
{
    [Serializable]
    public class Cfg
    {
        public StateF0A.ItemType[] itemTypes;
    }
    public Cfg[] cfgs;

    public DrawLine drawLine;
    public ItemListF0A itemList;
    public DragAreaF0A dragArea;
    public int gameIndex;

    private Cfg selectCfg;
    private bool isDraging;

    /// <summary>
    /// Path cells in the order they were added, head first.
    /// </summary>
    List<StateF0A> currentItems = new List<StateF0A>(); 

    protected override void OnRevertCacheData()
    {
        base.OnRevertCacheData();
        int _gameIndex = Ego.GetRandomGameIndex(0, cfgs.Length);
        selectCfg = cfgs[_gameIndex];
        UpdateCfg(selectCfg);
    }

    void UpdateCfg(Cfg cfg)
    {
        currentItems.Clear();
        itemList.itemTypes = cfg.itemTypes;
        itemList.ReCreat();
        currentItems.Add(itemList.HeadItem);
    }

    void UpdateLine(List<StateF0A> items)
    {
        if (items == null)
        {
            return;
        }

        drawLine.Clean();
        List<DrawLineVO> _lines = new List<DrawLineVO>();
        // One segment is drawn per consecutive pair, so a path of n cells draws n-1 segments and a
        // lone head draws none.
        for (int p = 1; p < items.Count; p++)
        {
            StateF0A _root = items[p - 1];
            StateF0A _node = items[p];
            DrawLineVO _lineData = new DrawLineVO()
            {
                from = _root.child.transform.position,
                to = _node.child.transform.position,
                color = Color.white
            };
            _lines.Add(_lineData);
        }
        drawLine.DrawByPoints(_lines);
    }
	
	[ContextMenu("UpdateCfg")]
	public void UpdateCfg()
	{
		Cfg _cfg = cfgs[gameIndex];
		UpdateCfg(_cfg);
	}

    void CheckUnlock()
    {
        // EmptyCount counts every non-disabled cell, the head included, so with 12 such cells the
        // puzzle unlocks once the path holds 12 entries.
        if (currentItems.Count >= itemList.EmptyCount)
        {
            UnLock();
        }
    }

    protected override void BeUnlock()
    {
        base.BeUnlock();
        dragArea.ControlEnable = false;
    }

    public void OnPress(Vector3 pos)
    {
        CheckAndAddItem(pos);
        CheckUnlock();
    }

    public void DragBegin(Vector3 pos)
    {

    }

    public void DragMove(Vector3 pos)
    {
        CheckAndAddItem(pos);
    }

    public void DragEnd(Vector3 pos)
    {
        CheckUnlock();
    }

    void CheckAndAddItem(Vector3 pos)
    {
        if (currentItems.Count == 0)
        {
            return;
        }

        EgoPoint2 _indexUnscroll = itemList.GetIndexByPosition(pos, true);
        StateF0A _item = itemList.GetSelctItem(_indexUnscroll);
        if (_item == null)
        {
            return;
        }

        int _indexOf = currentItems.IndexOf(_item);
        if (_indexOf != -1)
        {
            BackTo(ref currentItems, _item);
            return;
        }

        StateF0A _endItem = currentItems[currentItems.Count - 1];
        EgoPoint2 _endIndex = _endItem.currentIndex;
        int _dirX = Mathf.Abs(_indexUnscroll.IntX - _endIndex.IntX);
        int _dirY = Mathf.Abs(_indexUnscroll.IntY - _endIndex.IntY);

        // Diagonal neighbours (dx 1, dy 1) and cells two or more apart are rejected, leaving only
        // the four orthogonal neighbours of the path end.
        if (_dirX == 1 && _dirY == 1)
        {
            return;
        }

        if (_dirX > 1 || _dirY > 1)
        {
            return;
        }

        if (_item.itemType != StateF0A.ItemType.empty)
        {
            return;
        }

        AudioSystem.PlayAudioWith(AudioId.F0AItemLight);
        // useTween makes the newly added cell show its flash effect.
        _item.ChangeType(StateF0A.ItemType.full, true);
        currentItems.Add(_item);
        UpdateLine(currentItems);
    }

    void BackTo(ref List<StateF0A> itemList, StateF0A item)
    {
        if (itemList.Count == 0)
        {
            return;
        }

        // Touching the current end changes nothing and plays no back sound.
        if (item == itemList[itemList.Count-1])
        {
            return;
        }

        // Pops cells off the end and resets them to empty until the touched cell is last again;
        // the touched cell itself stays full.
        while (true)
        {
            int _lastIndex = itemList.Count - 1;
            StateF0A _last = itemList[_lastIndex];
            if (_last == item)
            {
                break;
            }

            _last.ChangeType(StateF0A.ItemType.empty);
            currentItems.Remove(_last);
        }
        UpdateLine(currentItems);

        AudioSystem.PlayAudioWith(AudioId.F0ABackToItem);
    }
}
