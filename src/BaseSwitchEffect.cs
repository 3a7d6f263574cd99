/*
 * Base of the screen switch effects that EffectManager runs one at a time. PlayEffect keeps the
 * finish Action for EffectFinished to call once; CleanEffect drops it, so an effect that was
 * replaced never reports.
 */
using System;

public class BaseSwitchEffect : BaseObject
{
	private Action finishHandle;

	public virtual void PlayEffect(Action finish)
	{
		finishHandle = finish;
	}

	public virtual void CleanEffect()
	{
		finishHandle = null;
	}

	protected void EffectFinished()
	{
		Action finish = finishHandle;
		finishHandle = null;
		if (finish != null)
		{
			finish();
		}
	}
}
