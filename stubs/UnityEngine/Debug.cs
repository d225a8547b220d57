// Stand-in for the engine's Debug: the log goes to standard output (and the host's Log list).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string line, bool error)
		{
			// the game's socket logs from its receive thread
			lock (UnityHost.Log)
			{
				UnityHost.Log.Add(line);
				if (error)
					UnityHost.Errors.Add(line);
				Console.WriteLine(line);
			}
		}

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString(), false); }
		public static void LogWarning(object message) { Write("Warning: " + message, false); }
		public static void LogError(object message) { Write("Error: " + message, true); }
		public static void LogException(Exception exception) { Write("Exception: " + exception, true); }

		// Lines and rays are drawn in the editor's scene view only; there is none here.
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
