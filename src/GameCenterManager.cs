/*
 * Routes sign-in and achievement requests to a Google Play manager when the server reports
 * Android, and to an Amazon manager for every other OS type. Public static methods wrap private
 * helpers, and the reset, percentage-update and load helpers only return true. Login is where the
 * Google Play component gets created when missing, so it should run before isAuthenticated or
 * ShowAchievementView, which use that instance directly.
 */
using System.Security.Cryptography;

using UnityEngine;
using UnityEngine.UI;

public class GameCenterManager : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Fixes the object's name so anything addressing it as "GameCenterManager" by name finds
		// this object.
		gameObject.name = "GameCenterManager";
	}
	
	void Start () {
	}
	
	void Update () {
	}





	//**************************************** LOGIN ****************************************//
	//GameCenter Login
	static public void AuthenticateLocalPlayer() {
		FADebug.Log("GameCenter Login Popup open");
		GameCenterManager_AuthenticateLocalPlayer();
	}

	static bool GameCenterManager_AuthenticateLocalPlayer()
	{
		if(Mng_Server.Instance.osType == Global_Define.eOSType.Android){
			if(Manager_GooglePlay.instance == null){
				// Builds the Google Play manager on first use and parents it under the scene's
				// ResolutionController so it sits in that hierarchy.
				GameObject _tmpGameObj = new GameObject();
				_tmpGameObj.AddComponent <Manager_GooglePlay>();
				ResolutionController _tmpCC =  FindObjectOfType(typeof(ResolutionController)) as ResolutionController;
				_tmpGameObj.transform.parent = _tmpCC.transform;
				_tmpGameObj.name = "Manager_GooglePlay";
			}
			Manager_GooglePlay.instance.Connect();

		}else{
			Manager_Amazon.Instance.InitializeAmazon();
		}
		
		// Returns true regardless of whether the connection later succeeds; the result comes from
		// isAuthenticated.
		return true;
	}

	//Check - GameCenter Login
	static public bool isAuthenticated() {
		
		bool _isAuthenticated = false;
		
		if(Mng_Server.Instance.osType == Global_Define.eOSType.Android){
			_isAuthenticated = Manager_GooglePlay.instance.IsConnected();
		}else{
			_isAuthenticated = Manager_Amazon.Instance.IsConnected();
		}
		
		UnityEngine.Debug.Log("GameCenter IsLogin : "+_isAuthenticated);
		return _isAuthenticated;
	}
	
	/// <summary>
	/// Always true and not consulted by isAuthenticated, which asks the platform managers.
	/// </summary>
	static bool GameCenterManager_IsAuthenticated()
	{
		return true;
	}

	//**************************************** Achieve ****************************************//
	static public void ResetAchievements()
	{
		GameCenterManager_ResetAchievements(); 
	}

	static bool GameCenterManager_ResetAchievements()
	{
		return true;
	}
	
	/// <summary>
	/// The percentage is passed to a helper that ignores it, so on these platforms only
	/// UpdateAchivement_ForAndroid reports progress.
	/// </summary>
	static public void UpdateAchievement(string achievementID, float percentageComplete){
		GameCenterManager_UpdateAchievement(achievementID, percentageComplete);
	}
	
	static bool GameCenterManager_UpdateAchievement (string achievementID, float percentComplete)
	{
		return true;
	}

	static public void UpdateAchivement_ForAndroid(string achievementID, int count){
		// A positive count advances progress, e.g. count 3 calls incrementAchievement(id, 3); zero
		// or negative unlocks the achievement outright via reportAchievementId on Google Play,
		// while Amazon receives the count unchanged in both branches.
		if(count > 0){
			if(Mng_Server.Instance.osType == Global_Define.eOSType.Android){
				if(Manager_GooglePlay.instance != null){
					Manager_GooglePlay.instance.incrementAchievement(achievementID, count);
				}
			}else{
				Manager_Amazon.Instance.UpdateAchievementProgress(achievementID, count);
			}
		}else{
			if(Mng_Server.Instance.osType == Global_Define.eOSType.Android){
				if(Manager_GooglePlay.instance != null){
					Manager_GooglePlay.instance.reportAchievementId(achievementID);
				}
			}else{
				Manager_Amazon.Instance.UpdateAchievementProgress(achievementID, count);
			}
		}
	}

	static bool GameCenterManager_LoadAchievements()
	{
		return true;
	}

	static public void LoadAchievements()
	{
		GameCenterManager_LoadAchievements();
	}

	//Show Game-Center
	static public void ShowAchievementView()
	{
		// When not signed in it connects instead of opening the view, so the caller must request
		// the view again once connected.
		if(isAuthenticated() == true){
			GameCenterManager_ShowAchievementView();
		}else{
			if(Mng_Server.Instance.osType == Global_Define.eOSType.Android){
				Manager_GooglePlay.instance.Connect();
			}else{
				Manager_Amazon.Instance.Connect();
			}
		}
	}

	static bool GameCenterManager_ShowAchievementView()
	{
		if(Mng_Server.Instance.osType == Global_Define.eOSType.Android){
			Manager_GooglePlay.instance.showAchivmentsUI();
		}else{
			Manager_Amazon.Instance.ShowAchievementsOverlay();
		}
		
		return true;
	}




	void Callback_GameCenter_CompleteLoadingAchievements(string achievementList){

	}

	/// <summary>
	/// Only shows the sign-in prompt when a message box manager exists.
	/// </summary>
	void Callback_GameCenter_AuthenticationFailed(string nullString){
		if(Mng_MessageBox.instance != null){
			Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0,0,-100), "Please Sign in Game center.");
		}
	}

}
