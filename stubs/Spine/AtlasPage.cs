// Stand-in for Spine's AtlasPage: only named by src's TextureLoader interface; no atlas is loaded here.
namespace Spine
{
	public class AtlasPage
	{
	}
}
