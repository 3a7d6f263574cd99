// Stand-in for UnityEngine.AndroidJavaClass off Android: constructing one throws (see AndroidJavaObject), so nothing here reaches Java.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className)
		{
		}
	}
}
