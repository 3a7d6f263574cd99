// Stand-in for UnityEngine.Debug: messages go to stdout with their level and to Application.logMessageReceived.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write (LogType type, object message, string stackTrace = "")
		{
			string text = message == null ? "Null" : message.ToString ();
			Console.WriteLine ("[" + type + "] " + text);
			Application.RaiseLog (text, stackTrace, type);
		}

		public static void Log (object message) { Write (LogType.Log, message); }
		/// <summary>
		/// The context is ignored here; Unity uses it to highlight that object when the message is
		/// clicked.
		/// </summary>
		public static void Log (object message, Object context) { Write (LogType.Log, message); }
		public static void LogWarning (object message) { Write (LogType.Warning, message); }
		public static void LogError (object message) { Write (LogType.Error, message); }
		public static void LogError (object message, Object context) { Write (LogType.Error, message); }
		public static void LogException (Exception exception) { Write (LogType.Exception, exception.GetType ().Name + ": " + exception.Message, exception.StackTrace ?? ""); }
		public static void LogException (Exception exception, Object context) { LogException (exception); }
	}
}
