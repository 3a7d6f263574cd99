// Stand-in for UnityEngine.Random: a System.Random underneath; int Range excludes max, float Range includes it.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)(rng.Next(0x1000001) / (double)0x1000000);
		}

		public static int Range(int min, int max)
		{
			if (min == max) return min;
			return min < max ? rng.Next(min, max) : max + 1 + rng.Next(min - max);
		}
	}
}
