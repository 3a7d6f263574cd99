/*
 * Transform shortcuts: set the local rotation about Z (keeping X and Y) and read the local Y.
 */
using UnityEngine;

public static class ExtraTransform
{
	public static void SetLocalAngleZ(this Transform target, float angle)
	{
		Vector3 euler = target.localEulerAngles;
		euler.z = angle;
		target.localEulerAngles = euler;
	}

	public static float GetLocalY(this Transform target)
	{
		return target.localPosition.y;
	}
}
