/*
 * Turns a finger drag around the object's centre into an angle. A drag starts from CurrentAngle
 * and adds the finger's turn about the centre, so the object does not jump to the finger. Handlers
 * get the angle in degrees, counter-clockwise as a Z rotation and kept within [0, 360), and the
 * full turns made clockwise since the drag began (negative counter-clockwise); a turn is counted
 * each time the angle passes 0. A start at exactly 0 counts as the top of its turn (360), so
 * moving clockwise from 0 stays in the same turn.
 */
using UnityEngine;

public class EgoDragAround : EgoDragArea
{
	// unwrapped angle: the start angle plus every turn of the finger since
	private float totalAngle;
	private float lastFingerAngle;

	protected virtual float CurrentAngle
	{
		get { return transform.localEulerAngles.z; }
	}

	protected override void OnDragBeginHandle (Vector2 fingerPos, Vector2 startPos)
	{
		base.OnDragBeginHandle (fingerPos, startPos);

		totalAngle = CurrentAngle % 360;
		if (totalAngle <= 0)
			totalAngle += 360;

		// Measured from the press point, so the first move also counts the way to fingerPos.
		lastFingerAngle = GetFingerAngle (startPos);

		OnDragAngleBeginHandle (Angle, 0);
	}

	protected override void OnDragMoveHandle (Vector2 fingerPos, Vector2 delta)
	{
		base.OnDragMoveHandle (fingerPos, delta);

		FollowFinger (fingerPos);

		OnDragAngleMoveHandle (Angle, Turns);
	}

	protected override void OnDragEndHandle (Vector2 fingerPos)
	{
		base.OnDragEndHandle (fingerPos);

		FollowFinger (fingerPos);

		OnDragAngleEndHandle (Angle, Turns);
	}

	protected virtual void OnDragAngleBeginHandle (float angle, int turns)
	{
	}

	protected virtual void OnDragAngleMoveHandle (float angle, int turns)
	{
	}

	protected virtual void OnDragAngleEndHandle (float angle, int turns)
	{
	}

	private void FollowFinger (Vector2 fingerPos)
	{
		float fingerAngle = GetFingerAngle (fingerPos);

		// the shorter way round between two finger samples
		float step = (fingerAngle - lastFingerAngle) % 360;
		if (step > 180)
			step -= 360;
		else if (step < -180)
			step += 360;

		totalAngle += step;
		lastFingerAngle = fingerAngle;
	}

	private float GetFingerAngle (Vector2 fingerPos)
	{
		Vector2 dir = (Vector2)GetWorldPos (fingerPos) - (Vector2)transform.position;

		return Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg;
	}

	private float Angle
	{
		get { return totalAngle - 360 * Mathf.Floor (totalAngle / 360); }
	}

	// Example: from a start of 180, turning 186 degrees clockwise leaves totalAngle at -6: one turn.
	private int Turns
	{
		get { return 1 - (int)Mathf.Ceil (totalAngle / 360); }
	}
}
