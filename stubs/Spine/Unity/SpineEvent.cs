// Stand-in for Spine.Unity's SpineEvent attribute: marks a string field as an event name of dataField's skeleton.
namespace Spine.Unity
{
	public class SpineEvent : SpineAttributeBase
	{
		public SpineEvent (string startsWith = "", string dataField = "")
		{
			this.startsWith = startsWith;
			this.dataField = dataField;
		}
	}
}
