/*
 * A digit tile. Each click advances the digit by one, wrapping from 9 to 0, shows the icons that
 * digit's config lists, and asks parent objects to run CheckUnlock.
 */
using System;
using UnityEngine;

public class ItemF2B : BaseLevelItem
{
    [Serializable]
    public class Item
    {
        public string name;
        public int[] cfg;
    }

    public SpriteRenderer[] icons;
    public Item[] configs;

    int curNum;
    public int CurrentNum
    {
        get { return curNum; }
    }

    public void OnClick()
    {
        if (!ControlEnable)
        {
            return;
        }

        ChangeNum(curNum + 1);
        SendMessageUpwards("CheckUnlock", SendMessageOptions.DontRequireReceiver);
    }

    public void ChangeNum(int num)
    {
        // Only values above 9 wrap, so configs needs at least ten entries, indexed by digit.
        if (num > 9)
        {
            num = 0;
        }

        curNum = num;
        ChangeIcon(configs[num].cfg);
    }

    void ChangeIcon(int[] cfg)
    {
        for (int p = 0; p < icons.Length; p++)
        {
            SpriteRenderer _icon = icons[p];
            // Icon p is shown when cfg contains p+1, so cfg uses 1-based icon numbers.
            if (System.Array.IndexOf(cfg, (p + 1)) != -1)
            {
                _icon.gameObject.SetActive(true);
            }
            else
            {
                _icon.gameObject.SetActive(false);
            }
        }
    }
}
