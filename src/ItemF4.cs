/*
 * Shows or hides a child object. With effects, the child is kept active and the tweens play with
 * the show flag instead of the child being toggled.
 */
using UnityEngine;

public class ItemF4 : BaseObject 
{
    public PlayUITweens playTween;
    public GameObject child;

    public void SetShow(bool show, bool useEffect)
    {
        if (useEffect)
        {
            child.SetActive(true);
            playTween.PlayTweens(show);
        }
        else
        {
            child.SetActive(show);
        }
    }
}
