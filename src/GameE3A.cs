/*
 * Mini-game of toggleable items that unlocks when each item's shown state equals the answer at the
 * same position. It saves those states to the shared cache and restores them, falling back to
 * initIndexs when nothing is cached.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameE3A : BaseMiniGame {

    public ItemE3A[] items;
    public List<bool> initIndexs;
    public List<bool> answers;

    /// <summary>
    /// Reached through SendMessageUpwards from items after each toggle; answers and dirs must have
    /// at least as many entries as items.
    /// </summary>
    private void CheckUnlock()
    {
        for (int i = 0; i < items.Length; i++)
        {
            var item = items[i];
            var answer = answers[i];

            if (item.IsShow != answer)
            {
                return;
            }
        }

        UnLock();
        // After solving, items are disabled, and ItemE3A ignores clicks while disabled, so the
        // pattern stays fixed.
        SetControlEnable(items, false);
    }

    protected override void OnSaveCacheData()
    {
        base.OnSaveCacheData();
        if(CacheData.e3ACacheData == null)
        {
            CacheData.e3ACacheData = new List<bool>();
        }
        else
        {
            CacheData.e3ACacheData.Clear();
        }

        for (int i = 0; i < items.Length; i++)
        {
            var item = items[i];
            CacheData.e3ACacheData.Add(item.IsShow);
        }
    }

    protected override void OnRevertCacheData()
    {
        base.OnRevertCacheData();

        if (CacheData.e3ACacheData != null)
        {
            ChangeItemsDir(CacheData.e3ACacheData);
        }else
        {
            ChangeItemsDir(initIndexs);
        }
    }

    protected void ChangeItemsDir(List<bool> dirs)
    {
        for (int i = 0; i < items.Length; i++)
        {
            var item = items[i];
            var dir = dirs[i];
            // Passing false applies the state with no tween and no sound.
            item.ChangeShow(dir, false);
        }
    }
}
