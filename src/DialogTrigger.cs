/*
 * Drives a talking character. It hands its Spine animation lists and flags to a
 * SequenceSKAnimTrigger, and each StartTalkAnim advances that sequence and shows the dialog line
 * matching the index just played. TalkFinish closes the dialog after the per-line delay plus four
 * seconds, and disabling closes it at once. talkHandles and talkFinishHandles run at the start and
 * end of a talk.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public class DialogTrigger : BaseObject
{
    [Header("属性")]
    [SpineAnimation("", "skAnim")]
    public string[] turnOnAnims;
    [SpineAnimation("", "skAnim")]
    public string[] turnOffAnims;
    public SequenceSKAnimTrigger animTrigger;
    public TalkId[] dialogs;
    public float[] closeDelays;
    public Transform dialogAnchor;
    public DialogUI.Direction direction = DialogUI.Direction.LEFT_TOP;
    public AudioId talkAudio = AudioId.None;
    public bool autoTurnOff = true;
    public bool loopPlay = true;
    public SkeletonAnimation skAnim;

    TalkId curDialog;
    float curCloseDelay;

    [HideInInspector]
    public List<EventDelegate> talkHandles = new List<EventDelegate>();
    [HideInInspector]
    public List<EventDelegate> talkFinishHandles = new List<EventDelegate>();

    protected override void OnAwake()
    {
        base.OnAwake();
        // Copied in Awake, so the sequence trigger uses this component's lists and flags in place
        // of its own settings.
        animTrigger.turnOnAnims = turnOnAnims;
        animTrigger.turnOffAnims = turnOffAnims;
        animTrigger.autoTurnOff = autoTurnOff;
        animTrigger.loopPlay = loopPlay;
        animTrigger.multiTurnOn = true;
    }

    protected override void OnStart()
    {
        base.OnStart();
        // Assigned through the SkAnim setter, so the animation controller that the trigger created
        // in its Awake gets the skeleton too.
        animTrigger.SkAnim = skAnim;
    }

    public void StartTalkAnim()
    {
        EventDelegate.Execute(talkHandles);
        // A pending close from an earlier TalkFinish is cancelled so it cannot close this new
        // line.
        CancelInvoke("CloseDialog");
        AudioSystem.PlayAudioWith(talkAudio);
        animTrigger.TurnOn();

        // Read after TurnOn, so this is the index just played. E.g. with three dialogs, index 3
        // logs an error and shows nothing.
        int index = animTrigger.PlayIndex;
        if (index > dialogs.Length - 1)
        {
            Debug.LogError("对话长度和动画长度不匹配!");
            return;
        }

        // Four seconds are added to the configured delay, e.g. closeDelays[1] of 2 gives 6; a
        // missing entry gives 4.
        curCloseDelay = GetCloseDelay(index) + 4;
        curDialog = dialogs[index];
        // TalkId.None means this line shows no dialog box.
        if (DialogUI.instance != null && curDialog != TalkId.None)
        {
            DialogParam param = new DialogParam();
            param.direction = direction;
            param.position = EgoTool.WorldToNGUIPosition(dialogAnchor.position);
            DialogUI.instance.ShowDialog(curDialog, param);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        CloseDialog();
    }

    public void TalkFinish()
    {
        EventDelegate.Execute(talkFinishHandles);
        CancelInvoke("CloseDialog");
        // curCloseDelay is 0 before any talk and after a close, and in that case the dialog closes
        // at once.
        if (curCloseDelay > 0)
        {
            Invoke("CloseDialog", curCloseDelay);
        }
        else
        {
            CloseDialog();
        }
    }

    void CloseDialog()
    {
        // Zeroed so that a later TalkFinish with no new talk closes immediately.
        curCloseDelay = 0;
        CancelInvoke("CloseDialog");
        if (DialogUI.instance != null)
        {
            DialogUI.instance.CloseDialog(curDialog, false);
        }
    }

    public float GetCloseDelay(int index)
    {
        if (index < 0)
        {
            return 0;
        }
        if (index > closeDelays.Length - 1)
        {
            return 0;
        }
        return closeDelays[index];
    }

    public bool IsTurnOn
    {
        get
        {
            return animTrigger.IsTurnOn;
        }
    }

    public int PlayIndex
    {
        get
        {
            return animTrigger.PlayIndex;
        }
    }
}
