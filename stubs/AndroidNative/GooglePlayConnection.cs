// Stand-in for the Android Native plug-in (GooglePlayConnection): Google Play Games sign-in; this machine has no Play services, so it stays disconnected unless a test installs them.
using System;
using UnityEngine;

namespace UnionAssets.FLE
{
	public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
	{
		// Test hook: true makes connect() succeed as on a device with Play services and a signed-in player.
		public static bool PlayServicesAvailable = false;

		public static Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };

		private GPConnectionState currentState = GPConnectionState.STATE_DISCONNECTED;

		public static GPConnectionState state
		{
			get { return IsDestroyed ? GPConnectionState.STATE_DISCONNECTED : instance.currentState; }
		}

		public void connect()
		{
			if (currentState == GPConnectionState.STATE_CONNECTED)
			{
				return;
			}

			bool success = PlayServicesAvailable;
			Debug.Log(success ? "GooglePlayConnection: connected" : "GooglePlayConnection: connect failed, Google Play services are not available");
			if (success)
			{
				currentState = GPConnectionState.STATE_CONNECTED;
			}
			ActionConnectionResultReceived(new GooglePlayConnectionResult(success));
			if (success)
			{
				dispatch("player_connected", null);
			}
		}

		public void disconnect()
		{
			if (currentState != GPConnectionState.STATE_CONNECTED)
			{
				return;
			}
			currentState = GPConnectionState.STATE_DISCONNECTED;
			dispatch("player_disconnected", null);
		}
	}
}
