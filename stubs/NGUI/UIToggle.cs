// Stand-in for NGUI's UIToggle: a checked state flipped by clicks, exclusive within a group, running onChange with current set.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	/// <summary>The toggle whose onChange delegates are running.</summary>
	static public UIToggle current;

	static List<UIToggle> list = new List<UIToggle>();

	/// <summary>Toggles with the same non-zero group are exclusive: turning one on turns the others off.</summary>
	public int group = 0;
	public bool startsActive = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = true;
	bool mStarted = false;

	/// <summary>Before Start this is the starting state; in a group a toggle cannot be turned off directly.</summary>
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value) Set(value);
		}
	}

	void OnEnable () { list.Add(this); }

	void OnDisable () { list.Remove(this); }

	void Start ()
	{
		// As NGUI does, the starting state is applied as a change, so onChange runs once at start.
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick ()
	{
		if (enabled) value = !value;
	}

	void Set (bool state)
	{
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			return;
		}
		if (mIsActive == state) return;

		if (group != 0 && state)
		{
			foreach (UIToggle tog in list.ToArray())
			{
				if (tog != this && tog != null && tog.group == group) tog.Set(false);
			}
		}
		mIsActive = state;

		// Only the outermost change notifies; changes made from inside a handler run no handlers.
		if (current == null)
		{
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}
