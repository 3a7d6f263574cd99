/*
 * Keeps GameE3A's puzzle but caches each item's IsShow flag in CacheData.h4ACacheData, reusing the
 * existing list. On restore it reads that cache, or initIndexs when no cache exists.
 */
using UnityEngine;

public class GameH4A : GameE3A {
	protected override void OnSaveCacheData ()
	{
		if (CacheData.h4ACacheData == null) {
			CacheData.h4ACacheData = new System.Collections.Generic.List<bool> ();
		} else {
			CacheData.h4ACacheData.Clear ();
		}
		for (int i = 0; i < items.Length; i++) {
			var item = items [i];
			CacheData.h4ACacheData.Add (item.IsShow);
		}
	}

	protected override void OnRevertCacheData ()
	{
		if (CacheData.h4ACacheData != null) {
			ChangeItemsDir (CacheData.h4ACacheData);
		} else {
			ChangeItemsDir (initIndexs);
		}
	}
}
