/*
 * Selectable language entry. Clicking it while unselected sends OnLanguageClick with itself to
 * optionObj, and Select records the state and can move a highlight onto it.
 */
using UnityEngine;

public class LanguageItem : BaseObject
{
    public GameObject optionObj;

    private bool isSelect;

    public void OnClickItem()
    {
        if (isSelect)
        {
            return;
        }

        optionObj.SendMessage("OnLanguageClick",this,SendMessageOptions.DontRequireReceiver);
    }

    public void Select(bool isSelect)
    {
        this.isSelect = isSelect;
    }

    public void Select(bool isSelect,Transform selectSpRender)
    {
        Select(isSelect);

        selectSpRender.position = transform.position;
    }
}
