// Stand-in for the Unity engine: Application; scene loads are handed to the host through EngineLoop.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static int s_loadedLevel;

		public static int targetFrameRate = 60;
		public static bool runInBackground;
		public static RuntimePlatform platform = RuntimePlatform.Android;

		public static int loadedLevel { get { return s_loadedLevel; } }
		public static bool isPlaying { get { return true; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string persistentDataPath { get { return Path.Combine(Path.GetTempPath(), "game-persistent"); } }
		public static string version { get { return "1.0"; } }
		/// <summary>
		/// Always reports a local network; Unity reports the device's actual connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static void LoadLevel(int index)
		{
			EngineLoop.RequestLoad(index, new AsyncOperation());
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation();
			EngineLoop.RequestLoad(index, op);
			return op;
		}

		/// <summary>
		/// Only logs the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineLoop.s_quitRequested = true;
		}
	}
}
