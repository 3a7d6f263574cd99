/*
 * Plays the UITweeners on target (this object when unset) together: replayed from the start of a
 * direction, played on from where they are (PlayForward/PlayReverse), stopped, reset, or set back
 * to their beginning without playing.
 */
using UnityEngine;

public class PlayUITweens : BaseObject
{
	public GameObject target;

	private UITweener[] tweens;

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

	public void PlayForward()
	{
		PlayTweens(true, false);
	}

	public void PlayReverse()
	{
		PlayTweens(false, false);
	}

	public void CloseTweens()
	{
		foreach (UITweener tween in Tweens)
		{
			tween.enabled = false;
		}
	}

	public void ResetTweens()
	{
		foreach (UITweener tween in Tweens)
		{
			tween.ResetToBeginning();
		}
	}

	/// <summary>
	/// Puts every tween at factor 0 and shows that value, without playing.
	/// </summary>
	public void SetupToBeginning()
	{
		foreach (UITweener tween in Tweens)
		{
			tween.tweenFactor = 0;
			tween.Sample(0, false);
		}
	}

	public UITweener[] Tweens
	{
		get
		{
			if (tweens == null)
			{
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
