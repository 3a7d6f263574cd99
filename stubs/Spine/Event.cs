// Stand-in for Spine's Event: one firing of a timed event (its EventData and its time in the animation).
namespace Spine
{
	public class Event
	{
		public EventData Data { get; private set; }
		public float Time { get; private set; }

		public Event (float time, EventData data)
		{
			Time = time;
			Data = data;
		}

		public override string ToString () { return Data.Name; }
	}
}
