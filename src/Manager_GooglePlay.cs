/*
 * Connects to Google Play Games and forwards achievement and leaderboard calls, doing nothing on
 * Amazon builds. Start registers listeners on the GooglePlayConnection and GooglePlayManager
 * singletons and runs OnPlayerConnected at once if already connected. OnDestroy removes those
 * listeners only for singletons not yet destroyed, which avoids calling into a singleton that is
 * already torn down. Most handlers and several commands have empty bodies, so their events arrive
 * and are dropped. Public commands check osType before touching the plugin, except Disconnect and
 * IsConnected, which read only the connection state.
 */
using UnityEngine;
using System.Collections.Generic;
using UnionAssets.FLE;

public class Manager_GooglePlay : MonoBehaviour
{
	/// <summary>
	/// Finds the scene instance lazily; it returns null if none exists.
	/// </summary>
	public static Manager_GooglePlay instance
	{
		get {
			if (s_Instance == null) {
				s_Instance = GameObject.FindObjectOfType (typeof(Manager_GooglePlay)) as Manager_GooglePlay;
			}
			return s_Instance;
		}
	}
	private static Manager_GooglePlay s_Instance = null;

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}
    
	void Start ()
	{
		// Amazon builds skip every subscription, and OnDestroy applies the same check before
		// unsubscribing.
		if (Mng_Server.Instance.osType == OSType.Amazon) {
			return;
		}
        
		//listen for GooglePlayConnection events
		SA_Singleton<GooglePlayConnection>.instance.addEventListener ("player_connected", OnPlayerConnected);
		SA_Singleton<GooglePlayConnection>.instance.addEventListener ("player_disconnected", OnPlayerDisconnected);
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
        
		//listen for GooglePlayManager events
		SA_Singleton<GooglePlayManager>.instance.addEventListener ("achievement_updated", OnAchievementUpdated);
		SA_Singleton<GooglePlayManager>.instance.addEventListener ("score_submited", OnScoreSubmited);
		SA_Singleton<GooglePlayManager>.instance.addEventListener ("score_request_received", OnScoreUpdated);
		SA_Singleton<GooglePlayManager>.instance.addEventListener ("send_gift_result_received", OnGiftResult);
		SA_Singleton<GooglePlayManager>.instance.addEventListener ("pending_game_requests_detected", OnPendingGiftsDetected);
		SA_Singleton<GooglePlayManager>.instance.addEventListener ("game_requests_accepted", OnGameRequestAccepted);
        
		GooglePlayManager.ActionOAuthTokenLoaded += ActionOAuthTokenLoaded;
		GooglePlayManager.ActionAvailableDeviceAccountsLoaded += ActionAvailableDeviceAccountsLoaded;
        
		SA_Singleton<GooglePlayManager>.instance.addEventListener ("achievements_loaded", OnAchievmnetsLoadedInfoListner);
        
		// Handles a connection already open when Start runs, for which no player_connected event
		// may arrive after subscribing.
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			OnPlayerConnected ();
		}

	}

	void OnDestroy ()
	{
		// Unlike Start, this checks Mng_Server for null before reading osType, so destruction
		// still proceeds when the server singleton is gone.
		if (Mng_Server.Instance != null && Mng_Server.Instance.osType == OSType.Amazon) {
			return;
		}

		if (!SA_Singleton<GooglePlayConnection>.IsDestroyed) {
			SA_Singleton<GooglePlayConnection>.instance.removeEventListener ("player_connected", OnPlayerConnected);
			SA_Singleton<GooglePlayConnection>.instance.removeEventListener ("player_disconnected", OnPlayerDisconnected);
			GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		}

		if (!SA_Singleton<GooglePlayManager>.IsDestroyed) {
			SA_Singleton<GooglePlayManager>.instance.removeEventListener ("achievement_updated", OnAchievementUpdated);
			SA_Singleton<GooglePlayManager>.instance.removeEventListener ("score_submited", OnScoreSubmited);
			SA_Singleton<GooglePlayManager>.instance.removeEventListener ("send_gift_result_received", OnGiftResult);
			SA_Singleton<GooglePlayManager>.instance.removeEventListener ("pending_game_requests_detected", OnPendingGiftsDetected);
			SA_Singleton<GooglePlayManager>.instance.removeEventListener ("game_requests_accepted", OnGameRequestAccepted);
			GooglePlayManager.ActionAvailableDeviceAccountsLoaded -= ActionAvailableDeviceAccountsLoaded;
			GooglePlayManager.ActionOAuthTokenLoaded -= ActionOAuthTokenLoaded;
             
			SA_Singleton<GooglePlayManager>.instance.removeEventListener ("achievements_loaded", OnAchievmnetsLoadedInfoListner);
		}
	}
    

	void GetAccs ()
	{
		if (Mng_Server.Instance.osType == OSType.Amazon) {
			return;
		}
     
		// Asks the plugin for the device's Google accounts; the list arrives at
		// ActionAvailableDeviceAccountsLoaded, which does nothing with it.
		SA_Singleton<GooglePlayManager>.instance.RetrieveDeviceGoogleAccounts ();
	}
    
	void RetrieveToken ()
	{
		if (Mng_Server.Instance.osType == OSType.Amazon) {
			return;
		}
      
		// The token result arrives at ActionOAuthTokenLoaded, which ignores it.
		SA_Singleton<GooglePlayManager>.instance.LoadToken ();
      
	}
	void showLeaderBoardsUI ()
	{
		if (Mng_Server.Instance.osType == OSType.Amazon) {
			return;
		}
      
		SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardsUI ();
	}
    
	void loadLeaderBoards ()
	{
		if (Mng_Server.Instance.osType == OSType.Amazon) {
			return;
		}
      
		// The listener is added before the load starts, so the handler is in place when the
		// leaderboards arrive.
		SA_Singleton<GooglePlayManager>.instance.addEventListener ("leaderboards_loaded", OnLeaderBoardsLoaded);
		SA_Singleton<GooglePlayManager>.instance.LoadLeaderBoards ();
	}
    
	void showLeaderBoard ()
	{
	}
    
	void submitScore ()
	{    
	}
    
	void ResetBoard ()
	{
	}
    
	public void showAchivmentsUI ()
	{
		if (Mng_Server.Instance.osType == OSType.Amazon) {
			return;
		}
      
		SA_Singleton<GooglePlayManager>.instance.ShowAchievementsUI ();
	}
	void loadAchievements ()
	{
	}
    
	/// <summary>
	/// Unlocks the achievement by id on Google Play; no local record is kept here.
	/// </summary>
	public void reportAchievementId (string achievementId)
	{
		if (Mng_Server.Instance.osType == OSType.Amazon) {
			return;
		}
      
		SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById (achievementId);
	}

	/// <summary>
	/// numsteps is passed straight to the plugin as the increment amount.
	/// </summary>
	public void incrementAchievement (string achievementId, int numsteps)
	{
		if (Mng_Server.Instance.osType == OSType.Amazon) {
			return;
		}
      
		SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById (achievementId, numsteps);
	}
	void revealAchievement ()
	{
	}
    
	void ResetAchievement ()
	{
	}

  
	/// <summary>
	/// Resets all achievements through the plugin; Amazon builds skip it.
	/// </summary>
	public void ResetAllAchievements ()
	{
		if (Mng_Server.Instance.osType == OSType.Amazon) {
			return;
		}
      
		SA_Singleton<GooglePlayManager>.instance.ResetAllAchievements ();
	}
	void SendGiftRequest ()
	{
	}
    
	void OpenInbox ()
	{
	}
    
	public void clearDefaultAccount ()
	{
	}
    
	
    
	public void Connect ()
	{
		if (Mng_Server.Instance.osType == OSType.Amazon) {
			return;
		}
      
		// Connects only when not already connected, so repeated calls do not start a second
		// connection.
		if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) {
			SA_Singleton<GooglePlayConnection>.instance.connect ();
		}
	}
	
	public void Disconnect ()
	{
		//No need to disconnect if state is not connected
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			SA_Singleton<GooglePlayConnection>.instance.disconnect ();
		}
	}
	
  
	/// <summary>
	/// True only in STATE_CONNECTED; connecting or any other state counts as not connected.
	/// </summary>
	public bool IsConnected ()
	{
		if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) {
			return false;
		} else {
			return true;
		}
	}
  


	/// <summary>
	/// These handlers are empty: the events registered in Start reach them and are ignored.
	/// </summary>
	void OnAchievmnetsLoadedInfoListner ()
	{
	}
  
	void OnAchievementsLoaded (CEvent e)
	{
	}
	void OnAchievementUpdated (CEvent e)
	{
	}
	void OnLeaderBoardsLoaded (CEvent e)
	{
	}
	void UpdateBoardInfo ()
	{
	}
	void OnScoreSubmited (CEvent e)
	{
	}

	void OnScoreUpdated ()
	{
	}

	void OnPlayerDisconnected ()
	{
	}
	
	void OnPlayerConnected ()
	{
	}
	
	void ActionConnectionResultReceived (GooglePlayConnectionResult result)
	{
	}
  
 
	void OnGiftResult (CEvent e)
	{
	}
  
	void OnPendingGiftsDetected (CEvent e)
	{
	}
  
	void OnPromtGiftDialogClose (CEvent e)
	{
	
	}
  
	void OnGameRequestAccepted (CEvent e)
	{
	}


	void ActionAvailableDeviceAccountsLoaded (List<string> accounts)
	{
	} 
  
	private void SighDialogComplete (AndroidDialogResult res)
	{

	}


	void ActionOAuthTokenLoaded (string token)
	{	
		
	}
}
