/*
 * Trigger with a first-play flag that AnimationControll sets before turning it on.
 */
using UnityEngine;


public class AnimTrigger : TriggerObject
{
    [HideInInspector]
    public bool isFirstTime;
}
