/*
 * Saves and restores each inherited item's shown state in its own cache list, in item order, and
 * falls back to initIndexs when nothing is cached.
 */
using System.Collections.Generic;

public class GameF2B : GameE3A
{
    protected override void OnSaveCacheData()
    {
        if (CacheData.f2BCacheData == null)
        {
            CacheData.f2BCacheData = new List<bool>();
        }
        else
        {
            // Clearing rather than appending keeps exactly one entry per item across repeated
            // saves.
            CacheData.f2BCacheData.Clear();
        }

        for (int p = 0; p < items.Length; p++)
        {
            ItemE3A _item = items[p];
            CacheData.f2BCacheData.Add(_item.IsShow);
        }
    }

    protected override void OnRevertCacheData()
    {
        if (CacheData.f2BCacheData != null)
        {
            ChangeItemsDir(CacheData.f2BCacheData);
        }
        else
        {
            ChangeItemsDir(initIndexs);
        }
    }
}
