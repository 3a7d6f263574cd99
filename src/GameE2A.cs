/*
 * Grid pushing puzzle: on restore, one configuration is picked at random, its item list shown, and
 * its items placed on a rebuilt grid. Clicking an item moves it one cell in its current direction,
 * recursively pushing any items ahead. Each click's moves are stored as one Undo so Back can
 * reverse them with an animation. Replay spins a button and resets all items. The isReplaying and
 * isBacking flags block input meanwhile.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;

public class GameE2A : BaseMiniGame
{
    public ItemListE2A itemList;

    public Cfg[] cfgs;

    public TweenRotation replayTween;
    
    public int gameIndex;

    public SkeletonAnimation backAnim;
    [SpineAnimation("", "backAnim")]
    public string nothing;
    [SpineAnimation("", "backAnim")]
    public string idle;
    [SpineAnimation("", "backAnim")]
    public string backAct;
    [SpineAnimation("", "backAnim")]
    public string backToNothingAct;

    public AudioId replayAudio = AudioId.None;
    public AudioId backAudio = AudioId.None;
    public AudioId moveAudio = AudioId.None;

    /// <summary>
    /// Used as a stack: the last entry is the most recent click that moved something.
    /// </summary>
    List<Undo> undoList = new List<Undo>();
    SKAnimCtl skAnimCtl;

    Cfg selectCfg;
    
    bool isReplaying;
    bool isBacking;

    override protected void OnAwake()
    {
        base.OnAwake();

        // Wraps the back-button skeleton so animations can be played with a finish callback.
        skAnimCtl = new SKAnimCtl(backAnim);
    }

    protected override void OnRevertCacheData()
    {
        base.OnRevertCacheData();

        int index = Ego.GetRandomGameIndex(0, cfgs.Length);
        selectCfg = cfgs[index];
        foreach (Cfg cfg in cfgs)
        {
            // Only the chosen configuration's item list stays active.
            cfg.list.SetActive(selectCfg == cfg);
        }
        // The grid's cell types must be set before Replay rebuilds it.
        itemList.itemTypes = selectCfg.itemTypes;

        Replay(false);
    }

    /// <summary>
    /// Editor helper: previews the layout at gameIndex instead of a random one, placing items at
    /// their initial cells.
    /// </summary>
    [ContextMenu("UpdateCfg")]
    public void UpdateCfg()
    {
        Cfg tCfg = cfgs[gameIndex];
        itemList.itemTypes = tCfg.itemTypes;
        itemList.ReCreat();

        foreach (Cfg cfg in cfgs)
        {
            cfg.list.SetActive(tCfg == cfg);
        }

        foreach (ItemE2A item in tCfg.items)
        {
            item.UpdateIcon();
            item.transform.position = itemList.GetPosition(new EgoPoint2(item.initIndex.x, item.initIndex.y));
        }
    }

    private void ClickItem(ItemE2A item)
    {
        if(isBacking)
        {
            return;
        }
        
        if(isReplaying)
        {
            return;
        }

        AudioSystem.PlayAudioWith(moveAudio);

        // Collects every item the push actually moved, so one click can be undone as a unit.
        List<ItemProperty> undoProperList = new List<ItemProperty>();

        MoveTo(item, item.CurrentDir, ref undoProperList);

        // A click that moved nothing adds no undo step.
        if(undoProperList.Count > 0)
        {
            Undo iu = new Undo();
            iu.undoList = undoProperList;
            undoList.Add(iu);

            UpdateNormal();
        }
    }

    private void CheckUnlock()
    {
        // Unlocks only when every item of the selected configuration reports IsRight.
        foreach (ItemE2A item in selectCfg.items)
        {
            if (!item.IsRight)
            {
                return;
            }
        }

        UnLock();

        return;
    }

    override protected void BeUnlock()
	{
		base.BeUnlock();

        SetControlEnable(selectCfg.items, false);
	}

    /// <summary>
    /// Works out the next cell in dir. If that cell holds an item, that item is pushed first in the
    /// same direction, so the cell ahead can be vacated. Then this item is moved, or plays
    /// CanNotMove toward the target if it lies outside the grid or PutInto fails. Each successful
    /// move is recorded with the item's cell and facing before the move.
    /// </summary>
    private void MoveTo(ItemE2A item, ItemE2A.Direction dir, ref List<ItemProperty> collectionList)
    {
        EgoPoint2 curTarget = item.CurrentIndex;
        ItemE2A.Direction curDir = item.CurrentDir;

        EgoPoint2 next;

        switch (dir)
        {
            case ItemE2A.Direction.up:
                next = itemList.GetUp(curTarget);
                break;
            case ItemE2A.Direction.down:
                next = itemList.GetDown(curTarget);
                break;
            case ItemE2A.Direction.left:
                next = itemList.GetLeft(curTarget);
                break;
            case ItemE2A.Direction.right:
                next = itemList.GetRight(curTarget);
                break;
            // Any other direction value does nothing.
            default:
                return;
        }

        StateE2A state = itemList.GetSelctItem(next);

        if (state != null && !state.IsEmpty)
        {
            // Recursion follows a whole row or column of adjacent items until an empty cell or the
            // edge is reached.
            MoveTo(state.inItem, dir, ref collectionList);
        }

        if (!itemList.CheckOutSide(next))
        {
            if (!itemList.PutInto(item, next, true))
            {
                item.CanNotMove(itemList.GetPosition(next), dir);
            }
            else
            {
                ItemProperty ip = new ItemProperty();
                ip.item = item;
                ip.fromIndex = curTarget;
                ip.dir = curDir;

                // The pushed item is recorded first, so inserting at the front puts the item that
                // started the push ahead of the items it pushed.
                collectionList.Insert(0, ip);
            }
        }
        else
        {
            item.CanNotMove(itemList.GetPosition(next), dir);
        }
    }

    public void ClickReplay()
    {
        if(isBacking)
        {
            return;
        }

        if(isReplaying)
        {
            return;
        }
        
        isReplaying = true;

        // Disables the tween before setting a full -360 degree turn, then restarts it from the
        // start.
        replayTween.enabled = false;
        replayTween.from = Vector3.zero;
        replayTween.to = new Vector3(0, 0, -360);
        EgoTool.ReplayUITweener(replayTween);

        AudioSystem.PlayAudioWith(replayAudio);
    }

    /// <summary>
    /// Resets each item, then rebuilds the grid with tweened placement and clears the undo history.
    /// </summary>
    public void ReplayTweenFinish()
    {
        isReplaying = false;

        foreach (ItemE2A item in selectCfg.items)
        {
            item.Replay();
        }

        Replay(true);
    }

    public void ClickBack()
    {
        if(!CanBack)
        {
            return;
        }

        AudioSystem.PlayAudioWith(backAudio);
        
        isBacking = true;

        // The last remaining step plays the animation that ends on the empty state.
        string action = undoList.Count == 1 ? backToNothingAct : backAct;
        // When the animation finishes, BackFinish clears isBacking and picks the looping idle
        // state.
        skAnimCtl.PlayAnimation(action, false, BackFinish);

        // Removes the newest step before reversing it.
        Undo item = undoList[undoList.Count - 1];
        undoList.Remove(item);
        UndoOnce(item);
    }

    private void BackFinish()
    {
        UpdateNormal();
    }

    private void UndoOnce(Undo item)
    {
        foreach (ItemProperty ip in item.undoList)
        {
            BackOnce(ip);
        }
    }

    private void BackOnce(ItemProperty property)
    {
        // Sends the item back to its earlier cell and restores its facing.
        PutInto(property.item, property.fromIndex, true);
        property.item.ChangeDirection(property.dir, true, false);
    }

    private void UpdateNormal()
    {
        isBacking = false;

        // Loops the idle animation while there is something to undo, otherwise the empty one.
        skAnimCtl.PlayAnimation(CanBack ? idle : nothing, true);
    }

    private void Replay(bool useTween)
    {
        itemList.ReCreat();

        // Places every item of the selected configuration back at its initIndex.
        PutInto(selectCfg.items, useTween);

        undoList.Clear();

        UpdateNormal();
    }

    private void PutInto(ItemE2A[] items, bool useTween)
    {
        foreach (ItemE2A item in items)
        {
            PutInto(item, new EgoPoint2(item.initIndex.x, item.initIndex.y), useTween);
        }
    }

    private void PutInto(ItemE2A item, EgoPoint2 index, bool useTween)
    {
        itemList.PutInto(item, index, useTween);
    }

    bool CanBack
    {
        get
        {
            return undoList.Count > 0;
        }
    }

    [System.Serializable]
    public class Cfg
    {
        public GameObject list;
        public StateE2A.ItemType[] itemTypes;
        public ItemE2A[] items;
    }

    public class ItemProperty
    {
        public ItemE2A item;
        public EgoPoint2 fromIndex;
        public ItemE2A.Direction dir;
    }

    public class Undo
    {
        public List<ItemProperty> undoList;
    }
}
