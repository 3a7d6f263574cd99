/*
 * Describes one colored line segment between two Vector3 points.
 */
using UnityEngine;

public struct DrawLineVO
{
    public Vector3 from;
    public Vector3 to;
    public Color color;
} ;
