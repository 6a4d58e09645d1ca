// Stand-in for the Unity engine: Screen (a 640x1136 portrait phone, settable by the host) and SleepTimeout
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 640;
		public static int height = 1136;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int SystemSetting = -2;
	}
}
