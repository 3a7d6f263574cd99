/*
 * Shows one of the player's owned items at a time, steps left or right through them with
 * wraparound, and lets the player mark the shown item as selected. While enabled it listens to
 * UserData events, rebuilds the item list on every change and keeps the shown position. Showing a
 * different item clears the selection in UserData. Selecting plays a sound, reports the item to
 * UserData and shows its name, which is hidden after propNameStayTime seconds by a timer that each
 * new name cancels.
 */
using System;
using QUARORIO.Inde.SDK.Utils;
using UnityEngine;

public class PropUI : BaseObject
{
    public UIWidget widget;
    public UITexture texture;
    public PlayUITweens playTween;
    public UIToggle bgToggle;
    
    public UIButton leftBtn;
    public UIButton rightBtn;
    public UIButton bgBtn;

    public AudioId selectAudio = AudioId.None;
    public AudioId unSelectAudio = AudioId.None;
    public AudioId changePropAudio = AudioId.None;

    public SceneLabel propNameLabel;
    public UIPlayTween propNameTween;
    
    /// <summary>
    /// Filled in OnEnable before ShowBy reads it.
    /// </summary>
    private PropId[] propList;
    /// <summary>
    /// Position of the shown item; ShowBy wraps it into range.
    /// </summary>
    private int index = 0;
    /// <summary>
    /// PROP_NONE means nothing is shown; the value is also used to skip redrawing the same item.
    /// </summary>
    private PropId curPropId = PropId.PROP_NONE;

    public float propNameStayTime = 2;

    protected override void OnStart()
    {
        base.OnStart();
        CloseName();
    }
    

    protected override void OnEnable()
    {
        base.OnEnable();
        // Handlers are attached only while enabled. The immediate refresh fills propList before
        // any other use.
        UserData.On_PropChanged += OnPropChanged;
        UserData.On_UserDataChanged += OnDataChanged;
        UserData.On_UnSelectPropHandle += UnSelectedProp;
        OnDataChanged();
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        UserData.On_PropChanged -= OnPropChanged;
        UserData.On_UserDataChanged -= OnDataChanged;
        UserData.On_UnSelectPropHandle -= UnSelectedProp;
    }

    void OnPropChanged(PropId propId, int oldCount, int newCount)
    {
        UpdatePropList();
        // Jumps to the changed item if it is still listed; otherwise keeps the index. Example:
        // showing index 2 of 3 when one item goes leaves 2 items, so ShowBy wraps to 0.
        var index = Array.IndexOf(propList, propId);
        if (index == -1)
        {
            index = this.index;
        }
        ShowBy(index);
    }
    void OnDataChanged()
    {
        UpdatePropList();
        ShowBy(index);
    }
    /// <summary>
    /// 更新道具列表
    /// </summary>
    void UpdatePropList()
    {
        propList = UserData.GetPropList(true);
        UpdateBtnStates();
    }

    public void SelectedChange()
    {
        var isSelect = bgToggle.value;
        // With nothing shown, the toggle is disabled and PROP_NONE is reported whatever the toggle
        // state; the sound still plays.
        if (curPropId == PropId.PROP_NONE)
        {
            bgToggle.enabled = false;
        }
        else
        {
            if (isSelect)
            {
                ShowName(curPropId);
            }
        }
        AudioSystem.PlayAudioWith(isSelect ? selectAudio : unSelectAudio);
        UserData.SelectProp(isSelect ? curPropId : PropId.PROP_NONE);
    }

    public void SelectProp()
    {
        //通过代码点中
        bgToggle.value = true;
    }
    void UnSelectedProp(PropId propId)
    {
        // The id passed in is ignored; the toggle is cleared and the name hidden.
        bgToggle.value = false;
        CloseName();
    }

    public void MoveLeft()
    {
        ShowBy(index - 1);
        AudioSystem.PlayAudioWith(changePropAudio);
    }

    public void MoveRight()
    {
        ShowBy(index + 1);
        AudioSystem.PlayAudioWith(changePropAudio);
    }

    void ShowBy(int n)
    {
        index = n;
        // Example with 4 items: -1 wraps to 3 and 4 wraps to 0. An empty list forces the blank
        // state even when it is already shown.
        if (propList.Length > 0)
        {
            if (index > propList.Length - 1)
            {
                index = 0;
            }
            else if (index < 0)
            {
                index = propList.Length - 1;
            }
            var propId = propList[index];
            ChangeTexture(propId);
        }
        else
        {
            ChangeTexture(PropId.PROP_NONE, true);
        }
    }

    void ChangeTexture(PropId propId)
    {
        ChangeTexture(propId, false);
    }

    void UpdateBtnStates()
    {
        // The arrows are enabled only with two or more items; with one, wrapping would return the
        // same item.
        if (propList.Length > 1)
        {
            leftBtn.isEnabled = true;
            rightBtn.isEnabled = true;
        }
        else
        {
            leftBtn.isEnabled = false;
            rightBtn.isEnabled = false;
        }
    }

    /// <summary>
    /// 显示道具名称
    /// </summary>
    /// <param name="propId"></param>
    void ShowName(PropId propId)
    {
        if (propId.Equals(PropId.PROP_NONE))
        {
            CloseName();
        }
        else
        {
            // Closing first cancels the previous timer, so a new name gets its full stay time. The
            // timer is called by method name, so TweenCloseName must keep that name.
            CloseName();
            propNameLabel.ChangeDialog(ConfigManager.GetPropName(propId));   
            propNameTween.Play(true);
            Invoke("TweenCloseName", propNameStayTime);   
        }
    }

    void TweenCloseName()
    {
        propNameTween.Play(false);
    }

    void CloseName()
    {
        CancelInvoke("TweenCloseName");   
        propNameTween.gameObject.SetActive(false);
    }
    void ChangeTexture(PropId propId, bool strong)
    {
        // strong forces a refresh even for the same item.
        if (curPropId == propId && !strong)
        {
            return;
        }
        curPropId = propId;
        ShowName(propId);
        // Browsing to another item always clears the selection.
        UserData.CleanSelectProp();
        if (propId.Equals(PropId.PROP_NONE))
        {
            texture.mainTexture = null;
            bgBtn.isEnabled = false;
            widget.alpha = 0;
        }
        else
        {
            widget.alpha = 1;
            bgBtn.isEnabled = true;
            bgToggle.enabled = true;
            texture.mainTexture = ConfigManager.GetPropIcon<Texture2D>(propId);
            // Resizes the widget to the icon's pixel size.
            texture.MakePixelPerfect();
            playTween.PlayTweens();
        }
    }
}
