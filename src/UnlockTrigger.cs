/*
 * When turned on, sets gameId's unlock state to unlock, writing only when it differs, so it can
 * also relock a game.
 */
using UnityEngine;

public class UnlockTrigger : TriggerObject
{
    public GameId gameId;
    public bool unlock = true;
    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();

        if (UserData.GameIsUnLock(gameId) != unlock)
        {
            UserData.UnlockGame(gameId, unlock);
        }
    }
}
