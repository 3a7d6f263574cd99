/*
 * Listens for UserData unlock events while enabled and calls the Unlock hook when every game in
 * gameIds is unlocked. It checks once on each enable and again whenever a listed game is unlocked,
 * so Unlock can run many times and subclasses must tolerate repeats.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class UnlockCheck : BaseObject
{
    public List<GameId> gameIds;

    protected override void OnEnable()
    {
        base.OnEnable();
        UserData.On_UnlockGame += OnUnlockGame;
        CheckAllUnlock();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UserData.On_UnlockGame -= OnUnlockGame;
    }

    private void OnUnlockGame(GameId id)
    {
        if (gameIds.IndexOf(id) != -1)
        {
            CheckAllUnlock();
        }
    }

    protected virtual void CheckAllUnlock()
    {
        if (IsAllUnlock())
        {
            Unlock();
        }
    }

    protected bool IsAllUnlock()
    {
        foreach (GameId id in gameIds)
        {
            if (!UserData.GameIsUnLock(id))
            {
                return false;
            }
        }
        // An empty list counts as all unlocked.
        return true;
    }


    protected virtual void Unlock()
    {

    }

}
