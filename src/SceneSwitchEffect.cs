/*
 * Switch effect that fades the screen to dark (toDark) or from dark to light over effectDuration
 * seconds, through EgoManager's screen fade: the same fade that GotoLevel darkens before a level
 * change, so EffectManager.LevelEntered brings the new level to light.
 */
using System;

public class SceneSwitchEffect : BaseSwitchEffect
{
	public float effectDuration = 0.5f;
	public bool toDark = true;

	public override void PlayEffect(Action finish)
	{
		base.PlayEffect(finish);
		if (toDark)
		{
			EgoManager.Current.LightToDark(effectDuration, EffectFinished);
		}
		else
		{
			EgoManager.Current.DarkToLight(effectDuration, EffectFinished);
		}
	}

	public override void CleanEffect()
	{
		base.CleanEffect();
		EgoManager.Current.StopDarkEffect();
	}
}
