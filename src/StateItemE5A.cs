/*
 * Cell state for the drag puzzle: empty cells accept a piece, and GameE5A finishes only when every
 * cell is full.
 */
using UnityEngine;

public class StateItemE5A : BaseObject
{
    public enum PuzzleState
    {
        empty, full
    }

    public PuzzleState state;

    public GameObject child;

    public void ChangeState(PuzzleState state)
    {
        this.state = state;
    }

    public bool IsAllowPut
    {
        get {
            return state == PuzzleState.empty;
        }
    }

    public bool IsFull
    {
        get {
            return state == PuzzleState.full;
        }
    }
}
