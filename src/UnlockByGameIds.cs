using UnityEngine;

public class UnlockByGameIds : UnlockCheck
{
    public GameId unlockGameId;

    protected override void Unlock()
    {
        base.Unlock();
        if (!unlockGameId.Equals(GameId.GAME_NONE))
        {
            bool isunlock = UserData.GameIsUnLock(unlockGameId);
            if (!isunlock)
            {
                UserData.UnlockGame(unlockGameId);
            }
        }
    }

}
