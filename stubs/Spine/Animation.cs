// Stand-in for Spine's Animation: a name, a duration and the timed events a SkeletonDataAsset lists for it.
using System.Collections.Generic;

namespace Spine
{
	public class Animation
	{
		public string Name { get; private set; }
		public float Duration { get; private set; }
		// (time, event name), sorted by time.
		internal readonly List<(float time, string name)> events;

		public Animation (string name, float duration, List<(float time, string name)> events)
		{
			Name = name;
			Duration = duration;
			this.events = events;
		}

		public override string ToString () { return Name; }
	}
}
