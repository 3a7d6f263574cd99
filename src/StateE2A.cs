/*
 * Grid cell whose type is a colour or an arrow, shown as a colour icon or a rotated arrow sprite.
 * inItem records the piece standing on it. MoveIn sets inItem and hands off to the piece, which
 * clears its previous cell.
 */
using UnityEngine;

public class StateE2A : BaseObject
{
    public enum ItemType
    {
        /// <summary>
        /// Arrow types are negative, apart from the colour values that double as icon indexes.
        /// </summary>
        arrowUp = -1,
        arrowDown = -2,
        arrowLeft = -3,
        arrowRight = -4,

        empty = 0,
        red = 1,
        black = 2,
        blue = 3,
        white = 4,
        green = 5
    }

    public GameObject child;
    public ItemType itemType;

    public SpriteRenderer spRender;

    public Sprite arrowIcon;

    public Sprite[] icons;

    public ItemE2A inItem;

    public void ChangeType(ItemType type)
    {
        this.itemType = type;
        var direction = GetTypeDirection(type);

        Sprite targetIcon = null;

        if (direction != ItemE2A.Direction.none)
        {
            targetIcon = arrowIcon;
        }else
        {
            var index = (int)type;
            // Non-arrow types index icons directly, empty 0 and red 1 through green 5, so covering
            // them all takes six sprites.
            targetIcon = icons[index];
        }

        spRender.sprite = targetIcon;

        if (direction != ItemE2A.Direction.none)
        {
            // Rotation matches ItemE2A's arrow: arrowLeft maps to left, value 1, so 90 degrees.
            ExtraTransform.SetLocalAngleZ(spRender.transform, (int)direction * 90);
        }else
        {
            ExtraTransform.SetLocalAngleZ(spRender.transform, 0);
        }
    }

    public ItemE2A.Direction GetTypeDirection(ItemType type)
    {
        var direction = ItemE2A.Direction.none;

        switch (type)
        {
            case ItemType.arrowUp:
                direction = ItemE2A.Direction.up;
                break;
            case ItemType.arrowDown:
                direction = ItemE2A.Direction.down;
                break;
            case ItemType.arrowLeft:
                direction = ItemE2A.Direction.left;
                break;
            case ItemType.arrowRight:
                direction = ItemE2A.Direction.right;
                break;
        }

        return direction;
    }

    public bool IsEmpty {
        get {
            return this.inItem == null;
        }
    }

    public void MoveIn(ItemE2A item, EgoPoint2 index, bool useTween)
    {
        // inItem is set before ItemE2A.MoveIn, which first empties the item's old cell.
        this.inItem = item;
        item.MoveIn(this, index, useTween);
    }

    public void MoveOut()
    {
        this.inItem = null;
    }
}
