/*
 * Runs a number-extension puzzle in which numbered head cells grow tails across empty cells, and
 * each new tail cell lowers its head's remaining count by one. A drag picks up the first cell it
 * touches (a head or a tail end) and extends from it one orthogonal step at a time. Dragging back
 * onto the previous cell removes the last step. Lines are redrawn from every head after each
 * change, and the grid is checked for completion only at drag end, and only when a cell was added.
 * Replay spins a button and rebuilds the current config when the spin finishes.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameF2A : BaseMiniGame
{
    [System.Serializable]
    public class Cfg
    {
        public StateF2A.ItemType[] itemTypes;
    }
    public Cfg[] cfgs;

    public DrawLine drawLine;
    public ItemListF2A itemList;
    public DragAreaF2A dragArea;
    public int gameIndex;
    public Color lineColor=Color.red;
    public TweenRotation replayTween;

    private Cfg selectCfg;
    /// <summary>
    /// Cell the drag currently extends from. It is set from the first cell touched, moves along as
    /// tails are added or removed, and is cleared on drag end.
    /// </summary>
    private StateF2A dragItem;
    private bool needCheckUnlock;
    /// <summary>
    /// Last cell that played the can't-drag sound, so a finger held in place plays it only once;
    /// (-1,-1) means none.
    /// </summary>
    private EgoPoint2 oldErrIndex = new EgoPoint2(-1, -1);
    private bool isReplaying;

    protected override void OnRevertCacheData()
    {
        base.OnRevertCacheData();
        int _gameIndex = Ego.GetRandomGameIndex(0, cfgs.Length);
        selectCfg = cfgs[_gameIndex];
        UpdateCfg(selectCfg);
    }

    void UpdateCfg(Cfg cfg)
    {
        itemList.itemTypes = cfg.itemTypes;
        itemList.ReCreat();
        needCheckUnlock = false;
    }

    [ContextMenu("UpdateCfg")]
    public void UpdateCfg()
    {
        Cfg _cfg = cfgs[gameIndex];
        UpdateCfg(_cfg);
    }

    void CheckUnlock()
    {
        StateF2A _item;
        StateF2A[,] _selectItems = itemList.SelectItems;
        int _selectItemXLength = _selectItems.GetLength(0);
        int _selectItemYLength= _selectItems.GetLength(1);
        // Unlock needs every cell to be non-empty and no head to have count left, so a single
        // empty cell or unused head ends the check.
        for (int p = 0; p < _selectItemXLength; p++)
        {
            for (int q = 0; q < _selectItemYLength; q++)
            {
                _item = _selectItems[p, q];
                if (_item.IsHead && _item.HasStep)
                {
                    return;
                }

                if (!_item.IsFull)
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
        dragArea.ControlEnable = false;
    }

    public void ClickReplay()
    {
        if (isReplaying)
        {
            return;
        }

        isReplaying = true;
        // The tween is reset to one full turn from zero before replaying. isReplaying blocks drags
        // and further clicks until ReplayTweenFinish runs.
        replayTween.enabled = false;
        replayTween.from = Vector3.zero;
        replayTween.to = new Vector3(0, 0, -360);
        EgoTool.ReplayUITweener(replayTween, true);
        AudioSystem.PlayAudioWith(AudioId.F2AReplay);
    }

    public void ReplayTweenFinish()
    {
        isReplaying = false;
        Replay();
    }

    void Replay()
    {
        drawLine.Clean();
        UpdateCfg(selectCfg);
    }

    public void DragBegin(Vector3 pos)
    {

    }

    public void DragMove(Vector3 pos)
    {
        if (isReplaying)
        {
            return;
        }

        EgoPoint2 _indexUnscroll = itemList.GetIndexByPosition(pos, true);
        StateF2A _item = itemList.GetSelctItem(_indexUnscroll);

        if (dragItem == null)
        {
            dragItem = _item;
        }

        if (dragItem == null)
        {
            return;
        }

        // A tail that has both a parent and children sits mid-chain and cannot be extended; empty
        // cells also fail AllowDrag, which drops this drag's pick.
        if (!dragItem.AllowDrag)
        {
            CleanDragItem();
            return;
        }

        EgoPoint2 _dragIndex = dragItem.currentIndex;
        // Moving back onto the parent undoes the last step: the cell is emptied, its head regains
        // one count, and the drag continues from the parent.
        if (_item == dragItem.parentItem)
        {
            CleanItem(dragItem);
            dragItem = _item;
            UpdateLine();
            return;
        }

        StateF2A _head = dragItem.IsHead ? dragItem : dragItem.headItem;
        // A head whose count has reached zero cannot grow any further.
        if (_head != null && !_head.HasStep)
        {
            return;
        }

        int _dirX = Mathf.Abs(_indexUnscroll.IntX - _dragIndex.IntX);
        int _dirY = Mathf.Abs(_indexUnscroll.IntY - _dragIndex.IntY);

        if (_item.itemType != StateF2A.ItemType.empty)
        {
            return;
        }

        if (_dirX == 1 && _dirY == 1)
        {
            return;
        }

        if (_dirX > 1 || _dirY > 1)
        {
            return;
        }

        //拖动尾巴时对方向进行限制
        if (!dragItem.IsHead)
        {
            // A tail keeps the axis it started on. If the drag cell's x differs from its head's,
            // the next step must stay in the same row; otherwise it must stay in the same column.
            // For example, with the head at (2,3) and the tail end at (3,3), (3,4) is refused and
            // (4,3) is allowed.
            EgoPoint2 _parentHeadIndex = dragItem.headItem.currentIndex;
            int _dirXToHead = Mathf.Abs(_parentHeadIndex.IntX - _dragIndex.IntX);
            bool _xIsParallel = _dirXToHead > 0;

            if (_xIsParallel && _dirY > 0)
            {
                CanNotDrag(_dragIndex);
                return;
            }

            if (!_xIsParallel && _dirX > 0)
            {
                CanNotDrag(_dragIndex);
                return;
            }
        }

        // The new cell joins the head's chain under dragItem, and needCheckUnlock makes the next
        // drag end run CheckUnlock.
        CreateTail(_item, _head, dragItem);
        dragItem = _item;

        UpdateLine();
        needCheckUnlock = true;
    }

    void CanNotDrag(EgoPoint2 index)
    {
        if (!oldErrIndex.Equals(index))
        {
            AudioSystem.PlayAudioWith(AudioId.F2ACanNotDrag);
            oldErrIndex = index;
        }
    }

    void CleanDragItem()
    {
        dragItem = null;
    }

    void UpdateLine()
    {
        drawLine.Clean();
        List<StateF2A> heads = itemList.HeadItems;
        for (int p = 0; p < heads.Count; p++)
        {
            UpdateLine(heads[p]);
        }
    }

    void UpdateLine(StateF2A head)
    {
        if (head == null)
        {
            return;
        }

        List<DrawLineVO> _lines = new List<DrawLineVO>();
        // Each child of a head starts its own chain. After that first link the walk follows only
        // childItems[0], because AllowDrag refuses any tail that already has a child, so a tail
        // never holds more than one.
        for (int p = 0; p < head.childItems.Count; p++)
        {
            StateF2A _node = head.childItems[p];
            if (_node != null)
            {
                _lines.Add(CreateLine(head, _node));
            }

            StateF2A _nextNode;
            while (_node != null)
            {
                if (_node.childItems.Count == 0)
                {
                    break;
                }
                _nextNode = _node.childItems[0];
                if (_nextNode == null)
                {
                    break;
                }
                _lines.Add(CreateLine(_node, _nextNode));
                _node = _nextNode;
            }
        }
        drawLine.DrawByPoints(_lines);
    }

    DrawLineVO CreateLine(StateF2A fromItem, StateF2A toItem)
    {
        return new DrawLineVO()
        {
            from = fromItem.child.transform.position,
            to = toItem.child.transform.position,
            color = lineColor
        };
    }

    void CreateTail(StateF2A item, StateF2A head, StateF2A parent)
    {
        item.headItem = head;
        item.parentItem = parent;
        parent.AddChild(item);
        item.ChangeType(StateF2A.ItemType.tail);
        head.ChangeCount(false);
    }

    void CleanItem(StateF2A state)
    {
        StateF2A _head = state.headItem;
        _head.ChangeCount(true);
        state.headItem = null;
        StateF2A _parent = state.parentItem;
        if (_parent != null)
        {
            _parent.RemoveChild(state);
        }
        state.parentItem = null;
        state.ChangeType(StateF2A.ItemType.empty);
    }

    public void DragEnd(Vector3 pos)
    {
        // Clearing the error cell and the drag cell lets the next drag pick a fresh start and play
        // the sound again.
        oldErrIndex.x = oldErrIndex.y = -1;
        dragItem = null;
        if (needCheckUnlock)
        {
            CheckUnlock();
            needCheckUnlock = false;
        }
    }
}
