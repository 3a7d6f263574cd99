/*
 * Tweens the angle of the camera's twirl image effect from fromAngle to toAngle.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class TweenTwirl : UITweener
{
	public Twirl twirlEffect;
	public float fromAngle = 0;
	public float toAngle = 360;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (twirlEffect != null)
		{
			twirlEffect.angle = Mathf.Lerp(fromAngle, toAngle, factor);
		}
	}
}
