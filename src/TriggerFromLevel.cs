/*
 * On start, fires triggers when the level played just before is fromLevel, and beforeTriggers
 * otherwise, including when fromLevel is empty. With no LevelControl instance, neither set fires.
 */
using UnityEngine;

public class TriggerFromLevel : BaseObject
{
    [LevelAttribute]
    public string fromLevel;
    public TriggerObject[] beforeTriggers;
    public TriggerObject[] triggers;

    protected override void OnStart()
    {
        base.OnStart();
        if (LevelControl.instance != null)
        {
            if (!string.IsNullOrEmpty(fromLevel) && LevelControl.instance.LastLevel == fromLevel)
            {
                EgoTool.TurnTriggers(triggers, true);
            }
            else
            {
                EgoTool.TurnTriggers(beforeTriggers, true);
            }
        }
    }
}
