/*
 * Full-screen fade: drives the alpha of the UIWidget on this object from dark (1) to light (0) or
 * back over a given time, in real time so a paused game still fades, and calls the given Action
 * once the fade is done. A new fade replaces the running one without calling its Action; StopEffect
 * drops the fade and leaves the screen light.
 */
using System;
using UnityEngine;

public class CameraFade : BaseObject
{
	private UIWidget widget;
	private float fromAlpha;
	private float toAlpha;
	private float duration;
	private float elapsed;
	private bool running = false;
	private Action completeHandle;

	public void DarkToLight(float time, Action complete)
	{
		Fade(1f, 0f, time, complete);
	}

	public void LightToDark(float time, Action complete)
	{
		Fade(0f, 1f, time, complete);
	}

	public void StopEffect()
	{
		running = false;
		completeHandle = null;
		SetAlpha(0f);
	}

	private void Fade(float from, float to, float time, Action complete)
	{
		fromAlpha = from;
		toAlpha = to;
		duration = time;
		elapsed = 0f;
		completeHandle = complete;
		running = true;
		SetAlpha(from);
		// A zero time ends at once instead of waiting for the next frame.
		if (time <= 0f)
		{
			Finish();
		}
	}

	void Update()
	{
		if (!running)
		{
			return;
		}
		elapsed += Time.unscaledDeltaTime;
		if (elapsed >= duration)
		{
			Finish();
		}
		else
		{
			SetAlpha(Mathf.Lerp(fromAlpha, toAlpha, elapsed / duration));
		}
	}

	private void Finish()
	{
		running = false;
		SetAlpha(toAlpha);
		Action complete = completeHandle;
		completeHandle = null;
		if (complete != null)
		{
			complete();
		}
	}

	private void SetAlpha(float alpha)
	{
		if (widget == null)
		{
			widget = GetComponent<UIWidget>();
		}
		if (widget != null)
		{
			widget.alpha = alpha;
		}
	}
}
