// Stand-in for the Unity engine's player loop: the object registry, lifecycle messages, the fixed-step frame,
// coroutines, invokes, destruction at the end of a frame and scene loading through builders that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>
		/// Each frame hands this fixed step to Time.Advance, so game time moves by exactly one
		/// thirtieth of a second a frame, whereas a Unity frame's length follows the real frame
		/// rate.
		/// </summary>
		public const float FrameStep = 1f / 30f;
		static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Object> destroyQueue = new List<Object> ();
		static readonly List<KeyValuePair<Object, float>> delayedDestroys = new List<KeyValuePair<Object, float>> ();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action> ();
		static readonly List<string> sceneOrder = new List<string> ();
		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo> ();
		static string pendingScene;
		static AsyncOperation pendingOperation;

		/// <summary>Raised each frame after the host's input is set, before the Update callbacks.</summary>
		public static event Action BeforeUpdate;
		/// <summary>Raised each frame after LateUpdate (2D triggers, visibility, FingerGestures' finger events).</summary>
		public static event Action AfterUpdate;
		public static bool QuitRequested { get; internal set; }
		public static string LoadedScene { get; private set; } = "";

		/// <summary>A fresh world: every object is destroyed and time starts again.</summary>
		public static void Reset (string persistentDataPath = null)
		{
			foreach (GameObject go in objects.ToArray ()) if (go.transform.parent == null) DestroyQuietly (go);
			objects.Clear ();
			destroyQueue.Clear ();
			delayedDestroys.Clear ();
			sceneBuilders.Clear ();
			sceneOrder.Clear ();
			pendingScene = null;
			pendingOperation = null;
			BeforeUpdate = null;
			AfterUpdate = null;
			QuitRequested = false;
			LoadedScene = "";
			Time.Reset ();
			Input.Reset ();
			if (persistentDataPath != null) Application.persistentDataPath = persistentDataPath;
			PlayerPrefs.Reload ();
		}

		public static void RegisterScene (string name, Action builder)
		{
			sceneBuilders[name] = builder;
			if (!sceneOrder.Contains (name)) sceneOrder.Add (name);
		}

		/// <summary>A prefab asset: a GameObject outside the scene (never awake, updated or found) for Instantiate.</summary>
		public static GameObject CreatePrefab (string name)
		{
			var go = new GameObject (name);
			go.isAsset = go.keepOnLoad = true;
			return go;
		}

		public static void RunFor (float seconds) { Step (Mathf.Max (1, Mathf.CeilToInt (seconds / FrameStep - 0.001f))); }

		public static void Step (int frames = 1)
		{
			for (int i = 0; i < frames && !QuitRequested; i++) Frame ();
		}

		static void Frame ()
		{
			Time.Advance (FrameStep);
			Input.BeginFrame ();
			Guard (BeforeUpdate);
			foreach (MonoBehaviour mb in Behaviours ()) {
				if (!mb.started && mb.onEnabledCalled && !mb.destroyed) {
					mb.started = true;
					object result = Call (mb, "Start", null);
					if (result is IEnumerator routine) mb.StartCoroutine (routine);
				}
			}
			// One physics step per frame: FixedUpdate runs before Update, as Unity orders them.
			foreach (MonoBehaviour mb in Behaviours ()) if (mb.started && mb.onEnabledCalled && !mb.destroyed) Call (mb, "FixedUpdate", null);
			foreach (MonoBehaviour mb in Behaviours ()) if (mb.started && mb.onEnabledCalled && !mb.destroyed) Call (mb, "Update", null);
			foreach (MonoBehaviour mb in Behaviours ()) RunInvokes (mb);
			RunCoroutines (false);
			foreach (MonoBehaviour mb in Behaviours ()) if (mb.started && mb.onEnabledCalled && !mb.destroyed) Call (mb, "LateUpdate", null);
			Guard (AfterUpdate);
			GUI.BeginFrame ();
			// OnGUI is called just once per frame here, while Unity calls it once per GUI event,
			// which is usually several times a frame.
			foreach (MonoBehaviour mb in Behaviours ()) if (mb.onEnabledCalled && !mb.destroyed) Call (mb, "OnGUI", null);
			RunCoroutines (true);
			foreach (var pair in delayedDestroys.ToArray ())
				if (Time.time >= pair.Value) { delayedDestroys.Remove (pair); MarkDestroy (pair.Key); }
			FlushDestroys ();
			UpdateSceneLoad ();
		}

		static void Guard (Action handlers)
		{
			if (handlers == null) return;
			foreach (Action a in handlers.GetInvocationList ()) {
				try { a (); } catch (Exception e) { Debug.LogException (e); }
			}
		}

		static List<MonoBehaviour> Behaviours ()
		{
			var list = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components) if (c is MonoBehaviour mb) list.Add (mb);
			return list;
		}

		static void RunInvokes (MonoBehaviour mb)
		{
			foreach (var entry in mb.invokes.ToArray ()) {
				if (mb.destroyed || !mb.invokes.Contains (entry) || Time.time < entry.time) continue;
				mb.invokes.Remove (entry);
				if (mb.gameObject.activeInHierarchy) Call (mb, entry.method, null);
			}
		}

		static void RunCoroutines (bool endOfFrame)
		{
			foreach (MonoBehaviour mb in Behaviours ())
				foreach (Coroutine co in mb.coroutines.ToArray ())
					if (!co.finished && !mb.destroyed && co.Ready (endOfFrame)) co.Advance ();
		}

		// ---- registry and finds ----
		internal static void Register (GameObject go) { objects.Add (go); }
		internal static IEnumerable<GameObject> AllGameObjects () { return objects.Where (g => !g.destroyed); }
		internal static IEnumerable<GameObject> Roots () { return AllGameObjects ().Where (g => g.transform.parent == null); }
		internal static IEnumerable<Object> FindActive (Type type)
		{
			if (type == typeof (GameObject)) return AllGameObjects ().Where (g => g.activeInHierarchy).Cast<Object> ().ToList ();
			return AllGameObjects ().Where (g => g.activeInHierarchy)
				.SelectMany (g => g.components)
				.Where (c => !c.destroyed && type.IsInstanceOfType (c) && (!(c is Behaviour b) || b.enabled))
				.Cast<Object> ().ToList ();
		}
		/// <summary>Every live component of a type, active or not (Resources.FindObjectsOfTypeAll).</summary>
		internal static IEnumerable<Object> FindAll (Type type)
		{
			if (type == typeof (GameObject)) return AllGameObjects ().Cast<Object> ().ToList ();
			return AllGameObjects ().SelectMany (g => g.components).Where (c => !c.destroyed && type.IsInstanceOfType (c)).Cast<Object> ().ToList ();
		}

		// ---- messages ----
		internal static MethodInfo FindMethod (Type type, string name)
		{
			if (methodCache.TryGetValue ((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof (MonoBehaviour); t = t.BaseType) {
				found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length <= 1 && !m.IsGenericMethodDefinition);
				if (found != null) break;
			}
			methodCache[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a Unity message on a behaviour; an exception is logged and the frame goes on.</summary>
		internal static object Call (MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = FindMethod (mb.GetType (), name);
			if (m == null) return null;
			try { return Invoke (mb, m, arg); }
			catch (Exception e) { Debug.LogException (e, mb); return null; }
		}

		static object Invoke (MonoBehaviour mb, MethodInfo m, object arg)
		{
			try {
				ParameterInfo[] ps = m.GetParameters ();
				return m.Invoke (mb, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance (ps[0].ParameterType) : null) });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
		}

		/// <summary>SendMessage on one object: every behaviour that has the method, whether enabled or not.</summary>
		internal static bool Send (GameObject go, string name, object arg)
		{
			if (go.destroyed || !go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.components.ToArray ()) {
				if (!(c is MonoBehaviour mb) || c.destroyed) continue;
				MethodInfo m = FindMethod (mb.GetType (), name);
				if (m == null) continue;
				ParameterInfo[] ps = m.GetParameters ();
				if (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType (arg)) continue;
				received = true;
				Invoke (mb, m, arg);
			}
			return received;
		}

		// ---- lifecycle ----
		internal static void ComponentAdded (Component c)
		{
			if (c.owner.activeInHierarchy) Activate (c);
		}

		static void Activate (Component c)
		{
			if (!(c is MonoBehaviour mb)) { c.awoken = true; return; }
			if (!mb.awoken) {
				mb.awoken = true;
				Call (mb, "Awake", null);
			}
			if (mb.enabled && !mb.onEnabledCalled && !mb.destroyed && mb.owner.activeInHierarchy) {
				mb.onEnabledCalled = true;
				Call (mb, "OnEnable", null);
			}
		}

		static void Deactivate (Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			if (mb.onEnabledCalled) {
				mb.onEnabledCalled = false;
				Call (mb, "OnDisable", null);
			}
		}

		internal static void EnabledChanged (Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !mb.awoken || mb.owner == null || !mb.owner.activeInHierarchy) return;
			if (b.enabled) Activate (b); else Deactivate (b);
		}

		internal static void HierarchyActiveChanged (GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive) return;
			if (now) ActivateTree (go); else DeactivateTree (go);
		}

		static void ActivateTree (GameObject go)
		{
			if (!go.activeSelf || go.destroyed) return;
			foreach (Component c in go.components.ToArray ()) if (!c.destroyed && go.activeInHierarchy) Activate (c);
			foreach (Transform child in go.transform.children.ToArray ()) ActivateTree (child.gameObject);
		}

		static void DeactivateTree (GameObject go)
		{
			foreach (Component c in go.components.ToArray ()) {
				Deactivate (c);
				if (c is MonoBehaviour mb) mb.StopAllCoroutines ();
			}
			foreach (Transform child in go.transform.children.ToArray ()) if (child.gameObject.activeSelf) DeactivateTree (child.gameObject);
		}

		// ---- destruction ----
		internal static void MarkDestroy (Object obj)
		{
			if (obj.destroyPending || obj.destroyed) return;
			obj.destroyPending = true;
			destroyQueue.Add (obj);
		}
		internal static void DestroyLater (Object obj, float time) { delayedDestroys.Add (new KeyValuePair<Object, float> (obj, time)); }

		static void FlushDestroys ()
		{
			while (destroyQueue.Count > 0) {
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt (0);
				DestroyNow (obj);
			}
		}

		internal static void DestroyNow (Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go) {
				if (go.activeInHierarchy) DeactivateTree (go);
				DestroyTree (go);
				go.transform.Detach ();
			} else if (obj is Transform) {
				Debug.LogError ("Destroying the transform component is not allowed.");
			} else if (obj is Component c) {
				Deactivate (c);
				if (c is MonoBehaviour mb && mb.awoken) { mb.StopAllCoroutines (); Call (mb, "OnDestroy", null); }
				c.destroyed = true;
				c.owner?.components.Remove (c);
			} else obj.destroyed = true;
		}

		static void DestroyTree (GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray ()) DestroyTree (child.gameObject);
			foreach (Component c in go.components.ToArray ()) {
				if (c is MonoBehaviour mb) {
					mb.StopAllCoroutines ();
					mb.invokes.Clear ();
					if (mb.awoken) Call (mb, "OnDestroy", null);
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove (go);
		}

		static void DestroyQuietly (GameObject go)
		{
			try { DestroyNow (go); } catch (Exception e) { Debug.LogException (e); }
		}

		// ---- scenes ----
		internal static int SceneIndex (string name) { return sceneOrder.IndexOf (name); }
		internal static string SceneName (int index) { return index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : null; }

		internal static void LoadScene (string name)
		{
			pendingScene = name;
			pendingOperation = null;
		}

		internal static AsyncOperation LoadSceneAsync (string name)
		{
			pendingScene = name;
			pendingOperation = new AsyncOperation ();
			return pendingOperation;
		}

		static void UpdateSceneLoad ()
		{
			if (pendingScene == null) return;
			if (pendingOperation != null) {
				// Progress climbs by a fixed 0.3 each frame, so with activation allowed the scene
				// is built on the fourth frame after the request (0.3, 0.6, 0.9, then the load),
				// however much the builder does; a real Unity load's progress follows the work
				// being done.
				if (pendingOperation.progress < 0.9f) { pendingOperation.progress = Mathf.Min (0.9f, pendingOperation.progress + 0.3f); return; }
				if (!pendingOperation.allowSceneActivation) return;
			}
			string name = pendingScene;
			AsyncOperation op = pendingOperation;
			pendingScene = null;
			pendingOperation = null;
			foreach (GameObject root in Roots ().ToArray ()) if (!root.keepOnLoad) DestroyNow (root);
			LoadedScene = name;
			if (!sceneOrder.Contains (name)) sceneOrder.Add (name);
			if (sceneBuilders.TryGetValue (name, out Action builder)) {
				try { builder (); } catch (Exception e) { Debug.LogException (e); }
			} else Debug.Log ("Scene '" + name + "' has no builder: an empty scene is loaded.");
			if (op != null) { op.progress = 1f; op.isDone = true; }
			int index = SceneIndex (name);
			foreach (MonoBehaviour mb in Behaviours ()) if (!mb.destroyed) Call (mb, "OnLevelWasLoaded", index);
		}

		internal static void RequestQuit () { QuitRequested = true; }

		// ---- serialized fields: defaults on AddComponent, copies on Instantiate ----
		static bool IsSerialized (FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			if (typeof (Delegate).IsAssignableFrom (f.FieldType)) return false;
			return f.IsPublic || f.IsDefined (typeof (SerializeField), true);
		}

		static IEnumerable<FieldInfo> Fields (Type type)
		{
			for (Type t = type; t != null && t != typeof (object) && t != typeof (Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static bool IsSerializableClass (Type t)
		{
			return t.IsClass && !t.IsAbstract && t != typeof (string) && !typeof (Object).IsAssignableFrom (t)
				&& !typeof (Delegate).IsAssignableFrom (t) && t.IsDefined (typeof (SerializableAttribute), false)
				&& !t.IsArray && !t.IsGenericType && t.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		internal static void InitSerializedFields (object obj, int depth)
		{
			// Nested serializable classes stop getting defaults past depth 6 here (CloneValue uses
			// the same cut-off), while Unity's serializer goes down to a depth of 10.
			if (depth > 6) return;
			foreach (FieldInfo f in Fields (obj.GetType ())) {
				if (!IsSerialized (f) || f.GetValue (obj) != null) continue;
				Type t = f.FieldType;
				if (t == typeof (string)) f.SetValue (obj, "");
				else if (t.IsArray && t.GetArrayRank () == 1) f.SetValue (obj, Array.CreateInstance (t.GetElementType (), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) f.SetValue (obj, Activator.CreateInstance (t));
				else if (IsSerializableClass (t)) {
					object value = Activator.CreateInstance (t, true);
					InitSerializedFields (value, depth + 1);
					f.SetValue (obj, value);
				}
			}
		}

		internal static Object Clone (Object original)
		{
			if (original == null) throw new ArgumentException ("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) {
				var copy = (Object)Activator.CreateInstance (original.GetType (), true);
				// Every instance field declared below Object is copied as it stands, private and
				// non-serialized fields included, and references are shared rather than cloned;
				// Unity's Instantiate copies only serialized fields.
				foreach (FieldInfo f in Fields (original.GetType ())) f.SetValue (copy, f.GetValue (original));
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object> ();
			GameObject clone = CopyTree (source, map);
			foreach (var pair in map.ToArray ())
				if (pair.Key is Component oc && !(oc is Transform)) {
					foreach (FieldInfo f in Fields (oc.GetType ()))
						if (IsSerialized (f)) f.SetValue (pair.Value, CloneValue (f.GetValue (oc), map, 0));
				}
			clone.name = source.name + "(Clone)";
			if (clone.activeInHierarchy) ActivateTree (clone);
			return original is GameObject ? clone : (Object)map[original];
		}

		static GameObject CopyTree (GameObject source, Dictionary<object, object> map)
		{
			var go = new GameObject (source.name);
			go.SetActive (source.activeSelf);
			go.tag = source.tag;
			go.layer = source.layer;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			// Components are attached without messages: the whole tree wakes once its fields are copied.
			go.SetActiveSilently (false);
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance (c.GetType (), true);
				copy.owner = go;
				if (c is Behaviour b) ((Behaviour)copy).SetEnabledSilently (b.enabled);
				go.components.Add (copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) {
				GameObject cc = CopyTree (child.gameObject, map);
				cc.transform.SetParentSilently (go.transform);
			}
			go.SetActiveSilently (source.activeSelf);
			return go;
		}

		static object CloneValue (object value, Dictionary<object, object> map, int depth)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue (o, out object mapped) ? mapped : o;
			Type t = value.GetType ();
			if (t.IsPrimitive || t.IsEnum || value is string || depth > 6) return value;
			if (value is Array arr) {
				Array copy = Array.CreateInstance (t.GetElementType (), arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue (CloneValue (arr.GetValue (i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) {
				var list = (IList)Activator.CreateInstance (t);
				foreach (object item in (IList)value) list.Add (CloneValue (item, map, depth + 1));
				return list;
			}
			if (t.IsValueType || IsSerializableClass (t)) {
				object copy = t.IsValueType ? value : Activator.CreateInstance (t, true);
				foreach (FieldInfo f in Fields (t))
					if (!f.IsStatic && (t.IsValueType ? !f.FieldType.IsPrimitive : IsSerialized (f))) f.SetValue (copy, CloneValue (f.GetValue (value), map, depth + 1));
				return copy;
			}
			return value;
		}
	}
}
