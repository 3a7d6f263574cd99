/*
 * Fits the NGUI UIRoot on this object to the screen: its manual height becomes the design height,
 * or more on a screen narrower than the design, so the whole devWidth x devHeight area shows with
 * the same scale as FixCamera's camera. Done on Start and again after refreshRightNow is set.
 */
using UnityEngine;

public class AutoFixUIRoot : BaseObject
{
	public float devWidth = 1920;
	public float devHeight = 1080;
	public bool refreshRightNow = false;

	protected override void OnStart()
	{
		base.OnStart();
		Refresh();
	}

	void Update()
	{
		if (refreshRightNow)
		{
			refreshRightNow = false;
			Refresh();
		}
	}

	private void Refresh()
	{
		UIRoot root = GetComponent<UIRoot>();
		if (root == null)
		{
			return;
		}
		root.manualHeight = Mathf.RoundToInt(FixCamera.FitHeight(devWidth, devHeight, Screen.width, Screen.height));
	}
}
