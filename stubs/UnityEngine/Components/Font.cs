// Stand-in for UnityEngine.Font: a named font with the material its text is drawn with.
namespace UnityEngine
{
	public class Font : Object
	{
		public Material material;
	}
}
