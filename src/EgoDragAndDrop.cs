/*
 * An object the finger drags and drops. On a drag begun on it, it keeps its offset from the point
 * the finger pressed and then follows the finger in x and y; each step reports the object under
 * the finger (on dropLayer, picked in 2D with the main camera) through DragMove, and the release
 * reports it through DragEnd. OnHover is NGUI's hover message, left for subclasses.
 * ResetToOriginalPos puts the object back where it was at Awake.
 */
using UnityEngine;

public class EgoDragAndDrop : EgoDragArea
{
	public LayerMask dropLayer = -1;

	private Vector3 originalPos;
	private Vector3 dragOffset;

	protected override void OnAwake ()
	{
		base.OnAwake ();

		originalPos = transform.position;
	}

	protected virtual void OnHover (bool isOver)
	{
	}

	protected virtual void DragBegin (GameObject from)
	{
	}

	protected virtual void DragMove (GameObject from, GameObject to)
	{
	}

	protected virtual void DragEnd (GameObject from, GameObject to)
	{
	}

	protected override void OnDragBeginHandle (Vector2 fingerPos, Vector2 startPos)
	{
		base.OnDragBeginHandle (fingerPos, startPos);

		dragOffset = transform.position - GetWorldPos (startPos);
		dragOffset.z = 0;

		DragBegin (gameObject);
	}

	protected override void OnDragMoveHandle (Vector2 fingerPos, Vector2 delta)
	{
		base.OnDragMoveHandle (fingerPos, delta);

		Vector3 pos = GetWorldPos (fingerPos) + dragOffset;
		pos.z = transform.position.z;
		transform.position = pos;

		DragMove (gameObject, GetObjectByScreenPos (fingerPos));
	}

	protected override void OnDragEndHandle (Vector2 fingerPos)
	{
		base.OnDragEndHandle (fingerPos);

		DragEnd (gameObject, GetObjectByScreenPos (fingerPos));
	}

	protected GameObject GetObjectByScreenPos (Vector2 screenPos)
	{
		return EgoTool.PickObject2D (screenPos, Camera.main, dropLayer);
	}

	protected void ResetToOriginalPos ()
	{
		transform.position = originalPos;
	}
}
