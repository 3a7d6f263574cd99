/*
 * Forwards finger drags on this area to GameB5A as world positions. Begin and move positions are
 * clamped into the area's rect; the move keeps the finger's screen delta, which the game scales
 * itself; the end position is passed unclamped.
 */
using UnityEngine;

public class DragAreaB5A : EgoDragArea
{
	public GameB5A game;

	protected override void OnDragBeginHandle (Vector2 fingerPos, Vector2 startPos)
	{
		base.OnDragBeginHandle (fingerPos, startPos);
		Vector2 worldPos = GetWorldPos (fingerPos);
		RestricInRect (ref worldPos);
		game.DragBegin (worldPos);
	}

	protected override void OnDragMoveHandle (Vector2 fingerPos, Vector2 delta)
	{
		base.OnDragMoveHandle (fingerPos, delta);
		Vector2 worldPos = GetWorldPos (fingerPos);
		RestricInRect (ref worldPos);
		game.DragMove (worldPos, delta);
	}

	protected override void OnDragEndHandle (Vector2 fingerPos)
	{
		base.OnDragEndHandle (fingerPos);
		game.DragEnd (GetWorldPos (fingerPos));
	}
}
