/*
 * During Awake, copies the manager's development width and height onto fixRoot and flags it to
 * refresh at once; without a current EgoManager, fixRoot is left unchanged.
 */
using UnityEngine;

/// <summary>
/// NGUIRoot
/// </summary>
public class NGUIRoot : BaseObject
{
	public AutoFixUIRoot fixRoot;

	protected override void OnAwake ()
	{
		base.OnAwake ();

		if(EgoManager.Current == null)
		{
			return;
		}

		fixRoot.devWidth = EgoManager.Current.devWidth;

		fixRoot.devHeight = EgoManager.Current.devHeight;

		fixRoot.refreshRightNow = true;

	}


}
