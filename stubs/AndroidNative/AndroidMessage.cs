// Stand-in for the Android Native plug-in (AndroidMessage): a native message box, written to the log.
using UnityEngine;

public static class AndroidMessage
{
	public static void Create(string title, string message)
	{
		Debug.Log("AndroidMessage: " + title + ": " + message);
	}
}
