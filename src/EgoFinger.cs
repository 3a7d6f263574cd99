/*
 * Forwards touch gestures to the scene objects under the finger. While enabled, it listens to the
 * static tap, down, drag-begin and swipe events on FingerGestures. For each event it finds the
 * objects at the relevant screen point with GetPicksByFinger. It then sends each object a
 * SendMessage named "OnEgoFingerTap", "OnEgoFingerDown" and so on, carrying an EgoFingerParam.
 * Subclasses can override the virtual handlers to filter or change what is sent.
 */
using UnityEngine;

/// <summary>
/// EgoFinger
/// 手势的基类
/// </summary>
public class EgoFinger : BaseObject
{
	/// <summary>
	/// Icollider
	/// 检测锥
	/// </summary>
	public LayerMask layerMask;

	/// <summary>
	/// all touch
	/// 是否允许多点触摸
	/// </summary>
	public bool allowMultiTouch;

	protected bool isTapDown;

	protected override void OnEnable ()
	{
		base.OnEnable ();

		// Every subscription here is removed in OnDisable, so a disabled component stops receiving
		// gestures and is not left attached to the static events.
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerSwipe += FingerGestures_OnFingerSwipe;
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();

		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
		FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerSwipe -= FingerGestures_OnFingerSwipe;
	}

	protected virtual void FingerGestures_OnFingerTap (int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		var list = GetPicksByFinger (fingerPos);

		// Null means the NGUI camera has both mouse and touch disabled, so the gesture is dropped;
		// an empty list simply sends nothing.
		if (list == null)
			return;

		foreach (GameObject go in list) {

			OnFingerTap (go, fingerIndex, fingerPos, tapCount);

		}
		
	}

	protected virtual void FingerGestures_OnFingerDown (int fingerIndex, Vector2 fingerPos)
	{
		var list = GetPicksByFinger (fingerPos);

		if (list == null)
			return;

		foreach (GameObject go in list) {

			OnFingerDown (go, fingerIndex, fingerPos);

		}
	}

	protected virtual void FingerGestures_OnFingerDragBegin (int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{
		// Drag and swipe pick at startPos, where the gesture began, so the object first touched
		// gets the message even after the finger has moved off it.
		var list = GetPicksByFinger (startPos);

		if (list == null)
			return;

		foreach (GameObject go in list) {

			OnFingerDragBegin (go, fingerIndex, fingerPos, startPos);

		}

	}

	protected virtual void FingerGestures_OnFingerSwipe (int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
	{
		var list = GetPicksByFinger (startPos);

		if (list == null)
			return;

		foreach (GameObject go in list) {

			OnFingerSwipe (go, fingerIndex, startPos, direction, velocity);

		}

	}

	protected virtual void OnFingerTap (GameObject go, int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		EgoFingerParam param = new EgoFingerParam ();

		param.fingerIndex = fingerIndex;

		param.fingerPos = fingerPos;

		param.tapCount = tapCount;

		Notify (go, "OnEgoFingerTap", param);
	}

	protected virtual void OnFingerDown (GameObject go, int fingerIndex, Vector2 fingerPos)
	{
		EgoFingerParam param = new EgoFingerParam ();

		param.fingerIndex = fingerIndex;

		param.fingerPos = fingerPos;

		Notify (go, "OnEgoFingerDown", param);
	}

	protected virtual void OnFingerUp (GameObject go, int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		EgoFingerParam param = new EgoFingerParam ();

		param.fingerIndex = fingerIndex;

		param.fingerPos = fingerPos;

		param.timeHeldDown = timeHeldDown;

		Notify (go, "OnEgoFingerUp", param);
	}

	protected virtual void OnFingerDragBegin (GameObject go, int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{
		EgoFingerParam param = new EgoFingerParam ();

		param.fingerIndex = fingerIndex;

		param.fingerPos = fingerPos;

		param.startPos = startPos;

		Notify (go, "OnEgoFingerDragBegin", param);

	}

	protected virtual void OnFingerSwipe (GameObject go, int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
	{
		EgoFingerParam param = new EgoFingerParam ();

		param.fingerIndex = fingerIndex;

		param.startPos = startPos;

		param.direction = direction;

		param.velocity = velocity;

		Notify (go, "OnEgoFingerSwipe", param);

	}

	private void Notify (Vector2 fingerPos, string message, EgoFingerParam obj)
	{
		var list = GetPicksByFinger (fingerPos);

		if (list == null)
			return;

		Notify (list, message, obj);
	}

	private void Notify (System.Collections.Generic.List<GameObject> list, string message, EgoFingerParam obj)
	{
		if (list == null)
			return;

		int total = list.Count;

		for (int i = 0; i < total; i++) {

			GameObject go = list [i];

			Notify (go, message, obj);

		}
	}

	private void Notify (GameObject go, string message, EgoFingerParam obj)
	{
		// SendMessage reaches every component on go that defines a method with this name;
		// DontRequireReceiver makes objects with no such method be skipped without an error.
		go.SendMessage (message, obj, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// GetPicksByFinger
	/// </summary>
	protected System.Collections.Generic.List<GameObject> GetPicksByFinger (Vector2 fingerPos)
	{
		// Picking is suppressed only when a current EgoManager has an NGUI camera with both mouse
		// and touch turned off; with no manager or no camera, picking goes ahead.
		if (EgoManager.Current != null && EgoManager.Current.nguiCamera != null)
		{
			if (!EgoManager.Current.nguiCamera.useMouse && !EgoManager.Current.nguiCamera.useTouch)
				return null;
		}

		System.Collections.Generic.List<GameObject> _list;

		// With allowMultiTouch, every object hit within layerMask is returned; otherwise only the
		// single pick is returned, as a list of zero or one items. For example, two stacked
		// colliders give two targets in the first case and one in the second.
		if (allowMultiTouch)
		{
			_list = EgoTool.GetPicksByFinger (fingerPos, layerMask, false);
		}
		else
		{
			_list = new System.Collections.Generic.List<GameObject>();

			GameObject go = EgoTool.GetPickByFinger (fingerPos, layerMask, false);

			if (go != null)
			{
				_list.Add(go);
			}
		}

		return _list;
	}

	/// <summary>
	/// GetWorldPos
	/// </summary>
	protected Vector3 GetWorldPos (Vector2 fingerPos)
	{
		return EgoTool.GetWorldPos (fingerPos);
	}

}
