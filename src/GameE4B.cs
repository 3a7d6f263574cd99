/*
 * Sequence mini-game: each clicked item plays its sound and line animation and appends its index
 * plus one as a tone. The tones played so far must match the start of answers, or the list is
 * cleared. A full-length match unlocks.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameE4B : BaseMiniGame {

    public AudioId[] audioList;

    private List<int> musicList = new List<int>();
    public List<int> answers;
    public SKAnimTrigger[] bugAnimTriggers;

    private int clickCount;

    void OnItemClick(ItemE4B item)
    {
        if (this.isUnlock) return;

        this.clickCount++;
        var index = item.index;
        // clickCount is increased first, so with three triggers the clicks use triggers 1, 2, 0, 1
        // and so on.
        var count = clickCount % this.bugAnimTriggers.Length;
        var bugTrigger = this.bugAnimTriggers[count];
        bugTrigger.TurnOn();

        var audio = this.audioList[index];
        AudioSystem.PlayAudioWith(audio);

        item.PlayLineAnim();

        var tone = index + 1;
        Debug.Log("当前弹奏:" + tone);
        musicList.Add(tone);

        // Compares only as many tones as have been played. Example: with answers 1,2,3, playing 1
        // then 3 fails at the second tone and the attempt restarts from empty.
        var pass = true;
        for(int i = 0; i < musicList.Count; i++)
        {
            var cTone = musicList[i];
            var aTone = answers[i];

            if (cTone != aTone)
            {
                pass = false;
                break;
            }
        }

        if(!pass)
        {
            musicList.Clear();
        }else
        {
            CheckUnlock();
        }
    }

    void CheckUnlock()
    {
        if (musicList.Count != answers.Count)
        {
            return;
        }

        for(int i = 0; i < answers.Count; i++)
        {
            var cTone = musicList[i];
            var aTone = answers[i];

            if (cTone != aTone)
            {
                return;
            }
        }

        UnLock();
    }
}
