// Stand-in for NGUI's UIPlayTween: plays the tweens of one group on a target (and its children), enabling and disabling the target as set.
using AnimationOrTween;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	/// <summary>Object whose tweens play; this object when unset.</summary>
	public GameObject tweenTarget;
	public int tweenGroup = 0;
	/// <summary>Restart a tween that has stopped from the beginning of its direction.</summary>
	public bool resetIfDisabled = false;
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
	/// <summary>Deactivate the target once all its tweens have stopped after playing in this direction.</summary>
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
	public bool includeChildren = false;

	UITweener[] mTweens;

	void Start ()
	{
		if (tweenTarget == null) tweenTarget = gameObject;
	}

	void Update ()
	{
		if (disableWhenFinished == DisableCondition.DoNotDisable || mTweens == null) return;
		bool isFinished = true;
		bool properDirection = true;
		foreach (UITweener tw in mTweens)
		{
			if (tw == null || tw.tweenGroup != tweenGroup) continue;
			if (tw.enabled)
			{
				isFinished = false;
				break;
			}
			if ((int)tw.direction != (int)disableWhenFinished) properDirection = false;
		}
		if (!isFinished) return;
		mTweens = null;
		if (properDirection && tweenTarget != null) tweenTarget.SetActive(false);
	}

	public void Play (bool forward)
	{
		GameObject go = (tweenTarget == null) ? gameObject : tweenTarget;
		if (!go.activeInHierarchy)
		{
			if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
			go.SetActive(true);
		}

		mTweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
		if (mTweens.Length == 0)
		{
			if (disableWhenFinished != DisableCondition.DoNotDisable && tweenTarget != null) tweenTarget.SetActive(false);
			return;
		}
		foreach (UITweener tw in mTweens)
		{
			if (tw.tweenGroup != tweenGroup) continue;
			if (resetIfDisabled && !tw.enabled)
			{
				tw.Play(forward);
				tw.ResetToBeginning();
			}
			tw.Play(forward);
		}
	}
}
