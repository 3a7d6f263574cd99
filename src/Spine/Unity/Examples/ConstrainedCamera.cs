/*
 * Follows target plus offset inside the min–max box, easing toward it each frame.
 */
using UnityEngine;

namespace Spine.Unity.Examples{
public class ConstrainedCamera : MonoBehaviour {
	public Transform target;
	public Vector3 offset;
	public Vector3 min;
	public Vector3 max;
	public float smoothing = 5f;

	void LateUpdate () {
		Vector3 targetCam = target.position + offset;
		targetCam.x = Mathf.Clamp(targetCam.x, min.x, max.x);
		targetCam.y = Mathf.Clamp(targetCam.y, min.y, max.y);
		targetCam.z = Mathf.Clamp(targetCam.z, min.z, max.z);
		// With smoothing 5 at 60 fps, about 8% of the remaining gap closes each frame.
		transform.position = Vector3.Lerp(transform.position, targetCam, smoothing * Time.deltaTime);
	}
}
}
