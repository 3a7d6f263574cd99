/*
 * An area that turns finger drags into handler calls. EgoFinger sends OnEgoFingerDragBegin to the
 * object under the drag's start; the area keeps that finger and follows it through FingerGestures'
 * drag-move and drag-end events until the finger lifts. Begin and move are ignored while
 * !ControlEnable, but a drag already begun always gets its end. OnPress is NGUI's press message,
 * left for subclasses, which ignore it while !ControlEnable as well. RestricInRect clamps a world
 * position into the area's 2D collider bounds.
 */
using UnityEngine;

public class EgoDragArea : BaseLevelItem
{
	private int fingerIndex = -1;

	protected override void OnEnable ()
	{
		base.OnEnable ();

		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();

		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;

		// Finger indexes are reused, so a drag cut off here must not be followed after re-enabling.
		fingerIndex = -1;
	}

	private void OnEgoFingerDragBegin (EgoFingerParam param)
	{
		if (!ControlEnable)
			return;

		fingerIndex = param.fingerIndex;

		OnDragBeginHandle (param.fingerPos, param.startPos);
	}

	private void FingerGestures_OnFingerDragMove (int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		if (this.fingerIndex != fingerIndex || !ControlEnable)
			return;

		OnDragMoveHandle (fingerPos, delta);
	}

	private void FingerGestures_OnFingerDragEnd (int fingerIndex, Vector2 fingerPos)
	{
		if (this.fingerIndex != fingerIndex)
			return;

		this.fingerIndex = -1;

		OnDragEndHandle (fingerPos);
	}

	protected virtual void OnPress (bool isPressed)
	{
	}

	protected virtual void OnDragBeginHandle (Vector2 fingerPos, Vector2 startPos)
	{
	}

	protected virtual void OnDragMoveHandle (Vector2 fingerPos, Vector2 delta)
	{
	}

	protected virtual void OnDragEndHandle (Vector2 fingerPos)
	{
	}

	protected Vector3 GetWorldPos (Vector2 fingerPos)
	{
		return EgoTool.GetWorldPos (fingerPos);
	}

	/// <summary>
	/// Clamps a world position into the bounds of the area's 2D collider.
	/// </summary>
	protected void RestricInRect (ref Vector2 worldPos)
	{
		Bounds rect = GetComponent<Collider2D> ().bounds;

		worldPos.x = Mathf.Clamp (worldPos.x, rect.min.x, rect.max.x);
		worldPos.y = Mathf.Clamp (worldPos.y, rect.min.y, rect.max.y);
	}
}
