/*
 * Switches the doctor between dialog and an answer animation. When the dialog trigger's PlayIndex
 * is 3 or 4, the dialog is hidden and the animation starts. When the animation reports that it has
 * finished, the dialog reappears 0.3 seconds later.
 */
using UnityEngine;

public class DoctorControl : BaseObject {
	public DialogTrigger dialogTrigger;
	public GameObject dialogObj;
	public SKAnimTrigger showAnimTrigger;

	/// <summary>
	/// 对话未可修改状态时显示回答动画
	/// </summary>
	public void TalkOnceFinish()
	{
		switch (dialogTrigger.PlayIndex) {
		case 3:
		case 4:
			ShowAnswerAnim ();
			break;
		}
	}

	void ShowAnswerAnim()
	{
		dialogObj.SetActive (false);
		showAnimTrigger.TurnOn();
	}

	public void ShowAnimFinish() {
		this.Invoke ("AnimFinish", 0.3f);
	}

	void AnimFinish()
    {
		dialogObj.SetActive (true);
	}
}
