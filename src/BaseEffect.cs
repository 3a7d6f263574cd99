/*
 * Show/hide effect made of the UITweeners on target: Play(true) shows target and replays its tweens
 * forward, Play(false) replays them in reverse and hides target at the end. On_FinishedHandle is
 * raised once every tween has stopped (at once when target has none).
 */

public class BaseEffect : PlayUITweens
{
	public delegate void FinishedHandle();
	public event FinishedHandle On_FinishedHandle;

	private bool playing = false;
	private bool forward;

	public void Play(bool forward)
	{
		this.forward = forward;
		playing = true;
		if (target == null)
		{
			target = gameObject;
		}
		target.SetActive(true);
		PlayTweens(forward);
		CheckFinished();
	}

	void Update()
	{
		CheckFinished();
	}

	private void CheckFinished()
	{
		if (!playing)
		{
			return;
		}
		foreach (UITweener tween in Tweens)
		{
			if (tween.enabled)
			{
				return;
			}
		}
		playing = false;
		if (!forward)
		{
			target.SetActive(false);
		}
		if (On_FinishedHandle != null)
		{
			On_FinishedHandle();
		}
	}
}
