/*
 * Curve maths: the point at t (0..1) on the cubic Bezier curve with control points p0..p3.
 */
using UnityEngine;

public static class Mathfx
{
	public static Vector2 CubicBezier(float t, Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3)
	{
		float u = 1f - t;
		return u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3;
	}
}
