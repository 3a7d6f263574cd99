/*
 * When turned on, waits a fixed or random delay and then turns on triggers. Turning off, or
 * turning on again, cancels the pending call first, so only the latest wait fires.
 */
using UnityEngine;

public class WaitTrigger : TriggerObject
{
    public float delay = 1;
    public float delayMin = 1;
    public float delayMax = 2;
    public bool randomWait = false;
    public TriggerObject[] triggers;

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        CancelInvoke("DoTrigger");
        float _delay = delay;
        if (randomWait)
        {
            // The float Range includes both ends, so the defaults give a wait of 1 to 2 seconds.
            _delay = UnityEngine.Random.Range(delayMin, delayMax);
        }
        Invoke("DoTrigger", _delay);
    }

    private void DoTrigger()
    {
        EgoTool.TurnTriggers(triggers, true);
    }

    protected override void TurnOffHandle()
    {
        base.TurnOffHandle();
        CancelInvoke("DoTrigger");
    }
}
