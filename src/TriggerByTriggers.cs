/// <summary>
/// On turn-on fires its triggers only if every condition trigger is currently on; an empty
/// condition list always fires.
/// </summary>
public class TriggerByTriggers : TriggerObject
{
    public TriggerObject[] conditions;
    public TriggerObject[] triggers;

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        foreach (TriggerObject c in conditions)
        {
            if (!c.IsTurnOn)
            {
                return;
            }
        }
        EgoTool.TurnTriggers(triggers, true);
    }
}
