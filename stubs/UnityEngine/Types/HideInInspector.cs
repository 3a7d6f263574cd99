// Stand-in for UnityEngine.HideInInspector: marks a field the inspector does not show (it stays serialized).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class HideInInspector : Attribute { }
}
