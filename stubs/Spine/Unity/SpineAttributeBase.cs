// Stand-in for Spine.Unity's SpineAttributeBase: the inspector drop-down attributes' common fields.
using UnityEngine;

namespace Spine.Unity
{
	public abstract class SpineAttributeBase : PropertyAttribute
	{
		public string startsWith = "";
		public string dataField = "";
	}
}
