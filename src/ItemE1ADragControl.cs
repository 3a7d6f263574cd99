/*
 * Forwards circular drag angles to an ItemE1A and triggers its snap when the drag ends. The item's
 * angle is reported back as the drag's starting angle.
 */
using UnityEngine;

public class ItemE1ADragControl : EgoDragAround
{
    public ItemE1A item;

    override protected void OnDragAngleMoveHandle(float angle, int count)
    {
        base.OnDragAngleMoveHandle(angle, count);

        // A zero angle is ignored and does not move the block.
        if (angle == 0)
        {
            return;
        }

        item.ChangeAngle(angle);
    }

    override protected void OnDragAngleEndHandle(float angle, int count)
    {
        base.OnDragAngleEndHandle(angle, count);

        item.DragAngleEnd();
    }

    override protected float CurrentAngle
    {
        get
        {
            return item.CurrentAngle;
        }
    }
}
