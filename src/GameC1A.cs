/*
 * Mini game variant built on GameE3A. On save it caches each item's IsShow flag in
 * CacheData.c1ACacheData; on revert it restores those flags, or initIndexs when no cache exists.
 * Each revert also picks a random Cfg and uses its answer list as the target answers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameC1A : GameE3A
{
	[Serializable]
	public class Cfg
	{
		public List<bool> answer;
	}

	public Cfg[] cfgs;
	public int gameIndex;

	protected override void OnSaveCacheData ()
	{
		if (CacheData.c1ACacheData == null) {
			CacheData.c1ACacheData = new List<bool> ();
		} else {
			CacheData.c1ACacheData.Clear ();
		}
		for (int i = 0; i < items.Length; i++) {
			ItemE3A item = items[i];
			CacheData.c1ACacheData.Add (item.IsShow);
		}
	}

	protected override void OnRevertCacheData ()
	{
		if (CacheData.c1ACacheData != null) {
			ChangeItemsDir (CacheData.c1ACacheData);
		} else {
			ChangeItemsDir (initIndexs);
		}

		int index = Ego.GetRandomGameIndex (0, cfgs.Length);
		Cfg cfg = cfgs[index];
		answers = cfg.answer;
		Debug.Log ("随机到的索引：" + index);
	}

	[ContextMenu("FakeShowCfg")]
	private void FakeShowCfg(){
		if (Application.isPlaying) {
			Cfg cfg = cfgs [gameIndex];
			ChangeItemsDir (cfg.answer);
		}
	}
}
