/*
 * A slider-code puzzle: each slider's step is restored from the cache or from initSteps, and saved
 * back in item order. CheckUnlock is reached through the sliders' SendMessageUpwards and unlocks
 * when every slider matches its entry in answers. The sliders are then locked.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameF4A : BaseMiniGame 
{
    public ItemF4A[] items;
    public List<int> initSteps;
    public int[] answers;

    protected override void OnRevertCacheData()
    {
        base.OnRevertCacheData();
        // The cached list is used as it is, so it and initSteps each need at least one entry per
        // item.
        List<int> _useSteps = CacheData.f4ACacheData!=null?CacheData.f4ACacheData:initSteps;
        for (int p = 0; p < items.Length; p++)
        {
            ItemF4A _item = items[p];
            _item.ChangeIndex(_useSteps[p]);
        }
    }

    protected override void OnSaveCacheData()
    {
        base.OnSaveCacheData();
        if (CacheData.f4ACacheData == null)
        {
            CacheData.f4ACacheData = new List<int>();
        }
        else
        {
            CacheData.f4ACacheData.Clear();
        }

        for (int p = 0; p < items.Length; p++)
        {
            ItemF4A _item = items[p];
            CacheData.f4ACacheData.Add(_item.CurrentStep);
        }
    }

    void CheckUnlock()
    {
        for (int p = 0; p < items.Length; p++)
        {
            ItemF4A _item = items[p];
            int _asw = answers[p];
            // A single mismatched slider keeps the puzzle locked.
            if (_item.CurrentStep != _asw)
            {
                return;
            }
        }

        UnLock();
    }

    protected override void BeUnlock()
    {
        base.BeUnlock();
        SetControlEnable(items, false);
    }
}
