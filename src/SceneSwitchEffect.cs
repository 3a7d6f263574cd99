/*
 * Switch effect that fades the screen to dark (toDark) or from dark to light over effectDuration
 * seconds, through a CameraFade on the same object (added when missing).
 */
using System;
using UnityEngine;

public class SceneSwitchEffect : BaseSwitchEffect
{
	public float effectDuration = 0.5f;
	public bool toDark = true;

	private CameraFade fade;

	public override void PlayEffect(Action finish)
	{
		base.PlayEffect(finish);
		if (toDark)
		{
			Fade.LightToDark(effectDuration, EffectFinished);
		}
		else
		{
			Fade.DarkToLight(effectDuration, EffectFinished);
		}
	}

	public override void CleanEffect()
	{
		base.CleanEffect();
		Fade.StopEffect();
	}

	private CameraFade Fade
	{
		get
		{
			if (fade == null)
			{
				fade = GetComponent<CameraFade>();
				if (fade == null)
				{
					fade = gameObject.AddComponent<CameraFade>();
				}
			}
			return fade;
		}
	}
}
