/*
 * Plays the configured audio clip id each time the trigger turns on.
 */
using UnityEngine;

public class PlayAudioTrigger : TriggerObject
{
    public AudioId playAudio = AudioId.None;

    protected override void OnAwake()
    {
        base.OnAwake();
        multiTurnOn = true;
    }

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        AudioSystem.PlayAudioWith(playAudio);
    }
}
