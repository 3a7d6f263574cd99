/*
 * Two-state clickable item. A click flips IsShow, swaps to icons[0] when shown or icons[1] when
 * hidden, plays the matching sound and tweens, and sends CheckUnlock upward.
 */
using UnityEngine;

public class ItemE3A : BaseLevelItem {
    public SpriteRenderer spRender;
    public Sprite[] icons;
    public PlayUITweens playTween;

    private bool isShow = false;
    public bool IsShow
    {
        get { return isShow; }
    }

    public AudioId showAudio = AudioId.None;
    public AudioId closeAudio = AudioId.None;

    public void OnClick()
    {
        if (!ControlEnable) return;

        OnClickHandle();
    }

    protected virtual void OnClickHandle()
    {
        ChangeShow(!isShow, true);
        SendEvent();
    }

    void SendEvent()
    {
        SendMessageUpwards("CheckUnlock", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Without a tween no sound plays and the tweens are closed; GameE3A uses this path to restore
    /// saved state.
    /// </summary>
    public void ChangeShow(bool show, bool useTween)
    {
        this.isShow = show;
        spRender.sprite = show ? icons[0] : icons[1];

        if(useTween)
        {
            AudioSystem.PlayAudioWith(show?showAudio:closeAudio);
            playTween.PlayTweens();
        }else
        {
            playTween.CloseTweens();
        }
    }
}
