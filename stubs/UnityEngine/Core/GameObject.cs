// Stand-in for UnityEngine.GameObject: active state, components, tags and layers, finds and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool keepOnLoad, isAsset;
		bool active = true;
		Transform trans;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name) : this (name, new Type[0]) { }
		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			trans = new Transform ();
			trans.owner = this;
			this.components.Add (trans);
			EngineHost.Register (this);
			foreach (Type t in components) AddComponent (t);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag here, and CompareTag is a plain string comparison; Unity
		/// throws when a tag that isn't defined in the tag manager is set.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is kept as the layer here, whereas Unity only accepts layers from 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public bool CompareTag (string t) { return tag == t; }

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && !isAsset && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value)
		{
			if (active == value || destroyed) return;
			bool was = activeInHierarchy;
			active = value;
			EngineHost.HierarchyActiveChanged (this, was);
		}

		internal void SetActiveSilently (bool value) { active = value; }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type type)
		{
			if (type == typeof (Transform)) return trans;
			foreach (RequireComponent required in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (required.m_Type0) == null) AddComponent (required.m_Type0);
			var c = (Component)Activator.CreateInstance (type, true);
			EngineHost.InitSerializedFields (c, 0);
			c.owner = this;
			components.Add (c);
			EngineHost.ComponentAdded (c);
			return c;
		}

		public T GetComponent<T> () { foreach (var c in components) if (!c.destroyed && c is T t) return t; return default (T); }
		public Component GetComponent (Type type) { foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType (c)) return c; return null; }
		public T[] GetComponents<T> () { return components.Where (c => !c.destroyed).OfType<T> ().ToArray (); }
		public T GetComponentInChildren<T> (bool includeInactive = false) { return GetComponentsInChildren<T> (includeInactive).FirstOrDefault (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			var list = new List<T> ();
			CollectChildren (this, includeInactive, list);
			return list.ToArray ();
		}
		static void CollectChildren<T> (GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange (go.GetComponents<T> ());
			foreach (Transform child in go.trans.children.ToArray ()) CollectChildren (child.gameObject, includeInactive, list);
		}
		public T GetComponentInParent<T> () { return GetComponentsInParent<T> ().FirstOrDefault (); }
		public T[] GetComponentsInParent<T> (bool includeInactive = false)
		{
			var list = new List<T> ();
			for (Transform t = trans; t != null; t = t.parent)
				if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange (t.gameObject.GetComponents<T> ());
			return list.ToArray ();
		}

		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage (methodName, null, options); }
		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			if (!EngineHost.Send (this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards (string methodName, SendMessageOptions options) { SendMessageUpwards (methodName, null, options); }
		public void SendMessageUpwards (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			for (Transform t = trans; t != null; t = t.parent) received |= EngineHost.Send (t.gameObject, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string name)
		{
			if (name.Contains ("/")) {
				string[] parts = name.Trim ('/').Split ('/');
				foreach (GameObject root in EngineHost.Roots ()) {
					if (root.name != parts[0] || !root.activeInHierarchy) continue;
					Transform found = parts.Length == 1 ? root.trans : root.trans.Find (string.Join ("/", parts.Skip (1)));
					if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
				}
				return null;
			}
			return EngineHost.AllGameObjects ().FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}
	}
}
