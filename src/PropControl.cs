/*
 * Shows a placed prop in a PropArea slot. On awake it creates a prop resource under child, turns
 * off its automatic handling, icon, clicks and collider, and moves itemChild under its sprite.
 * When a prop is stored, the resource is uncollected and the matchTargets entry at the prop's
 * index is shown. Clicking hands the prop back. Every state update also fires changedHandle for
 * listeners such as GameP0A.
 */
using UnityEngine;

public class PropControl : BasePropAreaControl {
	[Header("PropControl")]
	public GameObject propPrefab;
	public GameObject child;
	public GameObject itemChild;
	public GameObject clickArea;
	[Header("Other")]
	public GameObject[] matchTargets;    //对应式子0,1,2,3...

	private PropResource propResource;
	[HideInInspector]
	public System.Action changedHandle;

	protected override void OnAwake ()
	{
		base.OnAwake ();
		var obj = EgoTool.Instance (propPrefab, child.transform);
		obj.transform.localPosition = itemChild.transform.localPosition;
		propResource = obj.GetComponent<PropResource> ();
		propResource.autoManager = false;
		propResource.changeIconWhenCollect = false;
		propResource.CleanIcon ();
		propResource.clickHandles.Clear ();
		propResource.ColliderEnable = false;
		itemChild.transform.parent = propResource.spRender.transform;
	}

	public void OnClick()
	{
		if (!ControlEnable)
			return;
		UnUseProp ();
	}

	protected override void OnUpdateStateHandle (bool justNow)
	{
		base.OnUpdateStateHandle (justNow);
		// The bind-time update (justNow false) sets the targets here; for live changes the Used
		// and UnUsed hooks have already set them.
		if (!justNow) {
			if (CurrentPropId == PropId.PROP_NONE) {
				ShowByIndex (-1);
			} else {
				ShowByIndex (CurrentPropIndex);
			}
		}
		if (changedHandle != null)
			changedHandle ();
	}

	protected override void OnUsedSuccess (PropId pid)
	{
		base.OnUsedSuccess (pid);
		propResource.UnCollected (false);
		ShowByIndex (CurrentPropIndex);
	}

	protected override void OnUnUsedSuccess (PropId pid)
	{
		base.OnUnUsedSuccess (pid);
		propResource.Collected (false);
		ShowByIndex (-1);
	}

	void ShowByIndex(int index)
	{
		int num = matchTargets.Length;
		for (int i = 0; i < num; i++) {
			GameObject target = matchTargets [i];
			if (target == null)
				continue;
			// Null slots are skipped, and index -1 hides every target.
			target.SetActive (i == index);
		}
	}

	protected override void ControlStateChanged ()
	{
		base.ControlStateChanged ();
		clickArea.SetActive (ControlEnable);
	}
}
