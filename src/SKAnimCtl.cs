/*
 * Wraps a Spine SkeletonAnimation so callers can play animations and get one completion callback,
 * plus a completion event, for the animation they last started. PlayAnimation and SetAnimation
 * store the callback and the animation name and subscribe PlayComplete to the state's Complete
 * event, and completions of any other animation name are ignored. Swapping the SkeletonAnimation
 * unsubscribes from the old state, and the next play subscribes to the new one.
 */
using UnityEngine;
using System;
using Spine;
using Spine.Unity;

public class SKAnimCtl
{
	private SkeletonAnimation skAnim;
	private Action completeHandle = null;
    private string currentAnimName;
    public delegate void PlayCompleteHandle(TrackEntry track);

    public event PlayCompleteHandle On_PlayCompleteHandle;

    public SKAnimCtl(SkeletonAnimation skAnim)
	{
        this.skAnim = skAnim;
	}


    public void Reset()
    {
        Reset(null);
    }

    public void Reset(SkeletonDataAsset asset)
    {
        if (asset != null)
        {
            skAnim.skeletonDataAsset = asset;
        }
        skAnim.Initialize(true);
    }
    

    #region 动画
	public void AddEventHandle(AnimationState.TrackEntryEventDelegate handle)
	{
		if (skAnim != null && skAnim.state != null)
		{
			skAnim.state.Event += handle;
		}
	}

	public void RemoveEventHandle(AnimationState.TrackEntryEventDelegate handle)
	{
		if (skAnim != null && skAnim.state != null)
		{
			skAnim.state.Event -= handle;
		}
	}

    public void PlayAnimation(string animName, bool isLoop)
    {
		PlayAnimation (animName, isLoop, null);
    }

    //播放动画
	public void PlayAnimation(string animName, bool isLoop, Action complete)
    {
        // Each play replaces the previous completion callback, so only the latest caller is
        // notified.
        completeHandle = complete;

        currentAnimName = animName;
        //动画是否循环
        skAnim.loop = isLoop;
        //播放动画
        skAnim.AnimationName = animName;

        AddCompleteHandle();
    }

	//立即执行完
	public void UpdateImmediately()
	{
		// Running Update and LateUpdate now applies the new animation's pose this frame instead of
		// on the next one.
		skAnim.Update ();
		skAnim.LateUpdate ();
	}

    public void SetAnimation(int trackIndex, string animName, bool isLoop, Action complete)
    {
		completeHandle = complete;
        currentAnimName = animName;
        skAnim.state.SetAnimation(trackIndex, animName, isLoop);
        AddCompleteHandle();
    }

    public void AddAnimation(int trackIndex, string animName, bool isLoop, float delay)
    {
        // Queued animations do not change the tracked name, so their completion is ignored unless
        // the name matches the last played one.
        skAnim.state.AddAnimation(trackIndex, animName, isLoop, delay);
    }

    public void ClearTrack(int trackIndex)
    {
        skAnim.state.ClearTrack(trackIndex);
    }

    public void ClearTracks()
    {
        skAnim.state.ClearTracks();
    }

    private void AddCompleteHandle()
    {
        // Removing first keeps the handler subscribed only once, so repeated plays do not call it
        // several times.
        RemoveCompleteHandle();
        if (skAnim != null && skAnim.state != null)
        {
            skAnim.state.Complete += PlayComplete;
        }
    }

    private void RemoveCompleteHandle()
    {
        if (skAnim != null && skAnim.state != null)
        {
            skAnim.state.Complete -= PlayComplete;
        }
    }

    private void PlayComplete(TrackEntry track)
    {
        // Matching is by animation name, so a completion on any track with the same name also
        // triggers the handlers.
        if (!currentAnimName.Equals(track.Animation.Name))
            return;

        if (completeHandle != null)
        {
            completeHandle();
        }
        if (On_PlayCompleteHandle != null)
        {
            On_PlayCompleteHandle(track);
        }
    }
	#endregion

    public string AnimationName
    {
        get
        {
            return skAnim.AnimationName;
        }
    }

    public SkeletonAnimation SkAnim
    {
        get
        {
            return skAnim;
        }
        set
        {
            if (skAnim != value)
            {
                RemoveCompleteHandle();
                skAnim = value;
            }
        }
    }

	public void CleanHandle()
	{
		completeHandle = null;
	}

    public void Destroy()
    {
        On_PlayCompleteHandle = null;
    }
}
