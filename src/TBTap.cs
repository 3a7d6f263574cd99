/*
 * Fires a tap event only when the gesture's tap count equals the configured tapCount. It stores
 * the finger data on the base first, then notifies OnTap subscribers and sends the message.
 */
using UnityEngine;

/// <summary>
/// Toolbox event: notifies completion of a Tap gesture
/// </summary>
[AddComponentMenu( "FingerGestures/Toolbox/Tap" )]
public class TBTap : TBComponent
{
    /// <summary>
    /// Invoked when this event occurs.
    /// </summary>
    public event EventHandler<TBTap> OnTap;

    /// <summary>
    /// Optionally specify the required tap count for this event to trigger.
    /// </summary>
    public int tapCount = 1;

    /// <summary>
    /// Message to be sent back to other components and game objects
    /// </summary>
    public TBComponent.Message message = new TBComponent.Message( "OnTap" );

    public bool RaiseTap( int fingerIndex, Vector2 fingerPos, int tapCount )
    {
        // On a mismatch it returns false and stores and sends nothing. For example, tapCount 2
        // ignores a single tap (count 1) and fires on a double tap.
        if( tapCount != this.tapCount )
            return false;

        FingerIndex = fingerIndex;
        FingerPos = fingerPos;

        if( OnTap != null )
            OnTap( this );

        Send( message );

        return true;
    }
}
