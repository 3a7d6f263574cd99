/*
 * Makes an SKAnimTrigger into a sequence: each turn-on takes the next pair from turnOnAnims and
 * turnOffAnims, records it as PlayIndex and advances. Past the end it wraps to 0 with loopPlay, or
 * otherwise keeps replaying the last entry.
 */
using System;
using Spine.Unity;
using UnityEngine;

public class SequenceSKAnimTrigger : SKAnimTrigger
{
    [Header("SequenceSKAnimTrigger")]
    public int startIndex;
    [SpineAnimation("", "skAnim")]
    public string[] turnOnAnims;
    [SpineAnimation("", "skAnim")]
    public string[] turnOffAnims;
    int index;
    int playIndex;

    [Tooltip("是否循环播放")]
    public bool loopPlay = true;

    protected override void OnAwake()
    {
        base.OnAwake();
        index = startIndex;
    }

    protected override void TurnOnHandle()
    {
        // With no turn-on animations the base handler is skipped entirely.
        if (turnOnAnims.Length <= 0) return;
        if (index > turnOnAnims.Length - 1)
        {
            index = loopPlay ? 0 : turnOnAnims.Length - 1;
        }
        playIndex = index;
        turnOn = turnOnAnims[index];
        if (turnOffAnims.Length > 0)
        {
            // A non-empty turnOffAnims must be at least as long as turnOnAnims, because both are
            // read with the same index.
            turnOff = turnOffAnims[index];
        }
        base.TurnOnHandle();
        index++;
    }

    public int Index
    {
        get
        {
            return index;
        }
        set
        {
            index = value;
        }
    }

    public int PlayIndex
    {
        get
        {
            return playIndex;
        }
    }
}
