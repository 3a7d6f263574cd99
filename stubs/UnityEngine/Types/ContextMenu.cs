// Stand-in for UnityEngine.ContextMenu: an inspector menu command on a method.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public readonly string menuItem;

		public ContextMenu(string itemName) { menuItem = itemName; }
	}
}
