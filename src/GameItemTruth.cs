/*
 * One dial of the truth puzzle. Each click advances a step, turns the arrow to step × angerPerOnce
 * degrees, plays a tween and sound, and asks a parent to run CheckUnlock. CurrentIndex wraps the
 * growing step count by maxStep.
 */
using UnityEngine;

public class GameItemTruth : BaseLevelItem {
	public Transform arrow;
    public PlayUITweens playTween;

	private int index = 0;
	public float angerPerOnce = 40;
	public int maxStep = 9;
	public AudioId rotateAudio = AudioId.None;

	public void OnClick()
	{
		if (!ControlEnable)
			return;
		ChangeAnger (index + 1, true);
		this.SendMessageUpwards ("CheckUnlock", SendMessageOptions.DontRequireReceiver);
	}

	public void ChangeAnger(int i, bool useTween)
	{
		float anger = i * angerPerOnce;
		arrow.SetLocalAngleZ (anger);
		index = i;
	    if (useTween) {
	        playTween.PlayTweens(true, true);
			AudioSystem.PlayAudioWith (rotateAudio);
		} else {
            playTween.CloseTweens();
	    }
	}

	public int CurrentIndex {
		get {
			// For example, with maxStep 9 the tenth step reads as index 1.
			return index % maxStep;
		}
	}
}
