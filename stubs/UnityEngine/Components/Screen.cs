// Stand-in for UnityEngine.Screen: the size of the game view in pixels (1920x1080 until the host calls SetResolution).
namespace UnityEngine
{
	public static class Screen
	{
		static int screenWidth = 1920;
		static int screenHeight = 1080;

		public static int width { get { return screenWidth; } }

		public static int height { get { return screenHeight; } }

		/// <summary>Host side: sets the size the game runs at.</summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			screenWidth = width;
			screenHeight = height;
		}
	}
}
