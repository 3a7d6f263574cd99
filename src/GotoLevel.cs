/*
 * Trigger that sends the game to the configured level, optionally after fading to dark for
 * effectDuration seconds, in which case the fade callback turns the trigger off before changing
 * level.
 */
using UnityEngine;

public class GotoLevel : TriggerObject
{
	[Header("属性")]
	[Level]
	public string level;
	public bool useEffect = true;
	public float effectDuration = 0.5f;

	protected override void TurnOnHandle ()
	{
		base.TurnOnHandle ();
		if(useEffect)
		{
			EgoManager.Current.LightToDark(effectDuration,FadeOut);
		}
		else
		{
			Change();
		}
	}

	public void FadeOut()
	{
		TurnOff ();
		Change ();
	}

	private void Change()
	{
		OnChangeHandle ();
	}

	protected virtual void OnChangeHandle ()
	{	
		if(!string.IsNullOrEmpty(level))
		{
			EgoManager.Current.GotoLevel(level);
		}
	}
}
