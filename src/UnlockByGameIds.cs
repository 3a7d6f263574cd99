/*
 * Once all gameIds are unlocked, also unlocks unlockGameId unless it is GAME_NONE or already
 * unlocked, so repeated calls change nothing more.
 */
using UnityEngine;

public class UnlockByGameIds : UnlockCheck
{
    public GameId unlockGameId;

    protected override void Unlock()
    {
        base.Unlock();
        if (!unlockGameId.Equals(GameId.GAME_NONE))
        {
            if (!UserData.GameIsUnLock(unlockGameId))
            {
                UserData.UnlockGame(unlockGameId);
            }
        }
    }

}
