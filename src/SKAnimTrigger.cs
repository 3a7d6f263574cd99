/*
 * Plays one Spine animation on turn-on and another on turn-off, running handler lists before each
 * and after each one completes. When the turn-on animation finishes and autoTurnOff is set, the
 * trigger turns itself off, which plays the turn-off animation. Turning on or off is refused while
 * no skeleton is assigned.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public class SKAnimTrigger : SKBaseTrigger
{
    [Header("SKAnimTrigger")]
    [SpineAnimation("", "skAnim")]
    public string turnOn;
    public bool turnOnLoop;
    [SpineAnimation("", "skAnim")]
    public string turnOff;
    public bool turnOffLoop;
    public bool autoTurnOff;

    [HideInInspector]
    public List<EventDelegate> onHandles = new List<EventDelegate>();
    [HideInInspector]
    public List<EventDelegate> onFinishHandles = new List<EventDelegate>();
    [HideInInspector]
    public List<EventDelegate> offHandles = new List<EventDelegate>();
    [HideInInspector]
    public List<EventDelegate> offFinishHandles = new List<EventDelegate>();

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();//不要删除这个方法，里面有复位的操作
        EventDelegate.Execute(onHandles);
        // If turnOn equals the animation already set, nothing plays and PlayComplete is never
        // called.
        PlayAnimation(turnOn, turnOnLoop, PlayComplete);
    }

    protected override void TurnOffHandle()
    {
        base.TurnOffHandle();//不要删除这个方法，里面有复位的操作
        EventDelegate.Execute(offHandles);
        PlayAnimation(turnOff, turnOffLoop, PlayComplete);
    }

    void PlayComplete()
    {
        // The state at completion time chooses which handlers run.
        if (isTurnOn)
        {
            EventDelegate.Execute(onFinishHandles);
            if (autoTurnOff)
            {
                TurnOff();
            }
        }
        else
        {
            EventDelegate.Execute(offFinishHandles);
        }
    }

    protected override bool CanTurnOn
    {
        get
        {
            // With no skeleton there is nothing to play, so turning on is blocked before the base
            // checks.
            if (skAnim == null) return false;

            return base.CanTurnOn;
        }
    }
    protected override bool CanTurnOff
    {
        get
        {
            if (skAnim == null) return false;
            return base.CanTurnOff;
        }
    }
}
