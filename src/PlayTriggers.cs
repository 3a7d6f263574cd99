/*
 * On turn-on passes its trigger list to EgoTool.TurnTriggers, with reverse flipping the flag from
 * true to false.
 */
using UnityEngine;

public class PlayTriggers : TriggerObject
{
    public TriggerObject[] triggers;
    public bool reverse;

    protected override void OnAwake()
    {
        base.OnAwake();
        multiTurnOn = multiTurnOff = true;
    }

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        EgoTool.TurnTriggers(triggers, !reverse);
    }
}
