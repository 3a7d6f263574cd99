/*
 * Base for triggers that drive a Spine SkeletonAnimation through an SKAnimCtl created in Awake,
 * defaulting to a skeleton on the same object. The PlayAnimation overloads all end in one that
 * refuses a null controller or an animation name equal to the controller's current one, and
 * returns whether it started playback. The SkAnim setter keeps the controller pointed at the same
 * skeleton, and the controller is destroyed along with the component.
 */
using System;
using Spine.Unity;
using UnityEngine;

public class SKBaseTrigger : TriggerObject
{
    public SkeletonAnimation skAnim;

    SKAnimCtl skAnimCtl;

    protected override void OnAwake()
    {
        base.OnAwake();
        if (skAnim == null)
        {
            skAnim = GetComponent<SkeletonAnimation>();
        }
        // Created even when skAnim is still null, so a skeleton assigned later through SkAnim
        // reaches this controller.
        skAnimCtl = new SKAnimCtl(skAnim);
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="animName"></param>
    public bool PlayAnimation(string animName, bool isLoop)
    {
        return PlayAnimation(skAnimCtl, animName, isLoop);
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    public bool PlayAnimation(string animName, bool isLoop, Action complete)
    {
        return PlayAnimation(skAnimCtl, animName, isLoop, complete);
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="skCtl">动画控制器</param>
    public bool PlayAnimation(SKAnimCtl skCtl, string animName, bool isLoop)
    {
        return PlayAnimation(skCtl, animName, isLoop, null);
    }
    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="skCtl"></param>
    /// <param name="animName"></param>
    /// <param name="complete"></param>
    /// <returns></returns>
    public bool PlayAnimation(SKAnimCtl skCtl, string animName, bool isLoop, Action complete)
    {
        if (skCtl == null) return false;
        // E.g. asking for "idle" while "idle" is current returns false, and the complete callback
        // is never stored.
        if (skCtl.AnimationName != null && skCtl.AnimationName.Equals(animName))
        {
            return false;
        }
        skCtl.PlayAnimation(animName, isLoop, complete);
        return true;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (skAnimCtl != null)
        {
            skAnimCtl.Destroy();
        }
    }

    public void ResetState()
    {
        // Pending calls and controller handlers are cleared first, and only then does TurnOff run.
        DeleteInvokes();
        if (skAnimCtl != null)
        {
            skAnimCtl.CleanHandle();
        }
        TurnOff();
    }

    public SkeletonAnimation SkAnim
    {
        get
        {
            return skAnim;
        }

        set
        {
            skAnim = value;
            if (skAnimCtl != null)
            {
                skAnimCtl.SkAnim = value;
            }
        }
    }

    public SKAnimCtl SkAnimCtl
    {
        get
        {
            return skAnimCtl;
        }
    }
}
