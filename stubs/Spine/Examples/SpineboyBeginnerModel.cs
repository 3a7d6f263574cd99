// Stand-in for Spine's example SpineboyBeginnerModel: body state and the Try* actions its input script calls.
using System;
using System.Collections;
using UnityEngine;

namespace Spine.Unity.Examples
{
	public class SpineboyBeginnerModel : MonoBehaviour
	{
		const float JumpDuration = 1.2f;

		public SpineBeginnerBodyState state;
		public float shootInterval = 0.12f;

		float lastShootTime = float.NegativeInfinity;

		public event Action ShootEvent;

		// Outside a jump the state follows whether it moves.
		public void TryMove (float speed)
		{
			if (state != SpineBeginnerBodyState.Jumping) {
				state = speed == 0f ? SpineBeginnerBodyState.Idle : SpineBeginnerBodyState.Running;
			}
		}

		public void TryJump ()
		{
			if (state != SpineBeginnerBodyState.Jumping) StartCoroutine (Jump ());
		}

		// Shoots at most once per shootInterval.
		public void TryShoot ()
		{
			if (Time.time - lastShootTime <= shootInterval) return;
			lastShootTime = Time.time;
			ShootEvent?.Invoke ();
		}

		IEnumerator Jump ()
		{
			state = SpineBeginnerBodyState.Jumping;
			yield return new WaitForSeconds (JumpDuration);
			state = SpineBeginnerBodyState.Idle;
		}
	}
}
