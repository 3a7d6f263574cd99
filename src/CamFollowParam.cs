// A set of CameraFollow settings that CameraFollow.SetProperty applies at once.
using System;
using UnityEngine;

[Serializable]
public class CamFollowParam
{
	public float tweenSpeed = 5f;
	public Vector3 distanceToTarget = new Vector3(0, 0, -10);
	public bool distanceWithFace = false;
	public Vector2 deadZone = new Vector2(2f, 2f);
}
