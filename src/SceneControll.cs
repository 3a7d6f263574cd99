/*
 * Switches GUIControl to sceneName when Show is called, first starting the manager's half-second
 * dark-to-light effect if useEffect is set.
 */
using UnityEngine;

/// <summary>
/// SceneController
/// 对按钮按下事件的处理
/// 切换场景
/// </summary>
public class SceneControll : BaseObject
{
	public ScreenName sceneName;

	public bool useEffect = true;

	private float effectDuration = 0.5f;

	public void Show ()
	{

		CheckUseEffect();

		Change ();
	}

	private void CheckUseEffect ()
	{

		if(useEffect)
		{

			// Requires EgoManager.Current to exist whenever useEffect is true.
			EgoManager.Current.DarkToLight(effectDuration);

		}

	}

	private void Change ()
	{
		GUIControl.ChangeSceneUI (sceneName);
		
	}
}
