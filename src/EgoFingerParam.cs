/*
 * Carries one finger's gesture state, combining a FingerGestures swipe direction with position,
 * timing and tap data.
 */
using UnityEngine;

public struct EgoFingerParam
{
    public int fingerIndex;
    public Vector2 fingerPos;
    public Vector2 startPos;
    public int tapCount;
    public float timeHeldDown;
    public FingerGestures.SwipeDirection direction;
    public float velocity;
} ;
