// Stand-in for Spine.Unity's SpineAnimation attribute: marks a string field as an animation name of dataField's skeleton.
namespace Spine.Unity
{
	public class SpineAnimation : SpineAttributeBase
	{
		public SpineAnimation (string startsWith = "", string dataField = "")
		{
			this.startsWith = startsWith;
			this.dataField = dataField;
		}
	}
}
