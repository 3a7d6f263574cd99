/*
 * A rotating eye whose arrow turns to step i times angerPerOnce degrees; with a tween it also
 * plays its effect and sound. For example, step 3 at 40 degrees per step gives 120 degrees.
 */
using UnityEngine;

public class EyeItemF4 : BaseObject
{
    public Transform arrow;
    public PlayUITweens playTween;
    public float angerPerOnce = 40;
    public int maxStep = 9;
    public AudioId rotateAudio=AudioId.None;

    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }

    public void ChangeAnger(int i, bool useTween)
    {
        ExtraTransform.SetLocalAngleZ(arrow, i * angerPerOnce);
        if (useTween)
        {
            playTween.PlayTweens(true, true);
            AudioSystem.PlayAudioWith(rotateAudio);
        }
        else
        {
            playTween.CloseTweens();
        }
    }
}
