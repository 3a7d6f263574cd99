/*
 * One cell of the F0A grid. ChangeType stores the type and toggles the background, the lit piece
 * and the flash effect to match it.
 */
using UnityEngine;

public class StateF0A : BaseObject
{
    public enum ItemType
    {
        empty,
        disable,
        full,
    }

    public GameObject child;
    public ItemType itemType;

    public GameObject bg;
    public GameObject lightItem;

    public EgoPoint2 currentIndex;
    public GameObject effect;

    public void ChangeType(ItemType type)
    {
        ChangeType(type, false);
    }

    public void ChangeType(ItemType type, bool useTween)
    {
        itemType = type;
        // The effect is hidden first, so it shows only when a cell turns full with useTween, as
        // happens when the player adds it to the path.
        effect.SetActive(false);
        switch (type)
        {
            case ItemType.disable:
                {
                    // Disabled cells hide everything, leaving a hole in the grid.
                    bg.SetActive(false);
                    lightItem.SetActive(false);
                }
                break;

            case ItemType.empty:
                {
                    bg.SetActive(true);
                    lightItem.SetActive(false);
                }
                break;

            case ItemType.full:
                {
                    bg.SetActive(true);
                    lightItem.SetActive(true);
                    if (useTween)
                    {
                        effect.SetActive(true);
                    }
                }
                break;
        }
    }

    public bool IsFull
    {
        get { return itemType == ItemType.full; }
    }
}
