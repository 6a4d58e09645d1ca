// Stand-in for the Android Native plug-in (GPConnectionState): the Google Play Games connection states.
namespace UnionAssets.FLE
{
	public enum GPConnectionState
	{
		STATE_DISCONNECTED,
		STATE_CONNECTED
	}
}
