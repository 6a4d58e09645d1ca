/*
 * Registers the device with Google Cloud Messaging on Google builds and reports a newly issued
 * registration id to the server. Start subscribes to the service's registration events before
 * calling Reg with the sender id from PluginIDManager, so OnRegstred is listening when the result
 * arrives. OnRegstred then compares the new id with the one stored in PlayerPrefs.
 */
using UnityEngine;

public class Manager_GoogleCloudMessage : MonoBehaviour
{
	/// <summary>
	/// Finds an existing instance lazily; Manager_Android checks this for null before creating one.
	/// </summary>
	public static Manager_GoogleCloudMessage instance {
		get {
			if(s_Instance == null) {
				s_Instance = GameObject.FindObjectOfType(typeof(Manager_GoogleCloudMessage)) as Manager_GoogleCloudMessage;
			}
			return s_Instance;
		}
	}
	private static Manager_GoogleCloudMessage s_Instance = null;
	
	void Awake() {
		DontDestroyOnLoad( gameObject );
	}
    
    void Start ()
    {
        if (Mng_Server.Instance.osType == OSType.Google && PluginIDManager.Instance != null) {
            SA_Singleton<GoogleCloudMessageService>.instance.addEventListener ("cloud_message_service_registration_failed", OnRegFailed);
            SA_Singleton<GoogleCloudMessageService>.instance.addEventListener ("cloud_message_service_registration_recived", OnRegstred);
            Reg (PluginIDManager.Instance.GetSenderID ());
        }
    }

    void Reg(string senderId)
    {
        SA_Singleton<GoogleCloudMessageService>.instance.RgisterDevice(senderId);
    }


    void Toast()
    {
        AndroidToast.ShowToastNotification("Hello Toast", 1);
    }

    void Local()
    {
       
    }

    void LoadLastMessage()
    {
        SA_Singleton<GoogleCloudMessageService>.instance.LoadLastMessage();    
    }


    void OnRegFailed() {
        
    }

    void OnRegstred() {
        string tmpId = SA_Singleton<GoogleCloudMessageService>.instance.registrationId;

        // Only an id that differs from the saved "registrationId" (an empty string when none is
        // saved) is sent to the server; this method does not save it.
        if (!string.Equals (tmpId, PlayerPrefs.GetString ("registrationId", string.Empty))) {
            // 새로운 registrationId 발급시 서버에 업데이트 한다.
            Mng_Server.Instance.AddRID (tmpId);
        }
    }


    void OnMessageLoaded() {
        
    }
}
