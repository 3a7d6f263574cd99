// Stand-in for UnityEngine.AndroidJavaObject off Android: there is no Java VM here, so creating one throws as Unity does on other platforms.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected AndroidJavaObject ()
		{
			throw new Exception (GetType ().Name + " is only supported on Android");
		}

		public T Call<T> (string methodName, params object[] args)
		{
			throw new NotSupportedException ("JNI call off Android: " + methodName);
		}

		public T Get<T> (string fieldName)
		{
			throw new NotSupportedException ("JNI field off Android: " + fieldName);
		}

		public T GetStatic<T> (string fieldName)
		{
			throw new NotSupportedException ("JNI field off Android: " + fieldName);
		}
	}
}
