/*
 * When the unlock animation plays, optionally sounds an audio clip on the first play and turns on
 * each listed AnimTrigger, passing it the first-play flag.
 */
using UnityEngine;

public class AnimationControll : BaseAnimControl
{
    public AudioId unlockAudio = AudioId.None;
    public AnimTrigger[] triggers;

    protected override void PlayAnimation(bool firstTime)
    {
        base.PlayAnimation(firstTime);

        if (firstTime && unlockAudio != AudioId.None)
        {
            AudioSystem.PlayAudioWith(unlockAudio);
        }

        foreach (AnimTrigger t in triggers)
        {
            if (t == null)
                continue;

            // The flag is set before TurnOn so the trigger's turn-on handler can read it.
            t.isFirstTime = firstTime;
            t.TurnOn();
        }
    }
}
