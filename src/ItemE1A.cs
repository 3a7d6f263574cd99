/*
 * Knob whose block sits on a circle of the given radius around the anchor. A drag sets any angle,
 * and its end snaps the angle to the nearest multiple of angleOneStep, plays a sound, and asks a
 * parent for CheckUnlock. It also keeps a whole-degree copy of the angle for comparison.
 */
using UnityEngine;

public class ItemE1A : BaseLevelItem
{
    public Transform anchor;
    public Transform block;
    public Transform icon;
    public Collider2D dragColl;

    public float initAngle = 0;

    public int angleOneStep = 18;

    float curAngle;
    int intAngle;

    public float radius = 4f;

    public void DragAngleEnd()
    {
        AudioSystem.PlayAudioWith(AudioId.E1AItemClick);

        // Rounds to the nearest step: 40 degrees with 18 per step gives 2.22, which rounds to 2
        // and snaps to 36.
        int step = (int)Mathf.Round(curAngle / angleOneStep);

        ChangeStep(step);

        SendMessageUpwards("CheckUnlock", SendMessageOptions.DontRequireReceiver);
    }

    [ContextMenu("UpdateAngle")]
    public void UpdateAngle()
    {
        ChangeAngle(initAngle);
    }

    public void ChangeAngle(float angle)
    {
        curAngle = angle;
        // Truncates and reduces by 360 with the C# sign rule: 370 gives 10, and -30 stays -30.
        intAngle = (int)(curAngle % 360);
        
        Vector2 center = anchor.localPosition;
        // The point at radius to the right of the anchor is rotated by the angle to place the
        // block.
        center.x += radius;
        block.localPosition = EgoTool.Rotation2Point(center, angle);
    }

    private void ChangeStep(int step)
    {
        float angle = step * angleOneStep;

        ChangeAngle(angle);
    }

	override protected void DrawGizmosHandle()
    {
        base.DrawGizmosHandle();

        Gizmos.color = Color.yellow;
        if(anchor != null)
        {
            Gizmos.DrawWireSphere(anchor.position, radius);
        }
    }

	override protected void ControlStateChanged()
    {
        base.ControlStateChanged();

        // The drag collider follows the control state, so a locked item cannot be dragged.
        dragColl.enabled = ControlEnable;
    }

    public float CurrentAngle
    {
        get
        {
            return curAngle;
        }
    }

    public int CurrentIntAngle
    {
        get
        {
            return intAngle;
        }
    }
}
