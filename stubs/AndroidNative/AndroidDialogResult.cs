// Stand-in for the Android Native plug-in (AndroidDialogResult): the button a native dialog was closed with.
public enum AndroidDialogResult
{
	YES,
	NO
}
