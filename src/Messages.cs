/*
 * Returns to the main menu behind a fade: to dark first, then swap the UI, then back to light.
 */
using UnityEngine;

public class Messages :BaseObject
{
	public float darkDuration = .5f;
	public void GotoMainScene()
	{
		EgoManager.Current.LightToDark (darkDuration, BackToMainScene);
	}

	private void BackToMainScene()
	{
		EgoManager.Current.GotoMainScene ();
		EgoManager.Current.DarkToLight (darkDuration);
	}
}
