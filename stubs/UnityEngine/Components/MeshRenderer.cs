// Stand-in for UnityEngine.MeshRenderer: a Renderer that draws a mesh (here TextMesh text).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
