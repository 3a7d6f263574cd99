/*
 * Plays an animation once the game named by gameId is unlocked. It checks at start, on each
 * re-enable after start, and whenever an unlock event for that same game arrives. The first play
 * is recorded in UserData and may be delayed, and later checks play with firstTime false.
 * Subclasses override PlayAnimation to do the actual work.
 */
using System;
using UnityEngine;

public class BaseAnimControl : BaseObject
{
    public GameId gameId;
    public AnimationId animId;
    public float delayPlayAnim;

    protected override void OnStart()
    {
        base.OnStart();
        CheckPlay();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        UserData.On_UnlockGame += OnUnlockGame;
        if (isStarted)
        {
            CheckPlay();
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UserData.On_UnlockGame -= OnUnlockGame;
    }

    void OnUnlockGame(GameId id)
    {
        if (id.Equals(gameId))
        {
            CheckPlay();
        }
    }

    void CheckPlay()
    {
        if (IsUnlock(gameId))
        {
            if (!UserData.IsAnimationPlayed(animId))//第一次播放
            {
                // The play is marked as done before any delay, so a check that runs during the
                // delay takes the already-played branch and does not replay it as a first time.
                UserData.AnimationPlayed(animId);
                if (delayPlayAnim > 0)
                {
                    Invoke("DelayPlayFirstAnimation", delayPlayAnim);
                }
                else
                {
                    DelayPlayFirstAnimation();
                }
            }
            else//已经播放过
            {
                PlayAnimation(false);
            }
        }
    }

    void DelayPlayFirstAnimation()
    {
        PlayAnimation(true);
    }

    protected bool IsUnlock(GameId gameId)
    {
        return UserData.GameIsUnLock(gameId);
    }
    /// <summary>
    /// 播放动画
    /// </summary>
    protected virtual void PlayAnimation(bool firstTime)
    {
    }
}
