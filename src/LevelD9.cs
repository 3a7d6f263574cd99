/*
 * Mutes the background music on request and unmutes it when this object is disabled. Both calls
 * are skipped if there is no current manager.
 */
using UnityEngine;

public class LevelD9 : BaseObject
{
	public void MuteBgm()
	{
		if (EgoManager.Current != null)
		{
			EgoManager.Current.MuteBgm(true);
		}
	}

	override protected void OnDisable()
    {
        base.OnDisable();

		if (EgoManager.Current != null)
		{
			EgoManager.Current.MuteBgm(false);
		}
    }
}
