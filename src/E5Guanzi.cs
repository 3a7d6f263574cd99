/*
 * Counts clicks only while game unlockGameId is still locked and no animation is running. The
 * click that brings the count to unlockIndex unlocks that game, and every other click plays the
 * animation and a sound.
 */
using UnityEngine;

public class E5Guanzi : BaseObject {

    public SequenceSKAnimTrigger skAnimTrigger;
    public int unlockIndex;
    public GameId unlockGameId;

    private int index;

    public void ClickGuanzi()
    {
        if (UserData.GameIsUnLock(unlockGameId)) return;
        if (this.skAnimTrigger.IsTurnOn) return;

        index++;
        if(index == this.unlockIndex)
        {
            UserData.UnlockGame(unlockGameId);
        }else
        {
            this.skAnimTrigger.TurnOn();
            AudioSystem.PlayAudioWith(AudioId.E5ClickGuanzi);
        }
    }
}
