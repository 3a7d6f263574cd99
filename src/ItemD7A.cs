/*
 * Clickable tile that steps through icons using a 1-based index. A click changes the icon with
 * sound and tweens, then asks a parent for CheckUnlock.
 */
using UnityEngine;

public class ItemD7A : BaseLevelItem
{
    public SpriteRenderer spRender;
    public Sprite[] icons;
    
    public PlayUITweens playTweens;

	public AudioId changeAudio = AudioId.None;

    private int index = 0;

    public void OnClickItem()
    {
        if (!ControlEnable)
        {
            return;
        }

        ChangeIndex(index + 1, false);

        SendMessageUpwards("CheckUnlock", SendMessageOptions.DontRequireReceiver);
    }

    public void ChangeIndex(int index, bool init)
    {
        // Wraps past the last icon: with 4 icons, 5 becomes 1. Callers must pass at least 1, since
        // index - 1 is used as the array position.
        if (index > icons.Length)
        {
            index = 1;
        }

        this.index = index;

        spRender.sprite = icons[index - 1];

        // init restores a state silently by closing the tweens, while a click plays the sound and
        // tweens.
        if (init)
        {
            playTweens.CloseTweens();
        }
        else
        {
			AudioSystem.PlayAudioWith(changeAudio);
            playTweens.PlayTweens(true, true);
        }
    }

    public int Index
    {
        get
        {
            return index;
        }
    }
}
