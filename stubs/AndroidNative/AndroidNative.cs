// Stand-in for the Android Native plug-in (AndroidNative): its toast is AndroidToast's.
public static class AndroidNative
{
	public static void ShowToastNotification(string text, int duration)
	{
		AndroidToast.ShowToastNotification(text, duration);
	}
}
