using UnityEngine;

/// <summary>
/// Debug output of the game: every message goes to Debug.Log, whatever its type
/// (strings, numbers, flags, enums, vectors are all printed with their ToString).
/// </summary>
public static class FADebug
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}
}
