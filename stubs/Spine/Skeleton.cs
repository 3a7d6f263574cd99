// Stand-in for Spine's Skeleton: keeps the tint colour (R, G, B, A); nothing is drawn.
namespace Spine
{
	public class Skeleton
	{
		public float R { get; set; } = 1f;
		public float G { get; set; } = 1f;
		public float B { get; set; } = 1f;
		public float A { get; set; } = 1f;
	}
}
