/*
 * One cell of the number-extension grid: empty, a tail link, or a head showing how many steps it
 * has left. Heads and tails are linked through headItem, parentItem and childItems, which GameF2A
 * maintains. A head's remaining count starts at its type's value and moves by one through
 * ChangeCount. The count is drawn as a pattern of lit and unlit dots chosen from numCfg.
 */
using System.Collections.Generic;
using UnityEngine;

public class StateF2A : BaseObject
{
    public enum ItemType
    {
        /// <summary>
        /// tail is -1 and empty is 0, so every positive value is a head whose number is also its
        /// starting count.
        /// </summary>
        tail=-1,
        empty,
        one,
        two,
        three,
        four,
        five,
        six,
        seven,
        eight,
        nine,
    }

    public GameObject child;
    public ItemType itemType;

    public GameObject head;
    public GameObject tail;
    public GameObject hightLight;

    public SpriteRenderer[] numSpRenders;
    public Sprite[] numIcons;

    public EgoPoint2 currentIndex;
    public StateF2A headItem;
    public StateF2A parentItem;
    [System.NonSerialized]
    public List<StateF2A> childItems = new List<StateF2A>();
    private int totalCount;

    /// <summary>
    /// Entry n-1 lists the 1-based dot positions lit for count n; for example, count 3 uses
    /// "1,5,9", lighting numSpRenders 0, 4 and 8.
    /// </summary>
    string[] numCfg = new string[]
    {
        "5",
        "1,9",
        "1,5,9",
        "1,3,7,9",
        "1,3,5,7,9",
        "1,2,3,7,8,9",
        "1,2,3,5,7,8,9",
        "1,2,3,4,6,7,8,9",
        "1,2,3,4,5,6,7,8,9",
    };

    public void AddChild(StateF2A item)
    {
        if (!childItems.Contains(item))
        {
            childItems.Add(item);
        }
    }

    public void RemoveChild(StateF2A item)
    {
        if (childItems.Contains(item))
        {
            childItems.Remove(item);
        }
    }

    public void ChangeType(ItemType type)
    {
        ChangeType(type, false);
    }

    public void ChangeType(ItemType type, bool useTween)
    {
        itemType = type;
        if (itemType == ItemType.empty)
		{
			head.SetActive (false);
			tail.SetActive (false);
			hightLight.SetActive (false);
		}
        else if (itemType == ItemType.tail)
        {
            head.SetActive(false);
            tail.SetActive(true);
            hightLight.SetActive(true);
        }
        else
        {
            tail.SetActive(false);
            hightLight.SetActive(true);
            head.SetActive(true);

            // Only head types reset totalCount, so turning a cell into a tail or empty leaves its
            // old count untouched.
            int _numType = (int)type;
            totalCount = _numType;
            ChangeNum(_numType);
        }
    }

    public void ChangeCount(bool isAdd)
    {
        totalCount += isAdd ? 1 : -1;
        ChangeNum(totalCount);
        AudioSystem.PlayAudioWith(isAdd ? AudioId.F2AHeadAdd : AudioId.F2AHeadMinus);
    }

    void ChangeNum(int num)
    {
        // A count of zero or below shows every dot unlit.
        if (num > 0)
        {
            string _numStr = numCfg[num - 1];
            string[] _numInfo = _numStr.Split(new char[] { ',' });
            for (int p = 0; p < numSpRenders.Length; p++)
            {
                SpriteRenderer _numSpRender = numSpRenders[p];
                ChangeLight(_numSpRender, (System.Array.IndexOf(_numInfo, (p + 1).ToString()) == -1) ? false : true);
            }
        }
        else
        {
            for (int p = 0; p < numSpRenders.Length; p++)
            {
                SpriteRenderer _numSpRender = numSpRenders[p];
                ChangeLight(_numSpRender, false);
            }
        }
    }

    void ChangeLight(SpriteRenderer spRender, bool show)
    {
        // numIcons[0] is the lit sprite and numIcons[1] the unlit one.
        spRender.sprite = show ? numIcons[0] : numIcons[1];
    }

    public bool AllowDrag 
    {
        get 
        {
            if (itemType == ItemType.empty)
            {
                return false;
            }

            // A cell with both a parent and children sits inside a chain, so only heads and
            // chain-end tails may be extended.
            if (childItems.Count > 0 && parentItem != null)
            {
                return false;
            }

            return true;
        }
    }

    public bool HasStep
    {
        get
        {
            if (IsHead)
            {
                // Tails always report a step; only a head whose count is at or below zero refuses.
                if (totalCount <= 0)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public bool IsHead
    {
        get
        {
            return itemType != ItemType.empty && itemType != ItemType.tail;
        }
    }

    public bool IsFull
    {
        get
        {
            return itemType != ItemType.empty;
        }
    }

}
