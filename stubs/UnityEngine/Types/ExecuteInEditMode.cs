// Stand-in for UnityEngine.ExecuteInEditMode: editor-only marker, no effect at run time.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
	public sealed class ExecuteInEditMode : Attribute { }
}
