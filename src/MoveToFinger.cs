/*
 * Jumps the object to the world point under each new finger touch, and listens to the global
 * finger-down event only while enabled.
 */
using UnityEngine;

public class MoveToFinger : MonoBehaviour
{
    void OnEnable()
    {
        FingerGestures.OnFingerDown += OnFingerDown;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerDown -= OnFingerDown;
    }

    void OnFingerDown( int fingerIndex, Vector2 fingerPos )
    {
        // move to finger position
        transform.position = GetWorldPos( fingerPos );
    }

    /// <summary>
    /// Returns the world position corresponding to the given screen position.
    /// </summary>
    Vector3 GetWorldPos( Vector2 screenPos )
    {
        var cam = Camera.main;
        // The depth is the object's z distance from the main camera, so with a camera looking
        // along z the object keeps its current z.
        return cam.ScreenToWorldPoint( new Vector3( screenPos.x, screenPos.y, Mathf.Abs( transform.position.z - cam.transform.position.z ) ) );
    }
}
