/*
 * Forwards finger input from this drag area to GameF0A as world positions. Drag-begin and
 * drag-move positions are first clamped into the area's rect, while drag-end and press positions
 * are passed on unclamped. Presses, like drags, are ignored while !ControlEnable.
 */
using UnityEngine;

public class DragAreaF0A : EgoDragArea
{
    public GameF0A game;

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

    protected override void OnPress(bool isPressed)
    {
        base.OnPress(isPressed);
        if (isPressed && ControlEnable)
        {
            // Press events carry no finger position, so the last NGUI event position is used
            // instead.
            game.OnPress(GetWorldPos(UICamera.lastEventPosition));
        }
    }
}
