// Stand-in for UnityEngine.MonoBehaviour: coroutines and Invoke on the engine stand-in's frame loop.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal readonly List<InvokeEntry> invokes = new List<InvokeEntry> ();

		internal class InvokeEntry
		{
			public string method;
			public float time;
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			// In this stub a null routine returns null and logs nothing. Unity's StartCoroutine
			// instead throws a NullReferenceException for a null routine.
			if (routine == null) return null;
			if (!gameObject.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine (this, routine);
			coroutines.Add (co);
			co.Advance ();
			return co;
		}
		public Coroutine StartCoroutine (string methodName) { return StartCoroutine (methodName, null); }
		public Coroutine StartCoroutine (string methodName, object value)
		{
			MethodInfo m = EngineHost.FindMethod (GetType (), methodName);
			if (m == null) { Debug.LogError ("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)m.Invoke (this, m.GetParameters ().Length == 1 ? new[] { value } : null);
			Coroutine co = StartCoroutine (routine);
			if (co != null) co.methodName = methodName;
			return co;
		}
		public void StopCoroutine (string methodName) { foreach (var co in coroutines.ToArray ()) if (co.methodName == methodName) co.Stop (); }
		public void StopAllCoroutines () { foreach (var co in coroutines.ToArray ()) co.Stop (); }

		public void Invoke (string methodName, float time) { invokes.Add (new InvokeEntry { method = methodName, time = Time.time + time }); }
		public void CancelInvoke () { invokes.Clear (); }
		public void CancelInvoke (string methodName) { invokes.RemoveAll (i => i.method == methodName); }
		public bool IsInvoking (string methodName) { return invokes.Exists (i => i.method == methodName); }
	}

	// Stand-in for UnityEngine.Coroutine: a running routine with its stack of nested IEnumerators.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal string methodName;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal object waitingFor;
		internal bool finished;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine) { this.owner = owner; root = routine; stack.Push (routine); }

		internal void Stop () { finished = true; stack.Clear (); owner.coroutines.Remove (this); }

		// Whether the thing this routine waits on lets it go on in this phase of the frame.
		internal bool Ready (bool endOfFrame)
		{
			switch (waitingFor) {
			case null: return !endOfFrame;
			case WaitForEndOfFrame _: return endOfFrame;
			case WaitForSeconds w: return !endOfFrame && Time.time >= w.until;
			case Coroutine c: return !endOfFrame && c.finished;
			case AsyncOperation op: return !endOfFrame && op.isDone;
			case CustomYieldInstruction y: return !endOfFrame && !y.keepWaiting;
			default: return !endOfFrame;
			}
		}

		internal void Advance ()
		{
			while (!finished && stack.Count > 0) {
				IEnumerator top = stack.Peek ();
				bool more;
				try { more = top.MoveNext (); }
				catch (System.Exception e) { Debug.LogException (e, owner); Stop (); return; }
				if (finished) return;
				if (!more) { stack.Pop (); continue; }
				object current = top.Current;
				if (current is IEnumerator nested) { stack.Push (nested); continue; }
				if (current is WaitForSeconds w) w.until = Time.time + w.seconds;
				waitingFor = current;
				return;
			}
			if (!finished) Stop ();
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		internal float until;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext () { return keepWaiting; }
		public void Reset () { }
	}

	// Stand-in for UnityEngine.AsyncOperation: a scene load that reports progress up to 0.9 and waits for allowSceneActivation.
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}
}
