// Stand-in for UnityEngine.Texture: size and sampling settings.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int anisoLevel = 1;

		public virtual int width { get { return 0; } }

		public virtual int height { get { return 0; } }
	}
}
