/*
 * Records the finger and position of a finished long press on the TBComponent base, then notifies
 * OnLongPress subscribers in C# and sends the configured message to other objects.
 */
using UnityEngine;

/// <summary>
/// Toolbox event: notifies completion of a LongPress gesture
/// </summary>
[AddComponentMenu( "FingerGestures/Toolbox/LongPress" )]
public class TBLongPress : TBComponent
{
    /// <summary>
    /// Invoked when this event occurs.
    /// </summary>
    public event EventHandler<TBLongPress> OnLongPress;

    /// <summary>
    /// Message to be sent back to other components and game objects
    /// </summary>
    public TBComponent.Message message = new TBComponent.Message( "OnLongPress" );

    /// <summary>
    /// Always returns true, because a long press has no count to filter on and every call fires.
    /// </summary>
    public bool RaiseLongPress( int fingerIndex, Vector2 fingerPos )
    {
        // Stored before notifying, so handlers that read FingerIndex and FingerPos see this press.
        FingerIndex = fingerIndex;
        FingerPos = fingerPos;

        if( OnLongPress != null )
            OnLongPress( this );

        Send( message );

        return true;
    }
}
