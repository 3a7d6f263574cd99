/*
 * Mutes the current background music while the trigger is on, and unmutes it when the trigger is
 * turned off or disabled.
 */
using UnityEngine;

public class MuteBgmTrigger : TriggerObject
{

    protected override void OnAwake()
    {
        base.OnAwake();
        multiTurnOn = multiTurnOff = true;
    }

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        MuteBgm(true);
    }
    protected override void TurnOffHandle()
    {
        base.TurnOffHandle();
        MuteBgm(false);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Unmuting on disable keeps the music from staying muted if the object is disabled while
        // on.
        MuteBgm(false);
    }

    void MuteBgm(bool mute)
    {
        if (EgoManager.Current != null)
        {
            EgoManager.Current.MuteBgm(mute);
        }
    }
}
