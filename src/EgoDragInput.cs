/*
 * Drag input for NGUI widgets: UICamera's press and drag messages become the same handlers as
 * EgoDragArea's, with screen positions taken from UICamera.lastEventPosition. The press position
 * is kept as the drag's start.
 */
using UnityEngine;

public class EgoDragInput : EgoUIInput
{
	private Vector2 pressPos;

	protected override void OnPress (bool isPressed)
	{
		base.OnPress (isPressed);

		if (isPressed)
			pressPos = UICamera.lastEventPosition;
	}

	protected override void OnDragStart ()
	{
		base.OnDragStart ();

		OnDragBeginHandle (UICamera.lastEventPosition, pressPos);
	}

	protected override void OnDrag (Vector2 delta)
	{
		base.OnDrag (delta);

		OnDragMoveHandle (UICamera.lastEventPosition, delta);
	}

	protected override void OnDragEnd ()
	{
		base.OnDragEnd ();

		OnDragEndHandle (UICamera.lastEventPosition);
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
}
