/// <summary>
/// Older home of the platform ids. eOSType names the same values as OSType, so
/// Mng_Server.osType compares with Global_Define.eOSType.Android directly.
/// </summary>
public class Global_Define
{
	public static class eOSType
	{
		public const OSType Android = OSType.Android;
	}
}
