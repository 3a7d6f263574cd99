/*
 * Saves and restores item positions for a GameC4A variant under its own cache field. Once
 * unlocked, it shows the answer layout with controls disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameE7 : GameC4A
{
    protected override void OnRevertCacheData()
    {
        if (isUnlock)
        {
            SetControlEnable(this.items, false);
            ChangeItemsDir(this.answers);
        }else
        {
            var list = CacheData.e7CacheData != null ? CacheData.e7CacheData : initIndexs;
            ChangeItemsDir(list);
        }
    }

    protected override void OnSaveCacheData()
    {
        // Nothing is saved after unlocking, since restoring then uses answers instead of the
        // cache.
        if (isUnlock) return;
        if (CacheData.e7CacheData == null)
        {
            CacheData.e7CacheData = new List<int>();
        }
        else
        {
            CacheData.e7CacheData.Clear();
        }

        for (int i = 0; i < items.Length; i++)
        {
            var item = items[i];
            CacheData.e7CacheData.Add(item.CurrentIndex);
        }
    }
}
