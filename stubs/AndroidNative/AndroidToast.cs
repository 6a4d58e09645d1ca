// Stand-in for the Android Native plug-in (AndroidToast): a native toast, written to the log.
using UnityEngine;

public static class AndroidToast
{
	public static void ShowToastNotification(string text, int duration)
	{
		Debug.Log("AndroidToast: " + text);
	}
}
