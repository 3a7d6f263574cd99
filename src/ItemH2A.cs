/*
 * Movable puzzle piece. MoveIn records whether its type matches the target state's currentType,
 * then snaps or tweens to the state. It shows the light sprite when the types match and the dark
 * one otherwise. MoveToFinish refreshes the sprite and asks a parent to run CheckUnlock; the
 * instant path only refreshes the sprite.
 */
using UnityEngine;

public class ItemH2A : BaseObject {
	public SpriteRenderer spRender;
	public Sprite[] lightIcons;
	public Sprite[] darkIcons;
	public StateH2A.ItemType itemType = StateH2A.ItemType.none;
	public TweenPosition tweenPos;

	private bool isRight = false;

	[ContextMenu("UpdateIcon")]
	public void UpdateIcon()
	{
		// Sprites are indexed by the enum value, so each array needs one entry per ItemType,
		// including none.
		spRender.sprite = darkIcons [(int)itemType];
	}

	public void MoveIn(StateH2A state, bool useTween)
	{
		// Outside play mode, for example from the context menu, a move is always an instant snap.
		if (!Application.isPlaying)
			useTween = false;
		isRight = itemType == state.currentType;
		tweenPos.enabled = false;
		if (useTween) {
			Vector3 from = this.transform.position;
			Vector3 to = state.transform.position;
			var offset = Vector3.Distance (from, to);
			// Within 0.01 units the tween is skipped and completion runs at once, so the unlock
			// check still happens.
			if (offset <= 0.01f) {
				this.transform.position = state.transform.position;
				MoveToFinish ();
			} else {
				AudioSystem.PlayAudioWith (AudioId.H2AItemMove);
				tweenPos.from = from;
				tweenPos.to = to;
				EgoTool.ReplayUITweener(tweenPos, true);
			}
		} else {
			this.transform.position = state.transform.position;
			UpdateState ();
		}
	}

	public void MoveToFinish()
	{
		UpdateState ();
		this.SendMessageUpwards ("CheckUnlock", SendMessageOptions.DontRequireReceiver);
	}

	void UpdateState()
	{
		spRender.sprite = isRight ? lightIcon : darkIcon;
	}

	public Sprite lightIcon {
		get {
			return lightIcons[(int)itemType];
		}
	}

	public Sprite darkIcon {
		get {
			return darkIcons [(int)itemType];
		}
	}

	public bool IsRight {
		get {
			return isRight;
		}
	}
}
