/*
 * Sets the enabled state of the listed components: turning on applies `enable`, and turning off
 * applies its opposite.
 */
using UnityEngine;

public class EnableTrigger : TriggerObject
{
    public Behaviour[] scripts;
    public bool enable;

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        SetEnable(enable);
    }
    protected override void TurnOffHandle()
    {
        base.TurnOffHandle();
        SetEnable(!enable);
    }
    void SetEnable(bool value)
    {
        foreach (Behaviour b in scripts)
        {
            b.enabled = value;
        }
    }
}
