// Stand-in for UnityEngine.Object: names, Unity's fake null for destroyed objects, Destroy, Instantiate and finds.
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal bool destroyed;
		internal bool destroyPending;
		readonly int instanceId = ++nextId;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value ?? ""; } }

		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.destroyed; }
		public static bool operator == (Object a, Object b)
		{
			bool an = IsNull (a), bn = IsNull (b);
			if (an || bn) return an && bn;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull (o); }
		public override bool Equals (object other)
		{
			if (other == null) return IsNull (this);
			return other is Object o && this == o;
		}
		public override int GetHashCode () { return instanceId; }
		public override string ToString () { return name + " (" + GetType ().FullName + ")"; }

		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t)
		{
			if (IsNull (obj)) return;
			if (t > 0f) EngineHost.DestroyLater (obj, Time.time + t);
			else EngineHost.MarkDestroy (obj);
		}
		public static void DestroyImmediate (Object obj) { DestroyImmediate (obj, false); }
		/// <summary>
		/// allowDestroyingAssets is ignored, so an asset made by CreatePrefab is destroyed like any
		/// other object, while Unity refuses to destroy an asset unless this argument is true.
		/// </summary>
		public static void DestroyImmediate (Object obj, bool allowDestroyingAssets)
		{
			if (!IsNull (obj)) EngineHost.DestroyNow (obj);
		}
		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T Instantiate<T> (T original) where T : Object { return (T)EngineHost.Clone (original); }

		public static T FindObjectOfType<T> () where T : Object { return FindObjectsOfType<T> ().FirstOrDefault (); }
		public static T[] FindObjectsOfType<T> () where T : Object { return EngineHost.FindActive (typeof (T)).Cast<T> ().ToArray (); }
	}
}
