/*
 * Saves each item's Index into f0_1ACacheData and restores from it, or from initIndexs when
 * nothing is cached. Everything else comes from GameD7A.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameF0_1A : GameD7A
{
    protected override void OnSaveCacheData()
    {
        if (CacheData.f0_1ACacheData == null)
        {
            CacheData.f0_1ACacheData = new List<int>();
        }
        else
        {
            CacheData.f0_1ACacheData.Clear();
        }

        for (int i = 0; i < items.Length; i++)
        {
            var item = items[i];
            CacheData.f0_1ACacheData.Add(item.Index);
        }
    }

    protected override void OnRevertCacheData()
    {
        if (CacheData.f0_1ACacheData != null)
        {
            ChangeItemsDir(CacheData.f0_1ACacheData);
        }
        else
        {
            ChangeItemsDir(initIndexs);
        }
    }
}
