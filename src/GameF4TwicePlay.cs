/*
 * Once the unlock check passes, reveals the red eye and then loops through showIndexs every delay
 * seconds. Each pass shows one item at a time and points the eye at the loop position.
 * Rescheduling stops when the component is disabled and starts again when it is enabled.
 */
using UnityEngine;

public class GameF4TwicePlay : UnlockCheck 
{
    public ItemF4[] items;
    public EyeItemF4 eye;
    public GameObject redEye;
    public int[] showIndexs;
    public float delay=2;
    public AudioId showAudio=AudioId.None;

    int index;
    ItemF4 oldItem;
    bool isUnlocked;

    protected override void OnAwake()
    {
        base.OnAwake();
        redEye.SetActive(false);
        eye.Show(false);
    }

    protected override void Unlock()
    {
        base.Unlock();

        // Unlock may be called again, and this guard keeps a second cycle from starting.
        if (isUnlocked)
        {
            return;
        }

        isUnlocked = true;
        redEye.SetActive(true);
        eye.Show(true);
        NextPlay();
    }

    void NextPlay()
    {
        if (index >= showIndexs.Length)
        {
            index = 0;
        }

        int _index = showIndexs[index];
        // The eye turns by loop position, while showIndexs chooses which item is shown.
        ShowItem(index, _index);
        AudioSystem.PlayAudioWith(showAudio);
        index++;

        CancelInvoke("NextPlay");
        Invoke("NextPlay",delay);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        CancelInvoke("NextPlay");
        isUnlocked = false;
    }

    void ShowItem(int lightIndex,int itemIndex)
    {
        if (oldItem != null)
        {
            oldItem.SetShow(false, true);
        }

        ItemF4 _item = items[itemIndex];
        _item.SetShow(true, true);
        eye.ChangeAnger(lightIndex, true);
        oldItem = _item;
    }
}
