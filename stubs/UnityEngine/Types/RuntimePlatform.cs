// Stand-in for UnityEngine.RuntimePlatform: the platforms the game can run on, with Unity's numbers.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}
}
