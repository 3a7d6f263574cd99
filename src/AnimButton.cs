/*
 * Runs onClickHandle once per press-down, and only while skAnimTrigger is off; it turns the
 * trigger on first.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;

public class AnimButton : EgoUIInput {

    public SKAnimTrigger skAnimTrigger;
    public UnityEvent onClickHandle;


    protected override void OnPress(bool isPressed) {
        base.OnPress(isPressed);
        if (isPressed) {
            // Presses that come while the trigger is on are ignored, so the event is not invoked
            // again.
            if (skAnimTrigger.IsTurnOn) {
                return;
            }
            skAnimTrigger.TurnOn();
            onClickHandle.Invoke();
        }
    }
}
