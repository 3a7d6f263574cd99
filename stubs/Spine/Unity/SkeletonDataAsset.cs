// Stand-in for Spine.Unity.SkeletonDataAsset: a blank placeholder listing animation durations and timed events.
using System.Collections.Generic;

namespace Spine.Unity
{
	public class SkeletonDataAsset : UnityEngine.Object
	{
		// Filled by host or test code. An animation not listed lasts 1 s.
		public List<(string name, float duration)> animations = new List<(string name, float duration)> ();
		public List<(string animation, string name, float time)> events = new List<(string animation, string name, float time)> ();

		public Animation FindAnimation (string animationName)
		{
			float duration = 1f;
			foreach (var a in animations) {
				if (a.name == animationName) duration = a.duration;
			}
			var timed = new List<(float time, string name)> ();
			foreach (var e in events) {
				if (e.animation == animationName) timed.Add ((e.time, e.name));
			}
			timed.Sort ((x, y) => x.time.CompareTo (y.time));
			return new Animation (animationName, duration, timed);
		}
	}
}
