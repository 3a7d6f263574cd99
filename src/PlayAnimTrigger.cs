/*
 * When turned on, turns on its listed triggers depending on triggerType and on the first-play flag
 * that AnimationControll sets before turning it on.
 */
using UnityEngine;

public class PlayAnimTrigger : AnimTrigger
{
    public TriggerObject[] triggers;
    public TriggerType triggerType = TriggerType.both;

    protected override void OnAwake()
    {
        base.OnAwake();
        multiTurnOn = multiTurnOff = true;
    }
    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        // E.g. onlyFirstTime with isFirstTime false does nothing, exceptFirstTime fires only on
        // later plays, and both fires every time.
        switch (triggerType)
        {
            case TriggerType.onlyFirstTime:
                if (isFirstTime)
                {
                    DoTrigger();
                }
                break;
            case TriggerType.exceptFirstTime:
                if (!isFirstTime)
                {
                    DoTrigger();
                }
                break;
            default:
                DoTrigger();
                break;
        }
    }

    void DoTrigger()
    {
        EgoTool.TurnTriggers(triggers, true);
    }

    public enum TriggerType
    {
        /// <summary>
        /// 只有第一次解锁游戏时播放
        /// </summary>
        onlyFirstTime,
        /// <summary>
        /// 除了第一次解锁游戏,都播放,这个也是第二次播放
        /// </summary>
        exceptFirstTime,
        /// <summary>
        /// 没有区别
        /// </summary>
        both
    }
}
