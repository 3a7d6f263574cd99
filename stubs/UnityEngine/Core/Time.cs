// Stand-in for UnityEngine.Time: the engine stand-in's fixed-step clock (no wall-clock waits).
namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Unlike Unity's wall-clock value, this stub returns the stepped unscaled time.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = Mathf.Max (0f, value); } }

		internal static void Advance (float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			unscaledTime += step;
			deltaTime = step * scale;
			time += deltaTime;
		}

		internal static void Reset ()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
			frameCount = 0;
			scale = 1f;
		}
	}
}
