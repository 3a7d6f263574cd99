/*
 * Dial puzzle in which each GameItemTruth is set from a list of step values, and the game unlocks
 * when every dial's CurrentIndex matches its answer. While locked, restore uses the cached steps,
 * or initIndexs when nothing is cached. Once unlocked it uses the answers themselves and disables
 * the dials. Save records each dial's current index.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameTruth : BaseMiniGame {
	public GameItemTruth[] items;
	public List<int> initIndexs;
	public List<int> answers;

	void CheckUnlock()
	{
        for (int i = 0; i < items.Length; i++) {
            var item = items[i];
            var answer = answers[i];
            if (item.CurrentIndex != answer) {
                return;
            }
        }
        UnLock();
        SetControlEnable(items, false);
	}

	protected override void OnRevertCacheData ()
	{
		base.OnRevertCacheData ();
		List<int> datas = null;
		if (!isUnlock) {
			// After the first save, the cache takes priority over initIndexs.
			datas = CacheData.truthCacheData != null ? CacheData.truthCacheData : initIndexs;
		} else {
            //直接解锁
            datas = answers;
			SetControlEnable (items, false);
		}
		ChangeItemsDir (datas);
	}

	protected override void OnSaveCacheData ()
	{
		base.OnSaveCacheData ();
		if (CacheData.truthCacheData == null) {
			CacheData.truthCacheData = new List<int> ();
		} else {
			CacheData.truthCacheData.Clear ();
		}
		for (int i = 0; i < items.Length; i++) {
			var item = items [i];
			CacheData.truthCacheData.Add (item.CurrentIndex);
		}
	}

	protected void ChangeItemsDir(List<int> list)
	{
		for (int i = 0; i < items.Length; i++) {
			var item = items [i];
			// Setting a dial without a tween closes its tweens and plays no sound; the list needs
			// one entry per item.
			item.ChangeAnger (list [i], false);
		}
	}
}
