// Stand-in for FingerGestures' TBComponent (toolbox base of TBTap/TBLongPress): finger data, Send(Message), and taps / long presses on this object's collider.
using System;
using UnityEngine;

public abstract class TBComponent : MonoBehaviour
{
	public delegate void EventHandler<T> (T sender) where T : TBComponent;

	[Serializable]
	public class Message
	{
		public string methodName;

		public Message ()
		{
		}

		public Message (string methodName)
		{
			this.methodName = methodName;
		}
	}

	public int FingerIndex { get; protected set; }

	public Vector2 FingerPos { get; protected set; }

	protected virtual void OnEnable ()
	{
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		FingerGestures.OnFingerLongPress += FingerGestures_OnFingerLongPress;
	}

	protected virtual void OnDisable ()
	{
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
		FingerGestures.OnFingerLongPress -= FingerGestures_OnFingerLongPress;
	}

	/// <summary>
	/// Sends msg.methodName with this component as argument to this game object.
	/// </summary>
	protected bool Send (Message msg)
	{
		if (!enabled || msg == null || string.IsNullOrEmpty (msg.methodName))
			return false;

		gameObject.SendMessage (msg.methodName, this, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	void FingerGestures_OnFingerTap (int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		TBTap tap = this as TBTap;
		if (tap != null && IsUnderFinger (fingerPos))
			tap.RaiseTap (fingerIndex, fingerPos, tapCount);
	}

	void FingerGestures_OnFingerLongPress (int fingerIndex, Vector2 fingerPos)
	{
		TBLongPress longPress = this as TBLongPress;
		if (longPress != null && IsUnderFinger (fingerPos))
			longPress.RaiseLongPress (fingerIndex, fingerPos);
	}

	/// <summary>
	/// Whether one of this object's colliders (2D or 3D) is under the screen position, seen through Camera.main.
	/// </summary>
	bool IsUnderFinger (Vector2 screenPos)
	{
		Camera cam = Camera.main;
		if (cam == null)
			return false;

		foreach (Collider2D c in Physics2D.OverlapPointAll (cam.ScreenToWorldPoint (screenPos))) {
			if (c.gameObject == gameObject)
				return true;
		}
		foreach (RaycastHit hit in Physics.RaycastAll (cam.ScreenPointToRay (screenPos))) {
			if (hit.collider.gameObject == gameObject)
				return true;
		}
		return false;
	}
}
