// Stand-in for NGUI's TweenOrthoSize: tweens the orthographic size of the camera on this object from `from` to `to`.
using UnityEngine;

public class TweenOrthoSize : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float value
	{
		get { return GetComponent<Camera>().orthographicSize; }
		set { GetComponent<Camera>().orthographicSize = value; }
	}

	protected override void OnUpdate (float factor, bool isFinished)
	{
		value = from * (1f - factor) + to * factor;
	}
}
