/*
 * Mini game whose items each have a current index; it is solved when every item's index equals the
 * answers entry at the same position. Progress is saved to CacheData.c4ACacheData on disable and
 * restored on revert, with initIndexs as the fallback when no cache exists.
 */
using System.Collections.Generic;

public class GameC4A : BaseMiniGame
{
	public ItemC4A[] items;

	public List<int> initIndexs;
	public List<int> answers;

	private void CheckUnlock ()
	{
		for (int i = 0; i < items.Length; i++) {
			ItemC4A item = items [i];
			// answers and any list passed to ChangeItemsDir need at least items.Length entries,
			// matched to items by position.
			int index = answers [i];
			if (item.CurrentIndex != index) {
				return;
			}
		}
		UnLock ();
		SetControlEnable (items, false);
	}

	protected override void OnRevertCacheData ()
	{
		base.OnRevertCacheData ();
		List<int> listDir = (CacheData.c4ACacheData != null) ? CacheData.c4ACacheData : initIndexs;
		ChangeItemsDir (listDir);
	}

	protected override void OnSaveCacheData ()
	{
		base.OnSaveCacheData ();
		if (CacheData.c4ACacheData == null) {
			CacheData.c4ACacheData = new List<int> ();
		} else {
			CacheData.c4ACacheData.Clear ();
		}
		for (int i = 0; i < items.Length; i++) {
			ItemC4A item = items [i];
			CacheData.c4ACacheData.Add (item.CurrentIndex);
		}
	}

	protected void ChangeItemsDir (List<int> list)
	{
		for (int i = 0; i < items.Length; i++) {
			ItemC4A item = items [i];
			item.ChangeAnger (list [i], false);
		}
	}
}
