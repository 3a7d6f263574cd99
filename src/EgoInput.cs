using UnityEngine;

/// <summary>
/// EgoInput
/// 输入检测
/// 由于types的不同，所以采用的自定义的事件
/// TouchEgoInput to find press/tap/drag events on a collider and send them back to the owner in a form of messages.
/// </summary>
public class EgoInput : BaseObject
{
	private int fingerIndex = -1;
	
	protected override void OnEnable ()
	{
		base.OnEnable ();

		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;

	}
	
	protected override void OnDisable ()
	{
		base.OnDisable ();

		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;

	}

	protected virtual void FingerGestures_OnFingerUp (int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		if (this.fingerIndex == fingerIndex) {

			this.fingerIndex = -1;

			OnTapUp (fingerPos, timeHeldDown);

		}
	}

	private void OnEgoFingerTap (EgoFingerParam param)
	{
		Vector2 fingerPos = param.fingerPos;
		
		int tapCount = param.tapCount;
		
		OnTapClick (fingerPos, tapCount);
	}

	private void OnEgoFingerDown (EgoFingerParam param)
	{
		Vector2 fingerPos = param.fingerPos;

		this.fingerIndex = param.fingerIndex;

		OnTapDown (fingerPos);

	}

	protected virtual void OnTapDown (Vector2 fingerPos)
	{

	}

	protected virtual void OnTapUp (Vector2 fingerPos, float timeHeldDown)
	{

	}

	protected virtual void OnTapClick (Vector2 fingerPos, int tapCount)
	{

	}
}
