/*
 * An ItemE3A that ignores clicks once shown and otherwise passes itself upward to OnClickItem.
 */
using UnityEngine;

public class ItemD9A : ItemE3A
{
    override protected void OnClickHandle()
    {
        if(IsShow)
        {
            return;
        }
        
        SendMessageUpwards("OnClickItem", this, SendMessageOptions.DontRequireReceiver);
    }
}
