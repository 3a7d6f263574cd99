/*
 * Wraps a slider whose step is the item's value. Enabling the item enables the slider, and
 * finishing a slide plays a click and asks parent objects to run CheckUnlock.
 */
using UnityEngine;

public class ItemF4A : BaseLevelItem
{
    public EgoUISlider slider;

    protected override void ControlStateChanged()
    {
        base.ControlStateChanged();
        slider.ControlEnable = this.ControlEnable;
    }

    public void DragSlideEnd()
    {
        AudioSystem.PlayAudioWith(AudioId.F4AItemClick);
        SendMessageUpwards("CheckUnlock", SendMessageOptions.DontRequireReceiver);
    }

    public void ChangeIndex(int step)
    {
        slider.CurrentStep = step;
    }

    public int CurrentStep
    {
        get
        {
            return slider.CurrentStep;
        }
    }
}
