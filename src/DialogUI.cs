/*
 * Drives a single speech bubble placed at a given position. Its text is looked up by TalkId, and
 * the bubble sprite and its pointer mark are turned toward one of four corners. OnAwake stores the
 * static instance and remembers the sprite's authored offset, which UpdateSize reuses as a
 * magnitude. OnClosing resets the current id, so CloseDialog calls for an earlier line do nothing.
 */
using UnityEngine;

public class DialogUI : EgoScreen {
	public static DialogUI instance;
	public enum Direction
	{
		Right_TOP = -1,
		LEFT_TOP = 1,
		RIGHT_BOTTOM = -2,
		LEFT_BOTTOM = 2,
	}

	public UILabel dialogText;
	public UISprite dialogSp;
	public UISprite markSp;

	private TalkId curDialogId;

	// 文本距离sprite边缘的距离
	public int gapW = 10;
	public int gapH = 10;
	private Direction direction = Direction.LEFT_TOP;
	private Vector2 dialogOldPos = Vector2.zero;

	protected override void OnAwake() {
		base.OnAwake();
		instance = this;
		dialogOldPos = dialogSp.transform.localPosition;
	}


	public void ShowDialog(TalkId dialogId, DialogParam param) {
		// Closing before storing the new id keeps the reset in OnClosing from wiping it.
		CloseScreen();
		this.curDialogId = dialogId;

		this.transform.position = param.position;

		string text = ConfigManager.GetDialogText(((int)curDialogId).ToString());
		ObjectControl.CheckFont(dialogText);
		dialogText.text = text;
		this.direction = param.direction;
		UpdateSize();
		ShowScreen();
	}

	public void CloseDialog(TalkId id, bool force) {
		// Without force, only the line currently shown can close the bubble.
		if (force || this.curDialogId.Equals(id)) {
			CloseScreen();
		}
	}


	[ContextMenu("UpdateSize")]
	void UpdateSize() {
		dialogSp.width = dialogText.width + gapW;
		dialogSp.height = dialogText.height + gapH;

		int relateX = 1;
		int relateY = 1;
		UIWidget.Pivot pivot = UIWidget.Pivot.Bottom;
		switch (direction) {
			case Direction.Right_TOP:
				relateX = 1;
				relateY = 1;
				break;
			case Direction.RIGHT_BOTTOM:
				relateX = 1;
				relateY = -1;
				pivot = UIWidget.Pivot.Top;
				break;
			case Direction.LEFT_TOP:
				relateX = -1;
				relateY = 1;
				break;
			case Direction.LEFT_BOTTOM:
				relateX = -1;
				relateY = -1;
				pivot = UIWidget.Pivot.Top;
				break;
		}

		dialogSp.pivot = pivot;
		Vector2 dialogNewPos = dialogOldPos;
		// Only the size of the authored offset is kept, and direction picks the signs. For
		// example, offset (-50, 30) with RIGHT_BOTTOM becomes (50, -30), and the mark scale
		// becomes (-1, -1).
		dialogNewPos.x = Mathf.Abs(dialogNewPos.x) * relateX;
		dialogNewPos.y = Mathf.Abs(dialogNewPos.y) * relateY;
		dialogSp.transform.localPosition = dialogNewPos;

		Vector3 newScale = markSp.transform.localScale;
		newScale.x = -relateX;
		newScale.y = relateY;
		markSp.transform.localScale = newScale;

		Vector2 textPos = Vector2.zero;
		textPos.x = dialogNewPos.x;
		// Centres the text vertically in the bubble. A 40-high label with gapH 10 gives a 50-high
		// sprite, so for RIGHT_BOTTOM the text y is -30 - 25 = -55.
		textPos.y = dialogNewPos.y + relateY * dialogSp.height / 2f;
		dialogText.transform.localPosition = textPos;
	}


	protected override void OnClosing() {
		base.OnClosing();
		curDialogId = TalkId.None;
	}
}
