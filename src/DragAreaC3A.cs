/*
 * Forwards drag begin, move and end to GameC3A as world positions; begin and move positions are
 * first clamped by RestricInRect, while the end position is passed unclamped.
 */
using UnityEngine;

public class DragAreaC3A : EgoDragArea
{
	public GameC3A game;

	protected override void OnDragBeginHandle (Vector2 fingerPos, Vector2 startPos)
	{
		base.OnDragBeginHandle (fingerPos, startPos);
		Vector2 worldPos = GetWorldPos(fingerPos);
		// 限制区域
		RestricInRect (ref worldPos);
		game.DragBegin (worldPos);
	}

	protected override void OnDragMoveHandle (Vector2 fingerPos, Vector2 delta)
	{
		base.OnDragMoveHandle (fingerPos, delta);
		Vector2 worldPos = GetWorldPos(fingerPos);
		// 限制区域
		RestricInRect (ref worldPos);
		game.DragMove (worldPos);
	}

	protected override void OnDragEndHandle (Vector2 fingerPos)
	{
		base.OnDragEndHandle (fingerPos);
		game.DragEnd (GetWorldPos (fingerPos));
	}
}
