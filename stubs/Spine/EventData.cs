// Stand-in for Spine's EventData: the name of a timed event.
namespace Spine
{
	public class EventData
	{
		public string Name { get; private set; }

		public EventData (string name) { Name = name; }
	}
}
