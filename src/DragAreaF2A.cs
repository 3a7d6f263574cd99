/*
 * Converts finger input on this drag area to world positions for GameF2A. Begin and move positions
 * are clamped to the area's rect, but the end position is passed unclamped, and unlike the F0A
 * area no press events are forwarded.
 */
using UnityEngine;

public class DragAreaF2A : EgoDragArea
{
    public GameF2A game;

    protected override void OnDragBeginHandle(Vector2 fingerPos, Vector2 startPos)
    {
        base.OnDragBeginHandle(fingerPos, startPos);
        Vector2 _worldPos = GetWorldPos(fingerPos);
        RestricInRect(ref _worldPos);
        game.DragBegin(_worldPos);
    }

    protected override void OnDragMoveHandle(Vector2 fingerPos, Vector2 delta)
    {
        base.OnDragMoveHandle(fingerPos, delta);
        Vector2 _worldPos = GetWorldPos(fingerPos);
        RestricInRect(ref _worldPos);
        game.DragMove(_worldPos);
    }

    protected override void OnDragEndHandle(Vector2 fingerPos)
    {
        base.OnDragEndHandle(fingerPos);
        game.DragEnd(GetWorldPos(fingerPos));
    }
}
