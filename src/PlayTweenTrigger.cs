/*
 * Controls the NGUI UITweener components on a target object: turning on replays them forward from
 * the start, and turning off disables them. The tween list is found on the first use of Tweens and
 * cached, so tweeners added after that are not seen.
 */
using UnityEngine;

public class PlayTweenTrigger : TriggerObject
{
    public GameObject target;

    UITweener[] tweens;

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        PlayTweens(true);
    }

    protected override void TurnOffHandle()
    {
        base.TurnOffHandle();
        CloseTweens();
    }
    public void SetupToEnd()
    {
        foreach (UITweener tween in Tweens)
        {
            // A factor of 1 puts each tween at its end state.
            tween.tweenFactor = 1;
        }
    }

    public void PlayTweens()
    {
        PlayTweens(true);
    }
    public void PlayTweens(bool forward)
    {
        PlayTweens(forward, true);
    }

    public void PlayTweens(bool forward, bool reset)
    {
        foreach (UITweener tween in Tweens)
        {
            EgoTool.ReplayUITweener(tween, forward, reset);
        }
    }

    public void ToggleTweens(bool reset)
    {
        foreach (UITweener tween in Tweens)
        {
            // With reset, each tween goes back to its start before its direction is toggled.
            if (reset)
            {
                tween.ResetToBeginning();
            }
            tween.Toggle();
        }
    }

    public void CloseTweens()
    {
        foreach (var item in Tweens)
        {
            item.enabled = false;
        }
    }

    public UITweener[] Tweens
    {
        get
        {
            if (tweens == null)
            {
                // An unset target falls back to this object, and that choice is kept.
                if (target == null)
                {
                    target = gameObject;
                }
                tweens = target.GetComponents<UITweener>();
            }
            return tweens;
        }
    }
}
