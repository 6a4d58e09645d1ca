// Stand-in for the Android Native plug-in (GooglePlayConnection): Google Play Games sign-in; like the Facebook stand-in it signs in a local player when the game asks, unless a test takes the Play services away.
using System;
using UnityEngine;

namespace UnionAssets.FLE
{
	public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
	{
		// Test hook: false makes connect() fail as on a device without Play services.
		public static bool PlayServicesAvailable = true;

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
			Debug.Log(success ? "GooglePlayConnection: connected, local player signed in" : "GooglePlayConnection: connect failed, Google Play services are not available");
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
