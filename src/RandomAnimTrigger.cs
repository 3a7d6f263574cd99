/*
 * On each turn-on runs onHandles, plays one random Spine animation from the list, and runs
 * onFinishHandles when it completes.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public class RandomAnimTrigger : SKBaseTrigger
{
    [Header("RandomAnimTrigger")]
    [SpineAnimation("", "skAnim")]
    public string[] animations;
    public bool isLoop;

    [HideInInspector]
    public List<EventDelegate> onHandles = new List<EventDelegate>();
    [HideInInspector]
    public List<EventDelegate> onFinishHandles = new List<EventDelegate>();

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        EventDelegate.Execute(onHandles);

        // The int overload of Random.Range excludes the upper bound, so three names give index 0,
        // 1 or 2.
        int index = UnityEngine.Random.Range(0, animations.Length);
        string anim = animations[index];
        // If the pick matches the animation already set, nothing plays and the finish handlers do
        // not run.
        PlayAnimation(anim, isLoop, PlayComplete);
    }

    void PlayComplete()
    {
        EventDelegate.Execute(onFinishHandles);
    }
}
