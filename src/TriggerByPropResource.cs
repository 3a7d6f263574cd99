/*
 * On turn-on runs beforeHandles only when the player has neither the prop nor the unlocked game;
 * having either one runs afterHandles.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriggerByPropResource : TriggerObject
{
    public PropId propId;
    public GameId gameId;

    [HideInInspector]
    public List<EventDelegate> beforeHandles = new List<EventDelegate>();
    [HideInInspector]
    public List<EventDelegate> afterHandles = new List<EventDelegate>();

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        if (!UserData.HasProp(propId) && !UserData.GameIsUnLock(gameId))
        {
            EventDelegate.Execute(beforeHandles);
        }
        else
        {
            EventDelegate.Execute(afterHandles);
        }
    }
}
