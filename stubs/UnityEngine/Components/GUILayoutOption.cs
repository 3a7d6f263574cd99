// Stand-in for UnityEngine.GUILayoutOption: a layout hint (nothing is laid out here).
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal GUILayoutOption()
		{
		}
	}
}
