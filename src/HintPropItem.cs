/*
 * One prop entry in the hint list. It loads its icon at pixel size and shows selection by playing
 * selectTween forward, or in reverse to deselect.
 */
using UnityEngine;


public class HintPropItem : BaseObject {
	public UITexture propIcon;
	public PlayUITweens selectTween;


	PropId propId;

	public PropId PropId {
		get {
			return propId;
		}
	}

	public void UpdateProp(PropId pid) {
		propId = pid;
		propIcon.mainTexture = ConfigManager.GetPropIcon<Texture2D>(pid);
		propIcon.MakePixelPerfect();
	}

	public void Select() {
		selectTween.PlayForward();
	}

	public void UnSelect() {
		selectTween.PlayReverse();
	}
}
