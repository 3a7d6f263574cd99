/*
 * Three rotate modes numbered 0 to 2, with Tangent as the default.
 */
namespace Spine
{

	public enum RotateMode
	{
		Tangent, Chain, ChainScale
	}
}
