/*
 * Rotary puzzle: each ItemE1A snaps to an angle and asks upward for CheckUnlock. The game unlocks
 * when every item's whole-degree angle equals the answer at the same position, and angles are
 * saved to and restored from CacheData.e1ACacheData.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameE1A : BaseMiniGame
{
    public ItemE1A[] items;

    public List<int> initIndexs;
    public List<int> answers;

    private void CheckUnlock()
    {
        for (int i = 0; i < items.Length; i++)
        {
            ItemE1A item = items[i];
            int answer = answers[i];

            // Compares the integer angle, already reduced modulo 360 by the item, so answers must
            // be in that form.
            if (item.CurrentIntAngle != answer)
            {
                return;
            }
        }

        UnLock();
        SetControlEnable(items, false);
    }

    protected override void OnRevertCacheData()
    {
        base.OnRevertCacheData();

        // Falls back to initIndexs when no angles have been cached.
        List<int> indexs = CacheData.e1ACacheData != null ? CacheData.e1ACacheData : initIndexs;

        ChangeItemsDir(indexs);
    }

    protected override void OnSaveCacheData()
    {
        base.OnSaveCacheData();

        if (CacheData.e1ACacheData == null)
        {
            CacheData.e1ACacheData = new List<int>();
        }
        else
        {
            CacheData.e1ACacheData.Clear();
        }

        for (int i = 0; i < items.Length; i++)
        {
            ItemE1A item = items[i];
            CacheData.e1ACacheData.Add(item.CurrentIntAngle);
        }
    }

    protected void ChangeItemsDir(List<int> list)
    {
        for (int i = 0; i < items.Length; i++)
        {
            ItemE1A item = items[i];
            // Each list value is used as an angle in degrees.
            item.ChangeAngle(list[i]);
        }
    }
}
