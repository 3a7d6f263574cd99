// Stand-in for FingerGestures' global finger events: the host's mouse (button 0) is finger 0, read each frame on EngineHost.AfterUpdate,
// after the frame's Update, so that NGUI's press and click for the same touch come first.
using UnityEngine;

public static class FingerGestures
{
	public enum SwipeDirection
	{
		Right,
		Left,
		Up,
		Down,
	}

	public delegate void FingerDownEventHandler (int fingerIndex, Vector2 fingerPos);
	public delegate void FingerUpEventHandler (int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public delegate void FingerTapEventHandler (int fingerIndex, Vector2 fingerPos, int tapCount);
	public delegate void FingerLongPressEventHandler (int fingerIndex, Vector2 fingerPos);
	public delegate void FingerDragBeginEventHandler (int fingerIndex, Vector2 fingerPos, Vector2 startPos);
	public delegate void FingerDragMoveEventHandler (int fingerIndex, Vector2 fingerPos, Vector2 delta);
	public delegate void FingerDragEndEventHandler (int fingerIndex, Vector2 fingerPos);
	public delegate void FingerSwipeEventHandler (int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);

	static FingerDownEventHandler onFingerDown;
	static FingerUpEventHandler onFingerUp;
	static FingerTapEventHandler onFingerTap;
	static FingerLongPressEventHandler onFingerLongPress;
	static FingerDragBeginEventHandler onFingerDragBegin;
	static FingerDragMoveEventHandler onFingerDragMove;
	static FingerDragEndEventHandler onFingerDragEnd;
	static FingerSwipeEventHandler onFingerSwipe;

	public static event FingerDownEventHandler OnFingerDown { add { Hook (); onFingerDown += value; } remove { onFingerDown -= value; } }
	public static event FingerUpEventHandler OnFingerUp { add { Hook (); onFingerUp += value; } remove { onFingerUp -= value; } }
	public static event FingerTapEventHandler OnFingerTap { add { Hook (); onFingerTap += value; } remove { onFingerTap -= value; } }
	public static event FingerLongPressEventHandler OnFingerLongPress { add { Hook (); onFingerLongPress += value; } remove { onFingerLongPress -= value; } }
	public static event FingerDragBeginEventHandler OnFingerDragBegin { add { Hook (); onFingerDragBegin += value; } remove { onFingerDragBegin -= value; } }
	public static event FingerDragMoveEventHandler OnFingerDragMove { add { Hook (); onFingerDragMove += value; } remove { onFingerDragMove -= value; } }
	public static event FingerDragEndEventHandler OnFingerDragEnd { add { Hook (); onFingerDragEnd += value; } remove { onFingerDragEnd -= value; } }
	public static event FingerSwipeEventHandler OnFingerSwipe { add { Hook (); onFingerSwipe += value; } remove { onFingerSwipe -= value; } }

	// pixels the finger may move and still tap / long press
	const float MoveTolerance = 5f;
	// seconds held still before a long press; a tap is released before this
	const float LongPressDuration = 0.5f;
	// a second tap within this time (and tolerance) counts up the tap count
	const float MaxDelayBetweenTaps = 0.3f;
	// release speed (pixels per second) from which a drag is also a swipe
	const float SwipeMinVelocity = 500f;

	static bool isDown;
	static bool isDragging;
	static bool longPressed;
	static float downTime;
	static Vector2 startPos;
	static Vector2 lastPos;
	static int tapCount;
	static float lastTapTime = float.MinValue;
	static Vector2 lastTapPos;

	static Ticker ticker;

	// The finger is read on EngineHost.AfterUpdate by a hidden object made at the first subscription
	// of a world (EngineHost.Reset destroys it and clears the event; the next subscriber makes a new one).
	sealed class Ticker : MonoBehaviour
	{
		void OnEnable ()
		{
			isDown = false;
			lastTapTime = float.MinValue;
			EngineHost.AfterUpdate += UpdateFinger;
		}

		void OnDisable ()
		{
			EngineHost.AfterUpdate -= UpdateFinger;
		}
	}

	static void Hook ()
	{
		if (ticker != null)
			return;
		GameObject go = new GameObject ("FingerGestures");
		Object.DontDestroyOnLoad (go);
		ticker = go.AddComponent<Ticker> ();
	}

	static void UpdateFinger ()
	{
		Vector2 pos = Input.mousePosition;
		bool held = Input.GetMouseButton (0);
		// real time, so that taps still count while the game is paused (timeScale 0)
		float now = Time.realtimeSinceStartup;

		if (!isDown) {
			if (!held)
				return;
			isDown = true;
			isDragging = false;
			longPressed = false;
			downTime = now;
			startPos = lastPos = pos;
			if (onFingerDown != null)
				onFingerDown (0, pos);
			return;
		}

		if (held) {
			if (!isDragging && (pos - startPos).magnitude > MoveTolerance) {
				isDragging = true;
				if (onFingerDragBegin != null)
					onFingerDragBegin (0, pos, startPos);
			} else if (isDragging && pos != lastPos) {
				if (onFingerDragMove != null)
					onFingerDragMove (0, pos, pos - lastPos);
			} else if (!isDragging && !longPressed && now - downTime >= LongPressDuration) {
				longPressed = true;
				if (onFingerLongPress != null)
					onFingerLongPress (0, pos);
			}
			lastPos = pos;
			return;
		}

		// released
		isDown = false;
		float heldTime = now - downTime;
		if (isDragging) {
			if (pos != lastPos && onFingerDragMove != null)
				onFingerDragMove (0, pos, pos - lastPos);
			if (onFingerDragEnd != null)
				onFingerDragEnd (0, pos);
			Vector2 move = pos - startPos;
			float velocity = move.magnitude / Mathf.Max (heldTime, 0.001f);
			if (velocity >= SwipeMinVelocity && onFingerSwipe != null)
				onFingerSwipe (0, startPos, GetSwipeDirection (move), velocity);
		}
		if (onFingerUp != null)
			onFingerUp (0, pos, heldTime);
		if (!isDragging && !longPressed) {
			if (now - lastTapTime <= MaxDelayBetweenTaps && (pos - lastTapPos).magnitude <= MoveTolerance)
				tapCount++;
			else
				tapCount = 1;
			lastTapTime = now;
			lastTapPos = pos;
			if (onFingerTap != null)
				onFingerTap (0, pos, tapCount);
		}
		isDragging = false;
	}

	static SwipeDirection GetSwipeDirection (Vector2 move)
	{
		if (Mathf.Abs (move.x) >= Mathf.Abs (move.y))
			return move.x > 0 ? SwipeDirection.Right : SwipeDirection.Left;
		return move.y > 0 ? SwipeDirection.Up : SwipeDirection.Down;
	}
}
