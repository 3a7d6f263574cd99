/*
 * Passes triggers to EgoTool.TurnTriggers with true once, when the object starts.
 */
using UnityEngine;

public class TriggerOnStart : BaseObject
{
    public TriggerObject[] triggers;
    protected override void OnStart()
    {
        base.OnStart();
        EgoTool.TurnTriggers(triggers, true);
    }
}
