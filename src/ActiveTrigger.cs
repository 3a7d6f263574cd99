/*
 * Shows or hides a target object as the trigger turns on or off; `show` picks whether turning on
 * means visible or hidden.
 */
using UnityEngine;

public class ActiveTrigger : TriggerObject
{
    public bool turnOffAtStart;
    public GameObject target;
    public bool show = true;

    protected override void OnAwake()
    {
        base.OnAwake();
        multiTurnOn = multiTurnOff = true;
        if (turnOffAtStart)
        {
            TurnOff();
        }
    }

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        SetShow(true);
    }

    protected override void TurnOffHandle()
    {
        base.TurnOffHandle();
        SetShow(false);
    }

    protected virtual void SetShow(bool isShow)
    {
        // An unset target falls back to this component's own object, and that choice is kept for
        // later calls.
        if (target == null)
        {
            target = gameObject;
        }
        // With show false the state is inverted, e.g. isShow true gives SetActive(false).
        target.SetActive(show ? isShow : !isShow);
    }
}
