// Stand-in for the Unity engine: Time, advanced by the frame loop by a fixed step each frame (deterministic).
namespace UnityEngine
{
	public static class Time
	{
		public const float Step = 1f / 30f;

		internal static float s_time;
		internal static float s_deltaTime = Step;
		internal static float s_realtime;
		internal static int s_frameCount;
		internal static bool s_inFixed;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = Step;

		public static float time { get { return s_time; } }
		public static float deltaTime { get { return s_inFixed ? fixedDeltaTime * timeScale : s_deltaTime; } }
		public static float smoothDeltaTime { get { return s_deltaTime; } }
		public static float realtimeSinceStartup { get { return s_realtime; } }
		public static int frameCount { get { return s_frameCount; } }
	}
}
