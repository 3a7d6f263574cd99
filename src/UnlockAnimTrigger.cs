/*
 * When turned on, sets the played flag of animId to unlock, writing only when it differs, so
 * unlock set to false clears it.
 */
using UnityEngine;

public class UnlockAnimTrigger : TriggerObject
{
    public AnimationId animId;
    public bool unlock = true;

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();

        if (UserData.IsAnimationPlayed(animId) != unlock)
        {
            UserData.AnimationPlayed(animId, unlock);
        }
    }

}
