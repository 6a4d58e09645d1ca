// Stand-in for the Unity engine: Debug (log lines go to standard output) and Gizmos (editor drawing, nothing drawn)
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message == null ? "Null" : message.ToString());
		}

		public static void LogError(object message)
		{
			Log(message);
		}

		public static void LogException(Exception exception)
		{
			Log(exception);
		}

		// Pauses the editor; a player goes on.
		public static void Break()
		{
		}
	}

	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}
}
