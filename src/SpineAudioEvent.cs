/*
 * Plays configured sounds when a Spine skeleton fires named events, with each SkAudioEventParam
 * pairing an event name with an AudioId. The handler is attached to the animation state at Start,
 * attached again on later enables and detached on disable. This keeps a single subscription while
 * the object is active.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

[System.Serializable]
public class SkAudioEventParam
{
	[SpineEvent("", "", dataField = "skAnim")]
	public string eventName;
	public AudioId audio = AudioId.None;
}

public class SpineAudioEvent : BaseObject
{
	public SkeletonAnimation skAnim;

	public SkAudioEventParam[] events;

	#region function

	protected override void OnAwake ()
	{
		base.OnAwake ();
		if (skAnim == null) {
			skAnim = GetComponent<SkeletonAnimation> ();
		}
	}

	protected override void OnStart ()
	{
		base.OnStart ();
		AddEvent ();
	}

	void AddEvent ()
	{
		if (skAnim != null && skAnim.state != null) {
			skAnim.state.Event += HandleEvent;
		}
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
		// Before Start the first subscription has not happened yet, so this branch only handles
		// re-enabling.
		if (isStarted) {
			AddEvent ();
		}
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		if (skAnim != null && skAnim.state != null) {
			skAnim.state.Event -= HandleEvent;
		}
	}

	public void HandleEvent (TrackEntry trackEntry, Spine.Event e)
	{
		// Every matching entry plays, so duplicate names give several sounds for one event.
		foreach (SkAudioEventParam param in events) {
			if (param.eventName.Equals (e.Data.Name)) {
				AudioSystem.PlayAudioWith (param.audio);
			}
		}
	}

	#endregion
}
