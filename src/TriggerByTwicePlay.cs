/*
 * On turn-on runs afterHandles when the current play type is the twice mode, and beforeHandles for
 * any other type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TriggerByTwicePlay : TriggerObject
{
    [HideInInspector]
    public List<EventDelegate> beforeHandles = new List<EventDelegate>();
    [HideInInspector]
    public List<EventDelegate> afterHandles = new List<EventDelegate>();

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        if (!UserData.CurPlayingType.Equals(TwicePlayType.twice))
        {
            EventDelegate.Execute(beforeHandles);
        }
        else
        {
            EventDelegate.Execute(afterHandles);
        }
    }
}
