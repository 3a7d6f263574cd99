// Stand-in for UnityEngine.Random: a System.Random underneath; int Range excludes max, float Range includes it.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();
		static int currentSeed;

		public static void InitState(int seed) { currentSeed = seed; rng = new System.Random(seed); }

		public static int seed { get { return currentSeed; } set { InitState(value); } }

		public static float value { get { return (float)(rng.Next(0x1000001) / (double)0x1000000); } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static int Range(int min, int max)
		{
			if (min == max) return min;
			return min < max ? rng.Next(min, max) : max + 1 + rng.Next(min - max);
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				double a = rng.NextDouble() * 2.0 * System.Math.PI, r = System.Math.Sqrt(rng.NextDouble());
				return new Vector2((float)(r * System.Math.Cos(a)), (float)(r * System.Math.Sin(a)));
			}
		}
	}
}
