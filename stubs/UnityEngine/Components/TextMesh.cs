// Stand-in for UnityEngine.TextMesh: text shown in the world with a font.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
	}
}
