/*
 * Switch effect of the time machine: turns the level camera's twirl from fromAnger to toAnger
 * through ObjectControl's TweenTwirl and finishes when the tween does. The twirl stays on
 * afterwards, so EffectManager.LevelEntered can carry it on from 180 to 360 in the next level.
 */
using System;

public class TimeMechineEffect : BaseSwitchEffect
{
	public float fromAnger = 0;
	public float toAnger = 180;

	public override void PlayEffect(Action finish)
	{
		base.PlayEffect(finish);
		if (ObjectControl.instance == null)
		{
			EffectFinished();
			return;
		}
		ObjectControl.instance.ShowTwirlEffect(fromAnger, toAnger, EffectFinished);
	}
}
