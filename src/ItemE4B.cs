/*
 * Note key for GameE4B. Its index picks the icon, and a click sends OnItemClick upward with the
 * item, after which the game calls PlayLineAnim.
 */
using UnityEngine;

public class ItemE4B : BaseObject
{
    public int index;
    public SpriteRenderer icon;
    public Sprite[] icons;

    public SKAnimTrigger lineAnimTrigger;

    protected override void OnAwake()
    {
        base.OnAwake();
        UpdateIcon();
        EventDelegate.Add(this.lineAnimTrigger.onFinishHandles, OnLineAnimFinish);
    }

    public void OnClick()
    {
        SendMessageUpwards("OnItemClick", this, SendMessageOptions.DontRequireReceiver);
    }

    [ContextMenu("UpdateIcon")]
    void UpdateIcon()
    {
        icon.sprite = icons[index];
    }

    public void PlayLineAnim()
    {
        // Turning the trigger off before on restarts the animation even if it is still playing.
        lineAnimTrigger.TurnOff();
        lineAnimTrigger.TurnOn();
    }

    void OnLineAnimFinish()
    {
    }
}
