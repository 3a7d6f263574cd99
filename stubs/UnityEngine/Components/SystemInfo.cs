// Stand-in for UnityEngine.SystemInfo: the device model of this machine.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel { get { return System.Environment.MachineName; } }
	}
}
