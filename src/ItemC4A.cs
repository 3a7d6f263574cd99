/*
 * Dial item: each click advances an arrow by angerPerOnce degrees, tweened with a sound.
 * RotateFinish asks a parent for CheckUnlock.
 */
using UnityEngine;

public class ItemC4A : BaseLevelItem
{
    public Transform arrow;

    public float angerPerOnce = 40;

    public int maxStep = 9;

    public AudioId rotateAudio = AudioId.None;

    public TweenRotation tweenRot;

    private int index = 0;

    public void OnClick()
    {
        if (!ControlEnable)
        {
            return;
        }

        // index keeps growing with each click. Only CurrentIndex wraps it.
        ChangeAnger(index + 1, true);
    }

    public void RotateFinish()
    {
        SendMessageUpwards("CheckUnlock", SendMessageOptions.DontRequireReceiver);
    }

    public void ChangeAnger(int i, bool useTween)
    {
        // Stops the running tween before overwriting its endpoints.
        tweenRot.enabled = false;

        // For example, going from index 2 to 3 with 40 degrees per step tweens the arrow from 80
        // to 120.
        float cur = index * angerPerOnce;
        float next = i * angerPerOnce;

        index = i;

        if (useTween)
        {
            Vector3 curRot = arrow.transform.localEulerAngles;
            curRot.z = cur;
            tweenRot.from = curRot;
            
            curRot.z = next;
            tweenRot.to = curRot;

            EgoTool.ReplayUITweener(tweenRot);
            AudioSystem.PlayAudioWith(rotateAudio);
        }
        else
        {
            // Without a tween, the arrow jumps straight to the target angle.
            ExtraTransform.SetLocalAngleZ(arrow, next);
        }
    }

    public int CurrentIndex
    {
        get
        {
            // Wraps the step count: index 10 with maxStep 9 gives 1.
            return index % maxStep;
        }
    }
}
