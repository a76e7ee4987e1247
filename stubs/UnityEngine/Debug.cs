// Stands in for the engine's UnityEngine.Debug: one line each on standard output, then the log callback.
using System;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		static readonly object gate = new object();
		/// <summary>
		/// Fixed to false here; Unity gives true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message) { Write(LogType.Log, Text(message), null); }
		public static void LogWarning(object message) { Write(LogType.Warning, Text(message), null); }
		public static void LogError(object message) { Write(LogType.Error, Text(message), null); }
		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.ToString());
		}

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		static void Write(LogType type, string text, string stackTrace)
		{
			lock (gate)
			{
				string prefix = type == LogType.Log ? "" : type + ": ";
				string line = type == LogType.Exception ? stackTrace : text;
				Console.Out.WriteLine(prefix + line.Replace("\r", "").Replace("\n", " | "));
				Console.Out.Flush();
			}
			if (stackTrace == null) stackTrace = type == LogType.Log ? "" : Environment.StackTrace;
			Application.RaiseLog(text, stackTrace, type);
		}
	}
}
