/*
 * Tile puzzle: each ItemD7A cycles through icons when clicked and asks upward for CheckUnlock.
 * When every item's index matches the answer at the same position, the game unlocks and item input
 * turns off. Indices round-trip through CacheData.d7ACacheData.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameD7A : BaseMiniGame
{
    public ItemD7A[] items;

    public List<int> initIndexs;
    public List<int> answers;

    private void CheckUnlock()
    {
        // answers must have at least as many entries as items. The first mismatch leaves the
        // puzzle locked.
        for (int i = 0; i < items.Length; i++)
        {
            ItemD7A item = items[i];
            int answer = answers[i];

            if (item.Index != answer)
            {
                return;
            }
        }

        UnLock();
		// Locks the items so a solved puzzle cannot be changed.
		SetControlEnable(items, false);
    }

    protected override void OnSaveCacheData()
    {
        base.OnSaveCacheData();

        // Reuses the list once it exists, clearing it so saved entries match the item count.
        if (CacheData.d7ACacheData == null)
        {
            CacheData.d7ACacheData = new List<int>();
        }
        else
        {
            CacheData.d7ACacheData.Clear();
        }

        for (int i = 0; i < items.Length; i++)
        {
            ItemD7A item = items[i];
            
            CacheData.d7ACacheData.Add(item.Index);
        }
    }

    protected override void OnRevertCacheData()
    {
        base.OnRevertCacheData();

        if (CacheData.d7ACacheData != null)
        {
            ChangeItemsDir(CacheData.d7ACacheData);
        }
        else
        {
            ChangeItemsDir(initIndexs);
        }
    }

    protected void ChangeItemsDir(List<int> dirs)
    {
        for (int i = 0; i < items.Length; i++)
        {
            ItemD7A item = items[i];
            int index = dirs[i];
            // Passing init as true sets the icon without sound and closes its tweens.
            item.ChangeIndex(index, true);
        }
    }
}
