/*
 * One step of the first-play guide, placed on the object the player must click. While the guide
 * is at guideParam.step the tip is shown with the step's text (DialogId GuideStep<step>); a click
 * then moves the guide to guideParam.nextStep, and 0 ends it.
 */
using System;
using UnityEngine;

public class GuideStep : BaseObject
{
	[Serializable]
	public class GuideParam
	{
		public int step;
		public int nextStep;
	}

	public GuideParam guideParam;
	public GameObject tip;
	public SceneLabel tipLabel;

	private bool IsCurrent
	{
		get
		{
			GuideManager manager = GuideManager.Instance;
			return manager != null && manager.InGuide && manager.CurrentStep == guideParam.step;
		}
	}

	void Update()
	{
		bool show = IsCurrent;
		if (tip.activeSelf != show)
		{
			tip.SetActive(show);
			if (show)
			{
				tipLabel.ChangeDialog((DialogId)((int)DialogId.GuideStep1 + guideParam.step - 1));
			}
		}
	}

	void OnClick()
	{
		if (IsCurrent)
		{
			GuideManager.Instance.GotoStep(guideParam.nextStep);
		}
	}
}
