/*
 * Clock puzzle: the hand positions are restored from the cache or from initIndexs. The game
 * unlocks when D1ADragControl reports a released time equal to answers.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameD1A : BaseMiniGame
{
    public D1ADragControl dragControl;

    public List<int> initIndexs;
    public List<int> answers;

    protected override void OnRevertCacheData()
    {
        base.OnRevertCacheData();

        // A cached time takes priority over the inspector's initial time.
        List<int> idx = CacheData.d1ACacheData != null ? CacheData.d1ACacheData : initIndexs;

        // Once unlocked, the clock shows the answer and dragging is disabled.
        if (isUnlock)
        {
            idx = answers;
            dragControl.gameObject.SetActive(false);
        }

        // Index 0 is the hour and index 1 is the minutes.
        dragControl.UpdateClock(idx[0], idx[1]);
    }

    protected override void OnSaveCacheData()
    {
        base.OnSaveCacheData();

        if (CacheData.d1ACacheData == null)
        {
            CacheData.d1ACacheData = new List<int>();
        }
        else
        {
            CacheData.d1ACacheData.Clear();
        }

        // Saves the hour already normalized to 0..11, not the raw turn-accumulated hour.
        CacheData.d1ACacheData.Add(dragControl.CurrentHour);
        CacheData.d1ACacheData.Add(dragControl.CurrentMinutes);
    }

    public void CheckUnlock(int hour, int minutes)
    {
        if (answers[0] == hour && answers[1] == minutes)
        {
            UnLock();
        }
    }

    override protected void BeUnlock()
    {
        base.BeUnlock();


        dragControl.gameObject.SetActive(false);
    }
}
