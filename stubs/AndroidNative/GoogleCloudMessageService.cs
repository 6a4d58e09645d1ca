// Stand-in for the Android Native plug-in (GoogleCloudMessageService): push registration answered locally, with a registration id made from the sender id.
using UnityEngine;

public class GoogleCloudMessageService : SA_Singleton<GoogleCloudMessageService>
{
	public string registrationId { get; private set; }

	public void RgisterDevice(string senderId)
	{
		if (string.IsNullOrEmpty(senderId))
		{
			Debug.Log("GoogleCloudMessageService: registration failed, no sender id");
			dispatch("cloud_message_service_registration_failed", null);
			return;
		}

		// The same sender on this machine always gets the same id, as a device keeps its GCM id.
		registrationId = "local-" + senderId;
		Debug.Log("GoogleCloudMessageService: registered " + registrationId);
		dispatch("cloud_message_service_registration_recived", registrationId);
	}

	public void LoadLastMessage()
	{
		Debug.Log("GoogleCloudMessageService: no message received");
	}
}
