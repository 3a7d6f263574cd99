/*
 * Runs at most one switch effect at a time through a single static slot, which the effect's
 * completion callback clears before the caller's handler runs. A request made while an effect runs
 * is dropped unless it is strong, in which case the current effect is cleaned first. LevelEntered
 * fades from dark to light and, if the twirl is on, spins it from 180 to 360 degrees and then
 * turns it off.
 */
using System;
using UnityEngine;

public class EffectManager
{
    static BaseSwitchEffect currentEffect = null;

    public static void Play(BaseSwitchEffect effect, Action finishHandle)
    {
        Play(effect, false, finishHandle);
    }

    public static void Play(BaseSwitchEffect effect, bool strong, Action finishHandle)
    {
        if (IsRunning)
        {
            if (strong)
            {
                Clean();
            }
            else
            {
                // Dropped requests never call their finish handler.
                return;
            }
        }

        currentEffect = effect;
        currentEffect.PlayEffect(() =>
        {
            currentEffect = null;
            if (finishHandle != null)
            {
                finishHandle();
            }
        });
    }

    public static void Clean()
    {
        if (currentEffect != null)
        {
            currentEffect.CleanEffect();
        }
    }

    public static bool IsRunning
    {
        get { return currentEffect != null; }
    }

    public static void LevelEntered()
    {
        if (ObjectControl.instance != null)
        {
            DarkToLight();
            if (ObjectControl.instance.IsTwirlEnable())
            {
                ObjectControl.instance.ShowTwirlEffect(180f, 360f, () =>
                {
                    ObjectControl.instance.CloseTwirl();
                });
            }
        }
    }

    public static void DarkToLight()
    {
        if (ObjectControl.instance != null)
        {
            ObjectControl.instance.ShowSceneSwitchEffect(0.35f, false, true, null);
        }
    }

}
