/*
 * Turns a circular drag into clock hands for GameD1A. The drag angle sets the minutes. The base
 * class's count of turns is added to the hour captured when the drag began. On release, the
 * normalized time goes to GameD1A.CheckUnlock.
 */
using UnityEngine;

public class D1ADragControl : EgoDragAround
{
    public Transform hourStick;
    public Transform mimutesStick;

    public GameD1A game;

    private const float hoursToDegrees = 30;
    private const float minutesToDegrees = 6;

    private int curHour = 0;
    private int curMinutes = 0;

    private int cacheHour = 0;

    override protected void OnDragAngleBeginHandle(float angle, int count)
    {
        base.OnDragAngleBeginHandle(angle, count);

        // Captures the hour at drag start so the turn count is added to a fixed base rather than
        // compounding on every move.
        cacheHour = curHour;
    }

    override protected void OnDragAngleMoveHandle(float angle, int count)
    {
        base.OnDragAngleMoveHandle(angle, count);

        if (angle == 0)
        {
            return;
        }

        // The hands turn with negative z, so the angle is negated before being wrapped by
        // RotationBetween360.
        angle = EgoTool.RotationBetween360(-angle);

        int h = cacheHour + count;

        // Truncates to whole minutes: for example, 93 degrees gives 15.
        int m = (int)(angle / minutesToDegrees);

        // A tick sound plays only when the whole minute changes.
        if (curMinutes != m)
        {
            AudioSystem.PlayAudioWith(AudioId.D1AClock);
        }

        UpdateClock(h, m);
    }

    override protected void OnDragAngleEndHandle(float angle, int count)
    {
        base.OnDragAngleEndHandle(angle, count);

        game.CheckUnlock(CurrentHour, CurrentMinutes);
    }

    public void UpdateClock(int hour, int minutes)
    {
        curHour = hour;
        curMinutes = minutes;

        ChangeHour(hour, minutes);
        ChangeMinutes(minutes);
    }

    private void ChangeHour(int hour, int minutes)
    {
        float hs = hour * - hoursToDegrees;
        // The hour hand also advances with the minutes: 30 minutes adds -15 degrees to the hour's
        // -30 per hour.
        float ms = (minutes / 60.0f) * -hoursToDegrees;
        ExtraTransform.SetLocalAngleZ(hourStick, hs + ms);
    }

    private void ChangeMinutes(int minutes)
    {
        ExtraTransform.SetLocalAngleZ(mimutesStick, minutes * -minutesToDegrees);
    }

    public int CurrentHour
    {
        get
        {
            // Double modulo keeps negative hours in 0..11: for example, -1 gives 11 and 13 gives
            // 1.
            return (curHour % 12 + 12) % 12;
        }
    }

    public int CurrentMinutes
    {
        get
        {
            return curMinutes;
        }
    }

    override protected float CurrentAngle
    {
        get
        {
            // Gives the base drag its starting angle, derived from the current minute hand.
            return EgoTool.RotationBetween360(curMinutes * -minutesToDegrees);
        }
    }
}
