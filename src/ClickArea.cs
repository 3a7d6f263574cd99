/*
 * Runs the registered click handlers only when no prop is selected, so a click made while holding
 * a prop triggers nothing beyond the base click.
 */
using UnityEngine;
using System.Collections.Generic;
public class ClickArea : EgoUIInput {
	[HideInInspector]
	public List<EventDelegate> clickHandles = new List<EventDelegate>();

	protected override void OnClick ()
	{
		base.OnClick ();
		if (UserData.SelectedProp == PropId.PROP_NONE)
			EventDelegate.Execute (clickHandles);
	}
}
