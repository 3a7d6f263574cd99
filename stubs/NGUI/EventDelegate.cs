// Stand-in for NGUI's EventDelegate: a callback, or a target MonoBehaviour and method name bound by reflection, run by Execute.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback ();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[NonSerialized] Callback mCachedCallback;

	public EventDelegate () { }

	public EventDelegate (Callback call)
	{
		mTarget = call.Target as MonoBehaviour;
		mMethodName = call.Method.Name;
		mCachedCallback = call;
	}

	public EventDelegate (MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	/// <summary>Runs the callback; false when there is none (a destroyed target or a method not found).</summary>
	public bool Execute ()
	{
		Callback call = Get();
		if (call == null) return false;
		call();
		return true;
	}

	Callback Get ()
	{
		// A plain delegate (lambda or non-behaviour method) is kept as given.
		if (mCachedCallback != null && !(mCachedCallback.Target is MonoBehaviour)) return mCachedCallback;
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return null;
		if (mCachedCallback == null || mCachedCallback.Target != (object)mTarget)
		{
			mCachedCallback = null;
			for (Type t = mTarget.GetType(); t != null && mCachedCallback == null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null && m.ReturnType == typeof(void)) mCachedCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, m);
			}
			if (mCachedCallback == null) Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
		}
		return mCachedCallback;
	}

	/// <summary>Same target and method name, as NGUI compares delegates.</summary>
	bool Matches (MonoBehaviour target, string methodName)
	{
		return mTarget == target && mMethodName == methodName;
	}

	/// <summary>Runs every delegate of the list in order.</summary>
	static public void Execute (List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();
				if (i >= list.Count) break;
				if (list[i] != del) continue;
			}
			++i;
		}
	}

	/// <summary>Adds the callback unless the list already holds it; returns the delegate in the list.</summary>
	static public EventDelegate Add (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		foreach (EventDelegate ed in list)
		{
			if (ed != null && (ed.mCachedCallback == callback || ed.Matches(callback.Target as MonoBehaviour, callback.Method.Name))) return ed;
		}
		EventDelegate added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}

	/// <summary>Adds the delegate unless the list already holds one with the same target and method.</summary>
	static public void Add (List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null || ev == null) return;
		foreach (EventDelegate ed in list)
		{
			if (ed != null && ed.Matches(ev.mTarget, ev.mMethodName)) return;
		}
		list.Add(ev);
	}
}
