// Stand-in for the Android Native plug-in (AndroidSocialGate): the Android share sheet, written to the log.
using UnityEngine;

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, Texture2D image, string packageNamePattern)
	{
		Debug.Log("AndroidSocialGate share: " + caption + " | " + message + (string.IsNullOrEmpty(packageNamePattern) ? string.Empty : " -> " + packageNamePattern));
	}
}
