/*
 * Trigger that runs every EventDelegate in handles each time it turns on; OnAwake enables both
 * multi-turn flags on the base trigger first.
 */
using UnityEngine;
using System.Collections.Generic;

public class EgoMessage:TriggerObject
{
	[HideInInspector]
	public List<EventDelegate> handles = new List<EventDelegate>();

	protected override void OnAwake ()
	{
		base.OnAwake ();
		multiTurnOn = true;
		multiTurnOff = true;
	}

	protected override void TurnOnHandle ()
	{
		base.TurnOnHandle ();
		EventDelegate.Execute( handles );
	}
}
