/*
 * Manages every exchange between the game client and its game server, as one persistent Unity
 * object that survives scene loads. Requests go out as encrypted POSTs in two ways.
 * SendSingleRequest answers through an (error, text) callback. SendRequest stores the packet in an
 * encrypted PlayerPrefs queue and sends it in order with retries. Login fetches the access token,
 * then triggers GetServerStatus and CompareGameData, which decides whether local progress is
 * uploaded or replaced from the server's backup. Shared flags such as OnLogin, OnServerStatus and
 * the two stress levels gate and pace the other calls. Two loading overlays stay visible while
 * requests are pending.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Procurios.Public;

/// <summary>
/// Singleton reached through Instance. Awake destroys any second copy, so the queued packets,
/// counters and flags below exist once per run.
/// </summary>
public class Mng_Server : MonoBehaviour {
    /// <summary>
    /// Cached by the Instance getter on first access; Awake never assigns it.
    /// </summary>
    private static Mng_Server	_instance 					= null;
		
	[HideInInspector]
	public string			UserID						= "0";
    [HideInInspector]
    public string           UserName                    = string.Empty;
    [HideInInspector]
    public string           ImageURL                    = string.Empty;
	
	/// <summary>
	/// Non-blocking indicator driven by NotBlockLoadingCount. It is visible only while at least one
	/// tracked request is pending.
	/// </summary>
	public GameObject		Go_NotBlockLoading;

	/// <summary>
	/// Selects the base host in GetServerURL; any value other than these three yields an empty URL.
	/// </summary>
	public enum ServerType{
		America							= 0,
		China							= 1,
		Test							= 1000,
	}
    public OSType           osType;
	public ServerType		serverType;

    public CompanyType company;
	
	/// <summary>
	/// Seconds SendRequestInCoroutine waits after a failed queued send before trying again. Zero or
	/// less means a 10-second wait.
	/// </summary>
	public float			LimitTimeOut;

	/// <summary>
	/// Reference count of pending non-blocking requests. ShowNotBlockLoading increments it, and
	/// HideNotBlockLoading decrements it and clamps it at zero.
	/// </summary>
	private int				NotBlockLoadingCount		= 0;
	
	[HideInInspector]
	public bool				OnLogin						= false;

	[HideInInspector]
	public bool				OnCompareGameData			= false;
	
	/// <summary>
	/// Compared with 1 in the login callback and in CompareGameData to take the new-account
	/// branches. Login resets it to 0 before each request.
	/// </summary>
	private int				IsNewUser					= 0;
	/// <summary>
	/// Server-reported load level from get_serverstatus, clamped at zero. Each step adds 10 seconds
	/// to the throttle on ranking and friend-status requests; for example, level 2 gives 10 + 10*2
	/// = 30 seconds.
	/// </summary>
	private int				ServerStressLevel			= 0;
	/// <summary>
	/// Load level for backups. SaveData waits 20 + 20*level seconds, so level 1 gives a 40-second
	/// window.
	/// </summary>
	private int				ServerStressLevelForSaveData= 0;
	

    /// <summary>
    /// Full-screen blocking overlay, its animated sprite and the message text beneath it, all found
    /// in Awake. BlockLoading and BlockEnd toggle them.
    /// </summary>
    private UIButton        Block;
    private PackedSprite    Anim;
    private SpriteText		ServerMsg;
    
	[HideInInspector]
	public string			Token_GameServer			= string.Empty;
    
    [HideInInspector]
    public bool             OnServerStatus              = false;

    [HideInInspector]
    public bool             OnCuponStatus               = false;

	/// <summary>
	/// Filled by LoadPetEventInfo from the status response. IsPetEvent compares its window with
	/// server time.
	/// </summary>
	public PetEvent petEvent							= new PetEvent();

    public bool IsTrackedAnalyticEvent                  = false;

    public bool             IsShowDebug                 = false;

    public bool             IsUsedFacebook              = false;
	
    /// <summary>
    /// Must be set for IsNeedUpdate to report a version mismatch at all.
    /// </summary>
    public bool             IsShowUpdateMessage         = false;
    /// <summary>
    /// Platform-specific client version from the status response, compared with ClientVersion as an
    /// exact string.
    /// </summary>
    private string          LatestVersion               = string.Empty;
	public string			ClientVersion				= string.Empty;

	public bool				OnEncrypt					= false;
    
	/// <summary>
	/// Set while a status request is in flight, so GetServerStatus will not start a second one.
	/// SetFalseTryingStatus clears it.
	/// </summary>
	private bool			TryingGetServerStatus		= false;

	/// <summary>
	/// Shared by VeriftPurchaseCheckTimeOut and the verify callbacks. Whichever side finishes first
	/// sets its flag, and the other side sees it and stands down.
	/// </summary>
	private bool			IsTimeOutForVerifyPurchase	= false;
	private bool			IsCompleteForVeriftPurchase = false;
	
	/// <summary>
	/// True while a queued packet is being sent or while the pause after it runs. CheckListPacket
	/// refuses to start another send while it is set, so the queue sends one packet at a time.
	/// </summary>
	private bool			OnReTry						= false;
	/// <summary>
	/// Counts consecutive failed queued sends. At 3, CheckListPacket stops sending, and
	/// SendSingleRequestInCoroutine skips its request and resets the count to 0.
	/// </summary>
	private int				retryCount					= 0;
	
	[HideInInspector]
	public float CashBonusRate							= 1f;
	

	/// <summary>
	/// Lazily finds the scene's Mng_Server and returns null when none exists, so callers in scenes
	/// without one must check.
	/// </summary>
	public static Mng_Server Instance {
		get
		{
			if( _instance == null )
			{
				_instance = (Mng_Server) FindObjectOfType(typeof (Mng_Server));
			}
			return _instance;
		}
	}

    /// <summary>
    /// Every request URL is this base with an endpoint path appended.
    /// </summary>
    public string GetServerURL()
    {
        string URL = string.Empty;

        switch (serverType)
        {
            case ServerType.America:
                URL = "http://live.gameserver.example:3967";
                break;

            case ServerType.China:
                URL = "http://cn.gameserver.example:10013";
                break;

            case ServerType.Test:
                URL = "http://dev.gameserver.example:3967";
                break;
        }

        return URL;
    }
    
    /// <summary>
    /// Has no body, so calls to it only build their message strings.
    /// </summary>
    void WriteDebug(string TmpStr)
	{
	}
    
    /// <summary>
    /// Restores the same identity defaults that GetDefaultHash falls back to.
    /// </summary>
    public void ResetUserInfo()
    {
        UserID  = "0";
        Token_GameServer = "123412341234123412341234123412341234";
    }

	/// <summary>
	/// Two or more live Mng_Server objects mean this one is a duplicate arriving with a loaded
	/// scene, so it destroys itself. The surviving instance wires up its overlays and is kept alive
	/// across scene loads.
	/// </summary>
	void Awake()
	{
        // Runs before the duplicate check, so even a copy about to be destroyed writes its
        // inspector flag into Setting.
        Setting.IsUsedFacebook = IsUsedFacebook;

		bool AlreadyExist = false;
		
		Mng_Server[] TmpServer = FindObjectsOfType(typeof(Mng_Server)) as Mng_Server[];
		
		if(TmpServer != null)
		{
			if(TmpServer.Length >= 2)
			{
				AlreadyExist = true;
			}
		}
		
		if(AlreadyExist)
		{
			Destroy(gameObject);
		}
		else
		{
			// Called with the counter at 0, it leaves the counter at 0 and only hides the
			// indicator.
			HideNotBlockLoading();

			Block = GetComponentInChildren<UIButton>();
			Anim = Block.GetComponentInChildren<PackedSprite>();

            // Both overlays scale by the resolution width factor; for example, a factor of 1.5
            // turns a sprite scale of 2x2 into 3x3.
            float wRatio = ResolutionController.widthRevision;
            Anim.transform.localScale = 
                new Vector3(Anim.transform.localScale.x * wRatio, Anim.transform.localScale.y * wRatio, 1);
            Go_NotBlockLoading.transform.localScale = 
                new Vector3(1 * wRatio, 1 * wRatio, 1);
 
			ServerMsg = Anim.GetComponentInChildren<SpriteText>();

            // The blocking overlay starts hidden and appears only through BlockLoading.
            Block.gameObject.SetActive(false);
			DontDestroyOnLoad(gameObject);
		}
	}

	void OnLevelWasLoaded()
	{
		// 사운드 때문에 씬 로드후에 한번 더 껏다 켜줌.
		if(NotBlockLoadingCount > 0)
		{
			// Runs only when a request is still pending, so a hidden indicator stays hidden after
			// the scene change.
			Go_NotBlockLoading.SetActive(false);
			Go_NotBlockLoading.SetActive(true);
		}
	}

	// Use this for initialization
	void Start () {
		// 같은 골격구조를 사용중이라서 서버한테 스케일 값을 넘겨받앗을때 보다 더 정확도를 높이기 때문에 다시 적용시켜줌.
		transform.localScale = Vector3.one * transform.localScale.x;
	}
	
	/// <summary>
	/// Shows the full-screen overlay at 110% of the screen size so it covers the edges; for
	/// example, 1920x1080 becomes 2112x1188. The background is black at the given alpha.
	/// </summary>
	public void BlockLoading(float alpha, Vector3 pos, float imageSize, Color imageColor, string message)
	{
		// Started by method name so that BlockEnd can stop it with StopCoroutine using the same
		// name.
		StartCoroutine("ServerMsgCoroutine", message);
		Block.gameObject.SetActive(true);
		Block.width = Screen.width * 1.1f;
		Block.height = Screen.height * 1.1f;
		Block.Color = new Color(0f, 0f, 0f, alpha);
		
		Anim.Color = imageColor;
		Anim.PlayAnim(0);
	}
	
	public void BlockEnd()
	{
		StopCoroutine("ServerMsgCoroutine");
		Block.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Cycles one, two and three trailing dots every 0.2 seconds, a 0.6-second loop that runs until
	/// BlockEnd stops it.
	/// </summary>
	IEnumerator ServerMsgCoroutine(string message)
	{
		while (true) {
			ServerMsg.Text = string.Format("{0}{1}", message, ".");
			yield return new WaitForSeconds(0.2f);
			ServerMsg.Text = string.Format("{0}{1}", message, "..");
			yield return new WaitForSeconds(0.2f);
			ServerMsg.Text = string.Format("{0}{1}", message, "...");
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	/// <summary>
	/// Only the step from 0 to 1 activates the indicator; nested calls just add to the count.
	/// </summary>
	public void ShowNotBlockLoading()
	{
		NotBlockLoadingCount++;
		if(NotBlockLoadingCount == 1)
		{
			Go_NotBlockLoading.SetActive(true);
		}
	}
	
	/// <summary>
	/// Each Show must be matched by one Hide. Clamping at zero means an extra Hide cannot leave the
	/// count negative and delay the indicator for later Shows.
	/// </summary>
	public void HideNotBlockLoading()
	{
		NotBlockLoadingCount--;
		if(NotBlockLoadingCount <= 0)
		{
			NotBlockLoadingCount = 0;
			Go_NotBlockLoading.SetActive(false);
		}
	}

    /// <summary>
    /// Reports only whether Unity sees any network route; it does not contact the server.
    /// </summary>
    public bool CheckNetworkState()
    {
        bool Available = true;
        if (Application.internetReachability == NetworkReachability.NotReachable)
            Available = false;

        return Available;
    }

    /// <summary>
    /// Builds the base payload for authenticated requests. Empty identity fields are reset on the
    /// instance itself, not only in the hash, so later reads see the same defaults.
    /// </summary>
    private Hashtable GetDefaultHash()
    {
        Hashtable Ht_Default = new Hashtable();

        if(string.IsNullOrEmpty(UserID))
        {
            UserID = "0";
        }

        if(string.IsNullOrEmpty(Token_GameServer))
        {
            Token_GameServer = "123412341234123412341234123412341234";
        }

        Ht_Default["user_id"] = UserID;
        Ht_Default["access_token"] = Token_GameServer;

        return Ht_Default;
    }

    /// <summary>
    /// True only when update prompting is enabled, a status response has arrived, and the versions
    /// differ as strings; "1.2" and "1.2.0" count as different.
    /// </summary>
    public bool IsNeedUpdate()
    {
        bool Available = false;

        if (IsShowUpdateMessage && OnServerStatus && !string.Equals(ClientVersion, LatestVersion))
        {
            Available = true;
        }

        return Available;
    }
    
    /// <summary>
    /// Lets callers force the next GetServerStatus to query the server again.
    /// </summary>
    public void SetFalseTryingStatus()
    {
		TryingGetServerStatus = false;
		OnServerStatus = false;
    }

    /// <summary>
    /// Fetches server state once. It returns at once if a result is already held, a request is in
    /// flight, or the device is offline. On success it records the latest version, server time,
    /// stress levels, pet event, cash bonus and coupon flag.
    /// </summary>
    public void GetServerStatus()
    {
        if (OnServerStatus || TryingGetServerStatus)
        {
            return;
        }

        if (!CheckNetworkState())
            return;

        OnServerStatus = false;
		
        ShowNotBlockLoading();

		// Set before sending, so a second call during the request returns early. The callback
		// clears it whatever the outcome.
		TryingGetServerStatus = true;
        SendSingleRequest(GetServerURL() + "/game/get_serverstatus/", "{}", (error, responseText) =>
        {
			TryingGetServerStatus = false;
            HideNotBlockLoading();

            if (string.IsNullOrEmpty(error))
            {
                Hashtable responseJSON = JSON.JsonDecode(responseText) as Hashtable;

                if (responseJSON != null)
                {
                    string result = responseJSON["result"].ToString();

                    if (result.Equals("success"))
                    {
                        OnServerStatus = true;

                        // iPhone builds read c_version; every other platform reads c_version2.
                        if(Application.platform == RuntimePlatform.IPhonePlayer)
                            LatestVersion = responseJSON["c_version"].ToString();
                        else
                            LatestVersion = responseJSON["c_version2"].ToString();
                            
                        // 클라이언트 버젼 체크
                        if (IsNeedUpdate() == true)
                        {
                            // Runs as a coroutine because the prompt has to wait until the title
                            // scene is loaded.
                            StartCoroutine(ShowUpdateMessageInCoroutine());
                        }

						string noticeimageURL = responseJSON["noticeimg_url"].ToString();
						string noticeURL = responseJSON["notice_url"].ToString();
                        // Server time arrives as a 14-digit yyyyMMddHHmmss string. ParseExact
                        // throws on any other shape, which ends the callback before the stress
                        // levels and optional fields are read.
                        DateTime current = DateTime.ParseExact(responseJSON["cur_time"].ToString(), "yyyyMMddHHmmss", null);
                        // Stored 5 seconds behind the reported time, before GameData derives its
                        // gap with the device clock from it.
                        current = current.AddSeconds(-5);
                        GameData.SaveServerTime(current);
						GameData.RefreshTimeGapWithServer();

                        ServerStressLevel = Convert.ToInt32(responseJSON["stress_level"]);
						ServerStressLevelForSaveData = Convert.ToInt32(responseJSON["stress_level1"]);
						
						// Negative levels are clamped to 0, so the throttle intervals never drop
						// below their 10- and 20-second bases.
						if(ServerStressLevel <= 0)
							ServerStressLevel = 0;
						if(ServerStressLevelForSaveData <= 0)
							ServerStressLevelForSaveData = 0;

                        // 펫 이벤트 추가
                        try
                        {
                            // Each optional block sits in its own try. A missing or malformed pet
                            // event, bonus or coupon field skips only that block, and the fields
                            // read before it stay set.
                            DateTime tmpOpenTime = DateTime.ParseExact(responseJSON["sevent_opentime"].ToString(), "yyyyMMddHHmmss", null);
                            DateTime tmpCloseTime = DateTime.ParseExact(responseJSON["sevent_closetime"].ToString(), "yyyyMMddHHmmss", null);

                            int tmpPetEventType = Convert.ToInt32(responseJSON["sevent_type"]);
                            int tmpPetEventScale = Convert.ToInt32(responseJSON["sevent_scale"]);
                            LoadPetEventInfo(tmpOpenTime, tmpCloseTime, tmpPetEventType, tmpPetEventScale);
                        }
						catch
						{
						}

                        try
                        {
                            // Converted to double and then cast, so "1.5" becomes 1.5f.
                            CashBonusRate = (float)System.Convert.ToDouble(responseJSON["cash_bonus"]);
                        }
                        catch
                        {
                        }

                        // 쿠폰등록 기능 개방
                        try
                        {
                            int openCoupon = Convert.ToInt32(responseJSON["open_coupon"]);

                            // 기능 오픈은 되었지만 버튼이 등장하는 시기는 상점 버튼 중복 클릭 방지 시키기 위해서 숨김
                            if (openCoupon == 0)
                                OnCuponStatus = false;
                            else if (openCoupon == 1)
                                OnCuponStatus = true;
                        }
                        catch
                        {
                        }
                    }
                }
            }
        });
    }

    /// <summary>
    /// Waits one physics step at a time and shows the Yes/No prompt once scene index 2 is loaded,
    /// then exits. In any other scene it keeps waiting.
    /// </summary>
    IEnumerator ShowUpdateMessageInCoroutine()
    {
        while (true)
        {
            // 하나의 fixed Update기다려야함... Awake() 이후에 메세지를 띄워줘야하기 때문에!
            yield return new WaitForFixedUpdate();

            // 타이틀에서만 뜬다.
            if (Application.loadedLevel == 2)
            {
                if (Mng_MessageBox.instance != null)
                {
                    // The message box calls GoNewVersion on this object when the player accepts.
                    Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0, 0, -120), Localization.instance.Get("UIPleaseUpdate"), this.gameObject, "GoNewVersion");
                }

                break;
            }
        }
    }

    /// <summary>
    /// Target of the Yes answer in the update prompt; it opens the fixed store link.
    /// </summary>
    void GoNewVersion()
    {
        Application.OpenURL("https://itunes.apple.com/app/fruit-attacks/id934247091?mt=8");
    }

    /// <summary>
    /// Requires an active Facebook session and no completed login. The stored token is reused only
    /// when the last logged-in ID equals the current UserID. For a different account, the token and
    /// both cached friend lists are wiped, so nothing from the previous account is sent.
    /// </summary>
    public void Login()
    {
        WriteDebug("Login : " + Time.time);
        if (Android_Facebook.Instance.FB_IsLogin() == false || (OnLogin))
            return;

        string LastLogInID = PlayerPrefs.GetString("LastLogInID", string.Empty);
        if (string.Equals(UserID, LastLogInID))
        {
            Token_GameServer = PlayerPrefs.GetString("Token_GameServer", string.Empty);
        }
        else
        {
            Token_GameServer = string.Empty;
            PlayerPrefs.SetString("Token_GameServer", string.Empty);
            PlayerPrefs.SetString("ListFriends", string.Empty);
            PlayerPrefs.SetString("FF", string.Empty);
        }

        // If the token was just cleared, GetDefaultHash fills in its default before encoding.
        Hashtable Ht_Default = GetDefaultHash();
        Ht_Default["user_name"] = UserName;
        Ht_Default["user_url"] = ImageURL;

        string Data = JSON.JsonEncode(Ht_Default);

        // Resets the login-derived flags before the request, so any failure leaves OnLogin false.
        IsNewUser = 0;
        OnLogin = false;
        OnCompareGameData = false;

        ShowNotBlockLoading();
        SendSingleRequest(GetServerURL() + "/game/login/", Data, (error, responseText) =>
        {
            HideNotBlockLoading();

            if (string.IsNullOrEmpty(error))
            {
                WriteDebug("Login Succss : " + Time.time);

                Hashtable responseJSON = JSON.JsonDecode(responseText) as Hashtable;

                if (responseJSON != null)
                {
                    string result = responseJSON["result"].ToString();

                    if (result.Equals("success"))
                    {
                        OnLogin = true;

                        // Token and ID are persisted together, so the next Login can match them.
                        Token_GameServer = responseJSON["access_token"].ToString();
                        PlayerPrefs.SetString("LastLogInID", UserID);
                        PlayerPrefs.SetString("Token_GameServer", Token_GameServer);

                        if (IsNewUser == 1)
                        {
                            // For a new account, local progress is uploaded before anything is
                            // compared with the server.
                            SaveDataToServer(false);
                        }

                        if(Android_Facebook.Instance != null)
                            Android_Facebook.Instance.FB_GetFriendInfo(500);
                    }
                }
            }

            // Covers every failure path: transport error, undecodable JSON, or a result other than
            // success.
            if(OnLogin == false)
            {
                if (Mng_Main.Instance != null && Mng_MessageBox.instance != null)
                {
                    Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0, 0, -96),
                    Localization.instance.Get("MsgFailLogin"));
                }

                // Logging out of Facebook makes the session checks in the other calls fail until
                // the user logs in again.
                if (Android_Facebook.Instance != null)
                    Android_Facebook.Instance.FB_LogOut(false);

                // Resets the stored ID and token to the defaults GetDefaultHash uses. The next
                // Login then takes the mismatch branch unless UserID is also "0".
                PlayerPrefs.SetString("LastLogInID", "0");
                PlayerPrefs.SetString("Token_GameServer", "123412341234123412341234123412341234");
            }
            else
            {
                // Asks for status again; this returns early if an earlier status result is still
                // held.
                GetServerStatus();
                // Cleared right before the call, so CompareGameData runs even if an earlier run
                // left the guard set.
                OnCompareGameData = false;
                CompareGameData();
            }

        });
    }

    /// <summary>
    /// Decides the sync direction after login by comparing UserID with defaultID, the ID stored by
    /// the previous comparison. With the same ID, it uploads through the throttled SaveData. With
    /// no stored ID, or a different one, it restores the server backup through LoadData, replacing
    /// local data. New accounts save local data without the throttle.
    /// </summary>
    public void CompareGameData()
    {
        if (OnCompareGameData)
            return;

        OnCompareGameData = true;
        WriteDebug("CompareGameData : " + Time.time);
        string DefaultID = PlayerPrefs.GetString("defaultID", string.Empty);
        // Overwritten right after the old value is kept in DefaultID, so the next comparison sees
        // this account.
        PlayerPrefs.SetString("defaultID", UserID);
        bool IsBlockLoaded = false;

        if (IsNewUser == 1)
        {
            // 새로운 계정으로 인식되기 때문에 로컬 계정을 초기화시켜준다.
            if (string.IsNullOrEmpty(DefaultID))
            {
                WriteDebug("1-0");
                // 순수한 신규 유저
                SaveData(false, false);
            }
            else
            {
                WriteDebug("1-1");
                // 기존에 사용하던 계정중에서 연결을 해제해준 후 다른 페이스북 계정으로 창을 띄워준다.
                PlayerPrefs.SetString("GameData", string.Empty);
                SaveData(false, false);
                GameData.LoadGameData(GameData.GetSaveData());

                if (Application.loadedLevel > 0)
                {
                    IsBlockLoaded = true;
                    StartCoroutine(Reset());
                    return;
                }
            }
            IsNewUser = 0;
        }
        else
        {
            if (string.IsNullOrEmpty(DefaultID))
            {
                WriteDebug("2-0");
                // 앱을 지워서 저장된 값이 없을때
                IsBlockLoaded = true;
                LoadData(false, false);
            }
            else if(string.Equals(UserID, DefaultID))
            {
                WriteDebug("2-1");
                // 같은 계정으로 다시 접속하는 경우
                SaveData(true, false);
            }
            else
            {
                WriteDebug("2-2");
                // 서로 다른 계정으로 계속 접속을 하는 경우
                IsBlockLoaded = true;
                LoadData(false, false);
            }
        }

        // 데이터 저장이 아직 완료되지 않았으므로
        if (IsBlockLoaded == false)
        {
            if (Mng_Main.Instance != null)
            {
                Mng_Main.Instance.RenewFacebookUI();
            }
        }
    }
    
    /// <summary>
    /// Sends added and removed friend IDs through the persistent queue, so the change survives
    /// failures and restarts. After a successful send, the UpdateFriends follow-up refreshes every
    /// leaderboard view.
    /// </summary>
    public void RenewFriends(List<string> newFriendList, List<string> deleteFriendList)
    {
        if (OnLogin == false || Android_Facebook.Instance.FB_IsLogin() == false)
            return;

        Hashtable Ht_Default = GetDefaultHash();

        ArrayList Al_NewFriends = new ArrayList();
        for (int index = 0; index < newFriendList.Count; index++)
        {
            Al_NewFriends.Add(newFriendList[index]);
        }
        Ht_Default["friends_new"] = Al_NewFriends;

        ArrayList Al_DeleteFriends = new ArrayList();
        for (int index = 0; index < deleteFriendList.Count; index++)
        {
            Al_DeleteFriends.Add(deleteFriendList[index]);
        }
        Ht_Default["friends_deleted"] = Al_DeleteFriends;

        string Data = JSON.JsonEncode(Ht_Default);
        SendRequest(GetServerURL() + "/game/update_friend_list/", Data, "UpdateFriends");
    }

    /// <summary>
    /// Refreshes whichever ranking views exist in the current scene; a view that is not found is
    /// skipped.
    /// </summary>
    public void RenewAllLeaderBoard()
    {
        if (Mng_Stage.Instance != null)
        {
            Mng_Stage.Instance.RenewFriendPosition();
        }

        Popup_Result Popup = FindObjectOfType(typeof(Popup_Result)) as Popup_Result;
        if(Popup != null)
        {
            Popup.RenewFacebookUI();
        }

        MessageBox_Ready MsgBox = FindObjectOfType(typeof(MessageBox_Ready)) as MessageBox_Ready;
        if(MsgBox != null)
        {
            MsgBox.RenewFacebookUI();
        }
    }

    /// <summary>
    /// Folds the mission level into the episode field as episode + missionLevel*1000; for example,
    /// mission 1, episode 3 sends 1003. SetFriendEpisodeStage reverses this with % 1000.
    /// </summary>
    public void SendNewRecord(int missionLevel, int episode, int stage, int score)
    {
        Hashtable Ht_Default = GetDefaultHash();

        Ht_Default["episode"] = episode + missionLevel * 1000;
        Ht_Default["stage"] = stage;
        Ht_Default["score"] = score;

        string Data = JSON.JsonEncode(Ht_Default);
        SendRequest(GetServerURL() + "/game/update_new_stage_record/", Data, "PostScore");
    }

    /// <summary>
    /// Fills ScList in two phases. First it reads the cached local ranking for the stage. Then,
    /// unless UseLocalData is set, and only while logged in, it queries get_stage_rank, whose
    /// result replaces both the list and the cache. When only the player is ranked, bot rankings
    /// from RenewBot are shown instead. Every path past the first check calls MessageBox_Ready's
    /// BlockOff.
    /// </summary>
    public void GetRankAndScore(int MissionLevel, int Episode, int Stage, UIScrollList ScList, bool UseLocalData, bool IsAddRankList = true)
    {
        if (Mng_Ranking.Instance == null)
            return;

        if (ScList != null && ScList.gameObject.activeInHierarchy)
            ScList.ClearList(true);

        // Stays -1 when no cache entry is read, which also skips the refresh throttle below.
        int TargetIndex = -1;
        // Becomes false as soon as a cached entry belongs to someone else, so it stays true only
        // when the cache is empty or lists only this player.
        bool LocalBotDataExist = true;
        #region Get rank data from local file
        if (Mng_Ranking.Instance.CheckedLocalData(MissionLevel, Episode, Stage) && ScList != null && ScList.gameObject.activeInHierarchy)
        {
            TargetIndex = Mng_Ranking.Instance.GetLocalRankingIndex(MissionLevel, Episode, Stage);

            // 사용중인 목록의 인덱스 얻어오기
            if (TargetIndex >= 0)
            {
                string jsonString = Mng_Ranking.Instance.localRanking[TargetIndex].RankInfoJSON;
                
                Hashtable Ht_Data = JSON.JsonDecode(jsonString) as Hashtable;
                // A cached entry holds a JSON object whose LocalRank array contains Rank, Score,
                // Name and ID records.
                ArrayList Rank_List = (ArrayList)Ht_Data["LocalRank"];
                
                if (Rank_List != null && Rank_List.Count > 0)
                {
                    for (int index = 0; index < Rank_List.Count; index++)
                    {
                        Hashtable Ht_Rank = (Hashtable)Rank_List[index];

                        if (Ht_Rank != null)
                        {
                            int rank = Convert.ToInt32(Ht_Rank["Rank"]);
                            int score = Convert.ToInt32(Ht_Rank["Score"]);
                            string name = Ht_Rank["Name"].ToString();
                            string id = Ht_Rank["ID"].ToString();

                            // 로컬 봇 정보에 사용자가 1등하고 있을 경우 BMK들을 초기화 시켜줘야함..
                            if (string.Equals(id, UserID) == false)
                                LocalBotDataExist = false;

                            Mng_Ranking.Instance.RankInfo(rank, score, id, ScList, name, false, IsAddRankList);
                        }
                    }
                }
            }
        }
        #endregion
        
        #region Get rank data from server
        if (UseLocalData == false)
        {
            if (OnLogin && Android_Facebook.Instance.FB_IsLogin())
            {
                // With a cache entry, the server is asked again only after 10 + 10*stress seconds
                // have passed since the cached renewTime; for example, stress 1 means 20 seconds.
                // Until then the cached list shown above stays.
                if(TargetIndex >= 0 && TargetIndex < Mng_Ranking.Instance.localRanking.Count)
                {
                    int intervalTime = 10 + 10 * ServerStressLevel;
                    if(IsAvailableTimeByTime(Mng_Ranking.Instance.localRanking[TargetIndex].renewTime, intervalTime) == false)
                    {
                        if(MessageBox_Ready.instance != null)
                        {
                            MessageBox_Ready.instance.BlockOff();
                        }
                        return;
                    }
                }

                Hashtable Ht_Default = GetDefaultHash();

                Ht_Default["episode"] = Episode + MissionLevel * 1000;
                Ht_Default["stage"] = Stage;

                string Data = JSON.JsonEncode(Ht_Default);

                SendSingleRequest(GetServerURL() + "/game/get_stage_rank/", Data, (error, responseText) =>
                {
                    if(MessageBox_Ready.instance != null)
                        MessageBox_Ready.instance.BlockOff();

                    if (string.IsNullOrEmpty(error))
                    {
                        Hashtable responseJSON = JSON.JsonDecode(responseText) as Hashtable;

                        if (responseJSON != null)
                        {
                            string result = responseJSON["result"].ToString();

                            if (result.Equals("success"))
                            {
                                // The loop only checks whether a ranks key exists; its value is
                                // then read directly.
                                foreach (DictionaryEntry de in responseJSON)
                                {
                                    if (de.Key.Equals("ranks"))
                                    {
                                        // Rank를 내림차순으로 정렬하도록 만들어진 Ranks 딕셔너리
                                        Hashtable Ranks = (Hashtable)responseJSON["ranks"];
                                        // Ranks arrive as an object whose keys are rank numbers in
                                        // text. Parsing them into a SortedDictionary orders the
                                        // entries numerically, so "10" comes after "9" rather than
                                        // after "1".
                                        SortedDictionary<int, ArrayList> SortdRanks = new SortedDictionary<int, ArrayList>();
                                        foreach (DictionaryEntry svRank in Ranks)
                                        {
                                            string Tmp_Score = svRank.Key.ToString();
                                            // Each value is an array of user ID, name, image URL
                                            // and score, in that order.
                                            ArrayList Tmp_ArrayList = (ArrayList)svRank.Value;
                                            int Score = int.Parse(Tmp_Score);
                                            SortdRanks.Add(Score, Tmp_ArrayList);
                                        }

                                        #region BMK 유저인지 체크하기

                                        // Real rankings are used when there are two or more
                                        // entries, or a single entry that is not this player. An
                                        // empty result, or a list holding only the player, falls
                                        // through to the bot rankings.
                                        bool NeedRenewHightRank = true;

                                        if (SortdRanks.Count > 1)
                                        {
                                            NeedRenewHightRank = false;
                                        }
                                        else if(SortdRanks.Count == 1)
                                        {
                                            foreach (KeyValuePair<int, ArrayList> svRanker in SortdRanks)
                                            {
                                                string rankerUserId = svRanker.Value[0].ToString();
                                                if (string.Equals(rankerUserId, UserID) == false)
                                                {
                                                    NeedRenewHightRank = false;
                                                    break;
                                                }
                                            }
                                        }

                                        if (NeedRenewHightRank == false)
                                        {
                                            List<Ranker> rankerList = new List<Ranker>();
                                            foreach (KeyValuePair<int, ArrayList> svRanker in SortdRanks)
                                            {
                                                int _rank = svRanker.Key;
                                                string _userId = svRanker.Value[0].ToString();
                                                string _userName = string.Empty;
                                                if(svRanker.Value[1] != null)
                                                    _userName = svRanker.Value[1].ToString();
                                                string _imageUrl = string.Empty;
                                                if(svRanker.Value[2] != null)
                                                    _imageUrl = svRanker.Value[2].ToString();
                                                int _score = Convert.ToInt32(svRanker.Value[3]);
                                                rankerList.Add(new Ranker(_rank, _score, _userName, _userId));

                                                // 다른사람의 로컬에 저장된 친구 랭킹 데이터를 보고 있을 수도 있으므로 체크해서 갱신해줌
                                                if (_userId == UserID)
                                                {
                                                    CheckStage[] tmpChecks = FindObjectsOfType(typeof(CheckStage)) as CheckStage[];
                                                    
                                                    if (tmpChecks != null)
                                                    {
                                                        for (int index = 0; index < tmpChecks.Length; index++)
                                                        {
                                                            if (Setting.MissionLevel == MissionLevel &&
                                                                (int)tmpChecks[index].myEpisode == Episode &&
                                                                (int)tmpChecks[index].myStage == Stage)
                                                            {
                                                                tmpChecks[index].MedalState(_rank);
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }


                                            // 가져온 정보를 로컬 파일에 저장
                                            if (Mng_Ranking.Instance != null)
                                            {
                                                // Cached with the current server time as its
                                                // renewTime, which the throttle above compares
                                                // against on the next call.
                                                Mng_Ranking.Instance.PutInLocalRankList(MissionLevel, Episode, Stage, rankerList,
                                                    GameData.GetCurrentServerTime().ToString("yyyyMMddHHmmss"));
                                            }


                                            // 가져온 정보를 이용하여 UI에 반영 
                                            if (ScList != null && ScList.gameObject.activeInHierarchy)
                                            {
                                                // Cleared again because the cached entries were
                                                // already added in the first phase.
                                                ScList.ClearList(true);

                                                if (Mng_Ranking.Instance != null)
                                                {
                                                    for (int rankerIndex = 0; rankerIndex < rankerList.Count; rankerIndex++)
                                                    {
                                                        Mng_Ranking.Instance.RankInfo(rankerList[rankerIndex].Rank, rankerList[rankerIndex].Score, rankerList[rankerIndex].userId, ScList, rankerList[rankerIndex].nickName,
                                                            false, IsAddRankList);
                                                    }
                                                }
                                            }
                                        }
                                    #endregion
                                        else
                                        {
                                            RenewBot(MissionLevel, Episode, Stage, ScList, IsAddRankList);
                                        }
                                    }
                                }
                            }
                        }
                    }
                });
            }
            else
            {
                // 비로그인 상태일 경우 BMK 봇데이터를 읽기 전 까지 IsBlockingList를 해지 시키지 않음..
                if (MessageBox_Ready.instance != null)
                {
                    MessageBox_Ready.instance.BlockOff();
                }
            }
        }
        else
        {
            if(MessageBox_Ready.instance != null)
            {
                MessageBox_Ready.instance.BlockOff();
            }

            // Offline path: bots replace the list only when the cache held nothing from other
            // players.
            if(LocalBotDataExist)
            {
                // 로컬 파일의 봇 정보보다 사용자의 기록이 높은 경우 기록을 Rank20으로 재설정..
                RenewBot(MissionLevel, Episode, Stage, ScList, IsAddRankList);
            }
        }
        #endregion
    }
	
    /// <summary>
    /// Rebuilds ScList from the stage's local bot ranking, which includes an entry named MyBMK. The
    /// one-based position of MyBMK becomes the player's medal rank, both in the ranking's medal map
    /// under the key mission_episode_stage (for example "0_3_5") and on the matching stage marker.
    /// </summary>
    public void RenewBot(int MissionLevel, int Episode, int Stage, UIScrollList ScList, bool IsAddRankList)
    {
        if (Mng_Ranking.Instance != null && ScList != null && ScList.gameObject.activeInHierarchy)
        {
            ScList.ClearList(true);
            
            StageRecord SRecord = StageManager.GetStageRecord(MissionLevel, Episode, Stage);
            List<RankerInfo> LocalRankList = SRecord.GetLocalRankList(true);
            for (int TmpIndex = 0; TmpIndex < LocalRankList.Count; TmpIndex++)
            {
                if (LocalRankList[TmpIndex].Name.Equals("MyBMK"))
                {
                    string key = string.Format("{0}_{1}_{2}", MissionLevel, Episode, Stage);
                    if (Mng_Ranking.Instance != null)
                    {
                        Mng_Ranking.Instance.MedalRankDicRefresh(key, TmpIndex + 1);
                    }
                    CheckStage[] tmpChecks = FindObjectsOfType(typeof(CheckStage)) as CheckStage[];
                    
                    if (tmpChecks != null)
                    {
                        for (int index = 0; index < tmpChecks.Length; index++)
                        {
                            if (Setting.MissionLevel == MissionLevel &&
                                            (int)tmpChecks[index].myEpisode == Episode &&
                                            (int)tmpChecks[index].myStage == Stage)
                            {
                                tmpChecks[index].MedalState(TmpIndex + 1);
                                break;
                            }
                        }
                    }

                    break;
                }
            }

            for (int TmpIndex = 0; TmpIndex < LocalRankList.Count; TmpIndex++)
            {
                // Entries are added after the medal update, in list order, with their zero-based
                // index.
                Mng_Ranking.Instance.RankBotInfo(TmpIndex, LocalRankList[TmpIndex].Name, 
                    LocalRankList[TmpIndex].Score, ScList, IsAddRankList);
            }
        }
    }

    /// <summary>
    /// Fetches each friend's furthest normal and hard progress, at most once per 10 + 10*stress
    /// seconds. It stores the result with SetListLocalFriends, then moves the friend markers on the
    /// stage map.
    /// </summary>
    public void SetFriendEpisodeStage()
    {
        if(OnLogin == false || Android_Facebook.Instance.FB_IsLogin() == false)
            return;

        int intervalTime = (10 + ServerStressLevel * 10);
        // The check also stamps the time, so a failed request still holds off the next one for the
        // whole interval.
        bool IsAvailable = IsAvailableTimeByKeyName("FriendEpisodeStage", intervalTime);
        if(IsAvailable == false)
            return;

        Hashtable Ht_Default = GetDefaultHash();

        string Data = JSON.JsonEncode(Ht_Default);

        ShowNotBlockLoading();

        SendSingleRequest(GetServerURL() + "/game/get_friends_status/", Data, (error, responseText) =>
        {
            HideNotBlockLoading();

            if (string.IsNullOrEmpty(error))
            {
                Hashtable responseJSON = JSON.JsonDecode(responseText) as Hashtable;

                if (responseJSON != null)
                {
                    string result = responseJSON["result"].ToString();

                    if (result.Equals("success"))
                    {
                        List<FacebookFriend> list = new List<FacebookFriend>();
                        if(responseJSON["friends_status"] != null)
                        {
                            ArrayList friends = (ArrayList)responseJSON["friends_status"];
                            if(friends != null && friends.Count > 0)
                            {
                                for(int i=0; i<friends.Count; i++)
                                {
                                    // Each friend is an array of ID, name, image URL, normal
                                    // episode, normal stage, hard episode and hard stage.
                                    ArrayList data = friends[i] as ArrayList;
                                    if(data != null)
                                    {
                                        // A malformed friend entry is dropped on its own while the
                                        // rest are kept.
                                        try
                                        {
                                            FacebookFriend newFriend = new FacebookFriend();

                                            newFriend.ID = data[0].ToString();
                                            newFriend.UserName = data[1].ToString();
                                            newFriend.ImageURL = data[2].ToString();

                                            // % 1000 strips the mission level folded in by
                                            // SendNewRecord; for example, 1003 becomes 3.
                                            newFriend.Normal_Episode = Convert.ToInt32(data[3]) % 1000;
                                            newFriend.Normal_Stage = Convert.ToInt32(data[4]);

                                            newFriend.Hard_Episode = Convert.ToInt32(data[5]) % 1000;
                                            newFriend.Hard_Stage = Convert.ToInt32(data[6]);

                                            list.Add(newFriend);
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                            
                        // Runs on every success, even with an empty list, which clears the stored
                        // friends.
                        SetListLocalFriends(list);

                        if (Mng_Stage.Instance != null)
                        {
                            Mng_Stage.Instance.RenewFriendPosition();
                        }
                    }
                }
            }
        });
    }

    /// <summary>
    /// Throttle stored in PlayerPrefs under IsAvailableTime_ plus keyName. If more than
    /// intervalSecond seconds of server time have passed since the stored stamp, it stores the
    /// current server time and returns true. Otherwise it returns false and leaves the stamp
    /// unchanged.
    /// </summary>
    private bool IsAvailableTimeByKeyName(string keyName, int intervalSecond)
    {
        keyName = Mng_Text.CombineString(new string[] { "IsAvailableTime_", keyName });

        bool available = false;

        DateTime time = new DateTime();
        
        try
        {
            time = DateTime.ParseExact(PlayerPrefs.GetString(keyName, string.Empty), "yyyyMMddHHmmss", null);
        }
        catch
        {
            // A missing or malformed stamp falls back to a fixed early time, so a first run or a
            // corrupt value never blocks.
            time = DateTime.ParseExact("20000101010101", "yyyyMMddHHmmss", null);
        }

        // The gap must be strictly greater than the interval: with 20 seconds, a gap of exactly 20
        // still fails.
        if ((GameData.GetCurrentServerTime() - time).TotalSeconds > intervalSecond)
        {
            PlayerPrefs.SetString(keyName, GameData.GetCurrentServerTime().ToString("yyyyMMddHHmmss"));
            
            available = true;
        }

        return available;
    }


    /// <summary>
    /// Same comparison as IsAvailableTimeByKeyName, but against a caller-supplied stamp, and it
    /// stores nothing.
    /// </summary>
    private bool IsAvailableTimeByTime(string strTime, int intervalSecond)
    {
        bool available = false;

        DateTime time = new DateTime();

        try
        {
            time = DateTime.ParseExact(strTime, "yyyyMMddHHmmss", null);
        }
        catch
        {
            time = DateTime.ParseExact("20000101010101", "yyyyMMddHHmmss", null);
        }

        if ((GameData.GetCurrentServerTime() - time).TotalSeconds > intervalSecond)
        {
            available = true;
        }

        return available;
    }

    /// <summary>
    /// Calls LoadData with ReserveSaveData set. That downloads the server backup and uploads local
    /// data only if the local save count is not behind. With checkTime true, the call is dropped
    /// inside the 20 + 20*stress second window.
    /// </summary>
    public void SaveData(bool checkTime, bool ShowBlock = false)
    {
        if (OnLogin == false || Android_Facebook.Instance.FB_IsLogin() == false)
            return;

        WriteDebug("SaveData : " + Time.time);
		
        int intervalTime = (20 + ServerStressLevelForSaveData * 20);
        // The stamp is updated even when checkTime is false, so an unthrottled save still restarts
        // the window.
        bool IsAvailable = IsAvailableTimeByKeyName("SaveData", intervalTime);
        if (checkTime && !IsAvailable)
            return;
		
        LoadData(true, ShowBlock);
    }
    
    /// <summary>
    /// Uploads the serialised GameData to save_data. The save counter is bumped and written locally
    /// before sending, so the uploaded copy carries the new count that LoadCoroutine compares
    /// later. Success and failure end the same way.
    /// </summary>
    private void SaveDataToServer(bool ShowBlock)
    {
		// Nothing is uploaded while GameData.satis is empty.
		if(GameData.satis.Count <= 0)
			return;
		
        if (OnLogin == false || Android_Facebook.Instance.FB_IsLogin() == false)
            return;

        WriteDebug("SaveDataToServer : " + Time.time);
        Hashtable Ht_Default = GetDefaultHash();

        GameData.userinfo.saveCountToServer++;
        GameData.SaveGameData();

        Ht_Default["data"] = GameData.GetSaveData();
        string Data = JSON.JsonEncode(Ht_Default);

        // ShowBlock picks the full-screen overlay, which ends with the logged-out message box,
        // instead of the quiet indicator.
        if (ShowBlock)
        {
            BlockLoading(0.8f, new Vector3(0, 0, -100), 0.7f, Color.white, Localization.instance.Get("UIConnectServer"));
        }
        else
        {
            ShowNotBlockLoading();
        }

        SendSingleRequest(GetServerURL() + "/backup/save_data/", Data, (error, responseText) =>
        {
            if (string.IsNullOrEmpty(error))
            {
                Hashtable responseJSON = JSON.JsonDecode(responseText) as Hashtable;

                if (responseJSON != null)
                {
                    string result = responseJSON["result"].ToString();

                    if (result.Equals("success"))
                    {
                    }
                }
            }

            if (ShowBlock)
            {
                BlockEnd();

                if (Mng_Main.Instance != null && Mng_MessageBox.instance != null)
                {
                    Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0, 0, -96),
                    Localization.instance.Get("MsgFacebookLogOut"));
                }
            }
            else
            {
                HideNotBlockLoading();
            }
			
			WriteDebug("Finish Save Data : " + Time.time);
        });
    }

    /// <summary>
    /// Requests the server backup. With ReserveSaveData false, it blocks the screen and the result
    /// replaces local data. With it true, it runs quietly and only decides whether to upload.
    /// Either way the response goes to LoadCoroutine.
    /// </summary>
    public void LoadData(bool ReserveSaveData, bool ShowBlockForSave)
    {
        if (OnLogin == false || Android_Facebook.Instance.FB_IsLogin() == false)
            return;

        WriteDebug("LoadData : " + Time.time);
        Hashtable Ht_Default = GetDefaultHash();

        if (ReserveSaveData != true)
        {
            BlockLoading(0.8f, new Vector3(0, 0, -100), 0.7f, Color.white, Localization.instance.Get("UIConnectServer"));
        }

        string Data = JSON.JsonEncode(Ht_Default);
        SendSingleRequest(GetServerURL() + "/backup/load_data/", Data, (error, responseText) =>
        {
            WriteDebug("loaded responseText : " + responseText);
            WriteDebug("loaded error : " + error);

            if (ReserveSaveData != true)
            {
                BlockEnd();
            }

            StartCoroutine(LoadCoroutine(responseText, error, ReserveSaveData, ShowBlockForSave));
        });
    }

    IEnumerator LoadCoroutine(string responseText, string error, bool ReserveSaveData, bool ShowBlockForSave)
    {
        yield return new WaitForSeconds(0.1f); //HttpRequest Update 중 들어갈 수 있어서 꼬임 현상 발생!

        if (string.IsNullOrEmpty(error))
        {
            Hashtable responseJSON = JSON.JsonDecode(responseText) as Hashtable;

            if (responseJSON != null)
            {
                // This local flag shadows the SaveData method and decides whether to upload at the
                // end.
                bool SaveData = false;

                string result = responseJSON["result"].ToString();
                string data = string.Empty;

                if (responseJSON["data"] != null)
                {
                    data = responseJSON["data"].ToString();
                }

                WriteDebug("loaded data : " + data);

                // A non-success result or an empty data field counts as no backup, which the else
                // branch handles by uploading.
                if (result.Equals("success") && string.IsNullOrEmpty(data) == false)
                {
                    try
                    {
                        if (ReserveSaveData != true)
                        {
                            Debug.Log("1");
							// The server copy is written to PlayerPrefs and loaded into GameData
							// as it arrived.
							PlayerPrefs.SetString("GameData", data);
							WriteDebug("get saved data : " + GameData.GetSaveData());
							GameData.LoadGameData(data);
							
							// Below level 29, the OpenForAccordingToLevel preference is reset to
							// 0.
							if(GameData.userinfo.Level.get() < 29)
							{
								PlayerPrefs.SetInt("OpenForAccordingToLevel", 0);
							}

							// Past scene index 0, the game restarts through Reset so the restored
							// data takes effect.
							if (Application.loadedLevel > 0)
							{
								StartCoroutine(Reset());
								SaveData = false;
							}
						}
                        else
                        {
                            Debug.Log("2");
                            // Uploads only when the local counter is at least the server's. Local
                            // 5 against server 5 uploads; local 4 against server 5 does not, so a
                            // server backup with a higher count is kept.
                            double currentSaveCount = GameData.userinfo.saveCountToServer;
                            double serverSaveCount = 0;

                            // Decrypted here only to read User.saveCountToServer. A missing field
                            // leaves the server count at 0, which allows the upload for any
                            // non-negative local count.
                            string JSON = Encryptor.GetDecryptString(data, true);
                            WriteDebug("loaded data : " + JSON);
                            Hashtable Ht_Parent = Procurios.Public.JSON.JsonDecode(JSON) as Hashtable;
                            if (Ht_Parent["User"] != null)
                            {
                                Hashtable Ht_User = Ht_Parent["User"] as Hashtable;
                                if (Ht_User["saveCountToServer"] != null)
                                {
                                    serverSaveCount = Convert.ToDouble(Ht_User["saveCountToServer"]);
                                };
                            }

                            if (currentSaveCount >= serverSaveCount)
                                SaveData = true;
							
							if (Mng_Main.Instance != null)
							{
								Mng_Main.Instance.RenewFacebookUI();
							}
						}
                    }
                    catch
                    {
                        // Any exception while restoring or comparing is treated like a missing
                        // backup: both flags are forced on, so local data is uploaded even during
                        // a restore call.
                        Debug.Log("3");
                        ReserveSaveData = true;
                        SaveData = true;
                    }
                }
                else
                {
                    Debug.Log("4");
                    // Forcing ReserveSaveData makes a restore request with no usable backup upload
                    // local data instead.
                    ReserveSaveData = true;
                    SaveData = true;
                }

                if (ReserveSaveData && SaveData)
                {
                    SaveDataToServer(ShowBlockForSave);
                }
				
				WriteDebug("Finish Load Data : " + Time.time);
            }
        }
    }

    /// <summary>
    /// Fire-and-forget purchase record whose response is ignored. It is sent without an access
    /// token, and a missing or "none" user ID is sent as "0".
    /// </summary>
    public void SendReceipt(string itemName, string receiptId, string os, string market, int price,
                            string userId, string idfaId)
    {
        if (string.IsNullOrEmpty(userId) || string.Equals(userId, "none"))
            userId = "0";

        Hashtable Ht_Default = new Hashtable();

        Ht_Default["item_name"] = itemName;
        Ht_Default["receipt_id"] = receiptId;
        Ht_Default["os_name"] = os;
        Ht_Default["market_name"] = market;
        Ht_Default["price"] = price;
        Ht_Default["user_id"] = userId;
        Ht_Default["idfa"] = idfaId;

        string Data = JSON.JsonEncode(Ht_Default);

        SendSingleRequest(GetServerURL() + "/backup/new_purchase/", Data, (error, responseText) =>
        {
        });
    }
	
	/// <summary>
	/// Gives verification 5 seconds. If the verify callback has not set IsCompleteForVeriftPurchase
	/// by then, it marks a timeout and completes the purchase without a server answer.
	/// </summary>
	IEnumerator VeriftPurchaseCheckTimeOut(string transactionID)
	{
		IsCompleteForVeriftPurchase = false;
		IsTimeOutForVerifyPurchase = false;

		// Time.time is scaled game time, so a timeScale of 0 stops this timer.
		float endTime = Time.time + 5f;
		
		while(true)
		{
			if(IsCompleteForVeriftPurchase)
				break;
			
			if(Time.time >= endTime)
			{
				IsTimeOutForVerifyPurchase = true;
				StoreKitXFruitAttacks.SuccessPurchase(transactionID);
				break;
			}
			
			yield return new WaitForFixedUpdate();
		}
		
	}
	
    /// <summary>
    /// A missing receipt or signature fails the purchase without contacting the server. Otherwise
    /// it starts the timeout watcher and posts the receipt. If the answer arrives before the
    /// timeout, valid_code 0 or any transport or parse failure completes the purchase; any other
    /// code shows a warning and fails it.
    /// </summary>
    public void VerifyPurchaseIOS(string idfa, string receipt, string transaction_id, string product_id, string signature)
    {
		if(string.IsNullOrEmpty(receipt) || string.IsNullOrEmpty(signature))
		{
			StoreKitXFruitAttacks.FakeFinishPurchase();
            return;
		}
		
        if (string.IsNullOrEmpty(UserID))
        {
            UserID = "0";
        }
		
        string userId = UserID;

        Hashtable Ht_Default = new Hashtable();
		
        if(string.IsNullOrEmpty(userId))
		    userId = "0";
        Ht_Default["user_id"] = userId;
		
        Ht_Default["idfa"] = idfa;
        Ht_Default["receipt"] = receipt;
        Ht_Default["transaction_id"] = transaction_id;
        Ht_Default["product_id"] = product_id;
        Ht_Default["signature"] = signature;
		

		// The watcher starts before the request is built, so the 5 seconds include encoding and
		// sending.
		StartCoroutine(VeriftPurchaseCheckTimeOut(transaction_id));

        string Data = JSON.JsonEncode(Ht_Default);
        SendSingleRequest(GetServerURL() + "/backup/verify_ios_purchase/", Data, (error, responseText) =>
        {
			// Marking completion first stops the watcher. After a timeout the purchase was already
			// completed there, so this callback does nothing more.
			IsCompleteForVeriftPurchase = true;

			if (!IsTimeOutForVerifyPurchase)
			{
				bool verifyPurchase = true;
				
				if (string.IsNullOrEmpty(error))
				{
					Hashtable responseJSON = JSON.JsonDecode(responseText) as Hashtable;
					if (responseJSON != null)
					{
						string result = responseJSON["result"].ToString();
						if (result.Equals("success") && responseJSON["valid_code"] != null)
						{
							int validCode = Convert.ToInt32(responseJSON["valid_code"]);
							switch (validCode)
							{
								case 0:
                                    // 애널리틱스로 체계적으로 검열해볼 수 있도록 기록을 남깁니다.
                                    if (FusePoweredManager.Instance != null)
                                    {
                                        // Code 0 also records the purchase with the analytics
                                        // tracker when one exists.
                                        FusePoweredManager.Instance.TrackingInAppPurchase_IOS(product_id, transaction_id, receipt);
                                    }
									break;
								default:
									if(Mng_BtnFunction.Instance != null)
									{
										Mng_BtnFunction.Instance.DelayOkayBtn
										(
											Localization.instance.Get("UIFakePurchase"), 
											0.2f
										);
									}

									verifyPurchase = false;
									break;
							}
						}
					}
				}
				
				if (verifyPurchase)
				{
					StoreKitXFruitAttacks.SuccessPurchase(transaction_id);
					StoreItemID storeItemID = PluginIDManager.Instance.GetStoreItemID(product_id);
					ProductInfo priceInfo = StoreKitXFruitAttacks.GetProductInfo(storeItemID);
				}
				else
				{
					StoreKitXFruitAttacks.FakeFinishPurchase();
				}
			}
			else
			{
				// 타임 아웃 처리
			}
        });
    }
    
    /// <summary>
    /// Same flow as the iOS path, keyed by orderID. is_valid 0, a transport error or an unreadable
    /// response completes the purchase; any other value fails it. The user ID is also sent as the
    /// idfa field.
    /// </summary>
    public void VerifyPurchaseGoogle(string receipt, string signature, string orderID, string product_Id)
    {
		if(string.IsNullOrEmpty(receipt) || string.IsNullOrEmpty(signature))
		{
			StoreKitXFruitAttacks.OnFakeFinishPurchase_ForNotIOS();
            return;
		}
		
        if (string.IsNullOrEmpty(UserID))
        {
            UserID = "0";
        }
		
        string userId = UserID;
        string idfa = UserID;

        Hashtable Ht_Default = new Hashtable();
		
        if(string.IsNullOrEmpty(userId))
             userId = "0";
        Ht_Default["user_id"] = userId;
		
        if(string.IsNullOrEmpty(idfa))
             idfa = "0";
        Ht_Default["idfa"] = idfa;
		
        Ht_Default["receipt"] = receipt;
        Ht_Default["signature"] = signature;

		StartCoroutine(VeriftPurchaseCheckTimeOut(orderID));

        string Data = JSON.JsonEncode(Ht_Default);
        SendSingleRequest(GetServerURL() + "/backup/verify_google_purchase/", Data, (error, responseText) =>
        {
			// Returns before marking completion, so an answer that arrives after the timeout is
			// dropped.
			if(IsTimeOutForVerifyPurchase)
				return;
			
			bool verifyPurchase = true;
			IsCompleteForVeriftPurchase = true;
			
            if (string.IsNullOrEmpty(error))
            {
                Hashtable responseJSON = JSON.JsonDecode(responseText) as Hashtable;

                if (responseJSON != null)
                {
                    string result = responseJSON["result"].ToString();

                    if (result.Equals("success") && responseJSON["is_valid"] != null)
                    {
                        int is_valid = Convert.ToInt32(responseJSON["is_valid"]);

                        switch (is_valid)
                        {
                            case 0:
								break;
							default:
								verifyPurchase = false;
                                break;
                        }

                    }
                }
            }
			
			if(verifyPurchase)
			{
				StoreKitXFruitAttacks.SuccessPurchase(orderID);
				StoreItemID storeItemID = PluginIDManager.Instance.GetStoreItemID(product_Id);
				ProductInfo priceInfo = StoreKitXFruitAttacks.GetProductInfo(storeItemID);
			}
			else
			{
				StoreKitXFruitAttacks.OnFakeFinishPurchase_ForNotIOS();
			}
        });
    }

    /// <summary>
    /// Registers a push device ID with the os field set to android, or to amazon for any other
    /// OSType. On success the ID is kept in PlayerPrefs under registrationId.
    /// </summary>
    public void AddRID(string reg_id)
    {
		Debug.Log("GCMFA.AddRID");
        if (string.IsNullOrEmpty(reg_id))
            return;

        Hashtable Ht_Default = new Hashtable();

        string os = string.Empty;
        if (osType == OSType.Android)
            os = "android";
        else
            os = "amazon";

        if (string.IsNullOrEmpty(os))
            return;

        Ht_Default["os"] = os;

        string user_id = UserID;
        if (string.IsNullOrEmpty(user_id))
            user_id = "0";
        Ht_Default["user_id"] = user_id;
        Ht_Default["registration_id"] = reg_id;

        string Data = JSON.JsonEncode(Ht_Default);

        SendSingleRequest(GetServerURL() + "/backup/register_noti_device/", Data, (error, responseText) =>
        {
            if (string.IsNullOrEmpty(error))
            {
                Hashtable responseJSON = JSON.JsonDecode(responseText) as Hashtable;

                if (responseJSON != null)
                {
                    string result = responseJSON["result"].ToString();

                    if (result.Equals("success"))
                    {
                        PlayerPrefs.SetString("registrationId", reg_id);
                        Debug.Log("GCMFA.success");
                    }
                }
            }
        });
    }

    /// <summary>
    /// Redeems a coupon code. Success grants the reward through GetReward, and the two named
    /// failure results each show their own message. Any other result, or a transport error, shows
    /// nothing.
    /// </summary>
    public void UseCoupon(string userId, string couponID)
    {
        if (string.IsNullOrEmpty(userId) || string.Equals(userId, "none"))
            userId = "0";

        Hashtable Ht_Default = new Hashtable();

        Ht_Default["user_id"] = userId;
        Ht_Default["uuid_str"] = couponID;

        string Data = JSON.JsonEncode(Ht_Default);

        SendSingleRequest(GetServerURL() + "/backup/use_coupon/", Data, (error, responseText) =>
        {
            if (string.IsNullOrEmpty(error))
            {
                Hashtable responseJSON = JSON.JsonDecode(responseText) as Hashtable;

                if (responseJSON != null)
                {
                    string result = responseJSON["result"].ToString();

                    if (result.Equals("success"))
                    {
                        int type = Convert.ToInt32(responseJSON["item_type"]);
                        int value = Convert.ToInt32(responseJSON["item_value"]);
                        GetReward(type, value);
                    }
                    else if (result.Equals("WrongCouponID"))
                    {
                        if(Mng_MessageBox.instance != null)
                        {
                            Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0, 0, -140),
                                Localization.instance.Get("WrongCuponID"));
                        }
                    }
                    else if (result.Equals("UsedCoupon"))
                    {
                        if(Mng_MessageBox.instance != null)
                        {
                            Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0, 0, -140),
                                Localization.instance.Get("UsedCouponID"));
                        }
                    }
                }
            }
        });
    }

    /// <summary>
    /// Maps the server item_type to a reward: 0 gold, 1 cash, 2 a fatigability charge, and 3 to 7
    /// item counters. For every type, the wallet display is refreshed, GameData is saved, and the
    /// localized message is shown with amount at {0}. An unknown type shows an empty message.
    /// </summary>
    void GetReward(int type, int amount)
    {
        string message = string.Empty;

        switch (type)
        {
            case 0:
                message = Localization.instance.Get("CuponRewardMsg_Seed");
                if (Mng_Wallet.Instance != null)
                {
                    Mng_Wallet.Instance.GetGold(amount, 0 ,true);
                }
                KochavaManager.CheckKochava_GetGold("Coupon", amount);
                break;

            case 1:
                message = Localization.instance.Get("CuponRewardMsg_GemSeed");
                if (Mng_Wallet.Instance != null)
                {
                    Mng_Wallet.Instance.GetCash(amount, true);
                }
                KochavaManager.CheckKochava_GetCash("Coupon", amount);

                break;

            case 2:
                message = Localization.instance.Get("CuponRewardMsg_Elec");
				if(Mng_Fatigability.Instance != null)
				{
					Mng_Fatigability.Instance.ChargedFatigability(amount);
				}
				KochavaManager.CheckKochava_GetBattery("Coupon", amount);
                break;

            case 3:
                GameData.items.NormalCapsuleCupon.Add(amount);
                message = Localization.instance.Get("CuponRewardMsg_Normal");
                break;

            case 4:
                GameData.items.RareCapsuleCupon.Add(amount);
                message = Localization.instance.Get("CuponRewardMsg_Rare");
                break;

            case 5:
                GameData.items.RandomItemCupon.Add(amount);
                message = Localization.instance.Get("CuponRewardMsg_Random");
                break;

            case 6:
                GameData.items.BoomItemCount.Add(amount);
                message = Localization.instance.Get("CuponRewardMsg_Bomb");

                break;

            case 7:
                GameData.items.RevivalItemCount.Add(amount);
                message = Localization.instance.Get("CuponRewardMsg_Revival");

                break;
        }

        if (Mng_Wallet.Instance != null)
        {
            Mng_Wallet.Instance.RenewGoldCash(null, null);
        }
        GameData.SaveGameData();

        if(Mng_MessageBox.instance != null)
        {
            Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0, 0, -140),
                string.Format(message, amount));
        }
    }

    /// <summary>
    /// Runs only in scene index 2 or later, after a successful GameData load, with a message box
    /// available. It shows the YouWillBeDead notice, waits one physics step at a time until the
    /// pooled box object is destroyed, then forces a full reset.
    /// </summary>
    IEnumerator Reset()
    {
        if (Application.loadedLevel >= 2 && GameData.OnSuccessLoad && Mng_MessageBox.instance != null)
        {
            GameObject messagebox = Mng_MessageBox.instance.GetPooledObject("MessageBox_Yes",
                 new Vector3(0, 0, -120));

            MessageBox_Yes mb = messagebox.GetComponent<MessageBox_Yes>();

            if(messagebox != null)
            {
                mb.Init(Localization.instance.Get("YouWillBeDead"));
                while (true)
                {
                    yield return new WaitForFixedUpdate();

                    if (messagebox == null)
                    {
                        break;
                    }
                }
            }

            ResetManager.ForceReset();
        }
    }

    /// <summary>
    /// Direct, unqueued request. The callback runs once, with either an error text or the decrypted
    /// response, which is empty if decryption failed.
    /// </summary>
    public void SendSingleRequest(string url, string strData, Action<string, string> callback)
    {
        StartCoroutine(SendSingleRequestInCoroutine(url, strData, callback));
    }

    IEnumerator SendSingleRequestInCoroutine(string url, string strData, Action<string, string> callback)
    {
        string strError = string.Empty;
        string decryptedData = string.Empty;

        // While three or more queued sends have failed in a row, direct requests are not sent
        // either. The callback gets an error, the count resets to 0, and the queue is tried again.
        if (retryCount < 3)
        {
            Hashtable headers = new Hashtable();
            headers["Content-Type"] = "application/json";
            headers["Accept"] = "application/json";
            headers["RequestMethod"] = "POST";

            ServerEncryptor encryptor = new ServerEncryptor();
            // The JSON body is encrypted, then re-encoded from the platform default encoding to
            // UTF-8 before posting.
            string encryptedString = encryptor.EncryptData(strData);

            byte[] bytes = Encoding.Default.GetBytes(encryptedString);
            byte[] bytes1 = Encoding.Convert(Encoding.Default, Encoding.UTF8, bytes);

            // 인코딩 문제로 한글이 깨지는 현상있었음..
            WWW www = new WWW(url, bytes1, headers);
            // Yielding a WWW resumes the coroutine when the download finishes or fails.
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                // A successful direct request also clears the failure count it shares with the
                // queue.
                retryCount = 0;
                try
                {
                    decryptedData = encryptor.DecryptData(www.text);
                }
                catch
                {
                    decryptedData = string.Empty;
                }
            }
            else
            {
                strError = www.error;
            }
            www.Dispose();
        }
        else
        {
            strError = "Request skipped after repeated failures";
            retryCount = 0;
            CheckListPacket();
        }

        callback(strError, decryptedData);
    }

    /// <summary>
    /// Queued, persistent request. After a successful send, functionName selects the follow-up in
    /// SendRequestInCoroutine.
    /// </summary>
    public void SendRequest(string url, string strData, string functionName)
    {
        AddPacketToList(url, strData, functionName);
        CheckListPacket();
    }

    /// <summary>
    /// Appends to the encrypted queue in PlayerPrefs, so packets survive app restarts. The whole
    /// list is reread and rewritten on every call.
    /// </summary>
    public void AddPacketToList(string URL, string Data, string functionName)
    {
        Hashtable Ht_Packet = new Hashtable();

        Ht_Packet["URL"] = URL;
        Ht_Packet["Data"] = Data;
        Ht_Packet["Function"] = functionName;

        ArrayList arraylist = GetListPacket();
        arraylist.Add(Ht_Packet);

        SaveListPacket(arraylist);
    }
    
    /// <summary>
    /// Sends the packet at the head of the queue, but only while online, logged in, not already
    /// sending and under three consecutive failures. A stored user_id of "0" becomes the current
    /// UserID, and the fixed token literal becomes the current token. A packet for another user, a
    /// packet lacking either field, or an unreadable packet is discarded, and the next one is tried
    /// at once.
    /// </summary>
    public void CheckListPacket()
    {
        if (!CheckNetworkState() || OnLogin == false || Android_Facebook.Instance.FB_IsLogin() == false)
            return;

        if (OnReTry)
        {
            return;
        }
		
        if(retryCount >= 3)
        {
            return;
        }

        ArrayList arraylist = GetListPacket();

        if (arraylist != null && arraylist.Count > 0)
        {
            bool Available = true;

            try
            {
                Hashtable Ht_Packet = (Hashtable)arraylist[0];
                if (Ht_Packet != null)
                {
                    string URL = Ht_Packet["URL"].ToString();
                    string Data = Ht_Packet["Data"].ToString();
                    string Function = Ht_Packet["Function"].ToString();

                    // Writes the head back unchanged; the replaced identity is applied only to the
                    // copy being sent.
                    arraylist[0] = Ht_Packet;
                    SaveListPacket(arraylist);

                    Hashtable Ht_Parent = JSON.JsonDecode(Data) as Hashtable;
                    if (Ht_Parent != null)
                    {
                        if (Ht_Parent["user_id"] != null)
                        {
                            if (string.Equals(Ht_Parent["user_id"].ToString(), "0"))
                            {
                                Ht_Parent["user_id"] = UserID;
                            }

                            if (string.Equals(Ht_Parent["user_id"].ToString(), UserID) == false)
                            {
                                Available = false;
                            }
                        }
                        else
                        {
                            Available = false;
                        }

                        if (Ht_Parent["access_token"] != null)
                        {
                            if (string.Equals(Ht_Parent["access_token"].ToString(), "123412341234123412341234123412341234"))
                            {
                                Ht_Parent["access_token"] = Token_GameServer;
                            }
                        }
                        else
                        {
                            Available = false;
                        }

                        if (Available == true)
                        {
                            Data = JSON.JsonEncode(Ht_Parent);
                            // Only one send runs at a time: the coroutine sets OnReTry and calls
                            // back here when it is done.
                            StartCoroutine(SendRequestInCoroutine(URL, Data, Function));
                        }
                    }
                    else
                    {
                        Available = false;
                    }
                }
                else
                {
                    Available = false;
                }
            }
            catch
            {
                Available = false;
            }
            
            if (Available == false)
            {
                arraylist.RemoveAt(0);
                SaveListPacket(arraylist);
                // The recursion walks past any run of discarded packets until it reaches a
                // sendable one or an empty queue.
                CheckListPacket();
            }
        }
    }

    /// <summary>
    /// Sends one queued packet. On success it removes the head, resets the failure count and runs
    /// the follow-up for functionName. On failure the packet stays at the head and the count rises.
    /// It then waits 1 second after success, or LimitTimeOut after failure (10 seconds if that is
    /// not positive), before releasing OnReTry and moving to the next packet.
    /// </summary>
    IEnumerator SendRequestInCoroutine(string url, string strData, string functionName)
    {
        ShowNotBlockLoading();
        OnReTry = true;

        Hashtable headers = new Hashtable();
        headers["Content-Type"] = "application/json";
        headers["Accept"] = "application/json";
        headers["RequestMethod"] = "POST";

        ServerEncryptor encryptor = new ServerEncryptor();
        string encryptedString = encryptor.EncryptData(strData);

        byte[] bytes = Encoding.Default.GetBytes(encryptedString);
        byte[] bytes1 = Encoding.Convert(Encoding.Default, Encoding.UTF8, bytes);

        // 인코딩 문제로 한글이 깨지는 현상있었음..
        WWW www = new WWW(url, bytes1, headers);
        yield return www;

        bool Success = false;

        if (string.IsNullOrEmpty(www.error))
        {
            Success = true;
            retryCount = 0;

            ArrayList arraylist = GetListPacket();
            if (arraylist != null && arraylist.Count > 0)
            {
                arraylist.RemoveAt(0);
            }
            SaveListPacket(arraylist);
            switch (functionName)
            {
                case "UpdateFriends":
                    RenewAllLeaderBoard();
                    break;

                case "PostScore":
                    break;

            }
        }
        else
        {
            retryCount ++;
        }

        www.Dispose();

        HideNotBlockLoading();

        if (Success == false)
        {
            if (LimitTimeOut > 0)
                yield return new WaitForSeconds(LimitTimeOut);
            else
                yield return new WaitForSeconds(10.0f);
        }
        else
            yield return new WaitForSeconds(1.0f);

        OnReTry = false;
        CheckListPacket();
    }
	
    /// <summary>
    /// Stores the queue as JSON {"ListPacket": [...]}, encrypted under the PlayerPrefs key
    /// ListPacket.
    /// </summary>
    private void SaveListPacket(ArrayList arraylist)
    {
        Hashtable Ht_Default = new Hashtable();
        Ht_Default["ListPacket"] = arraylist;

        string Data = JSON.JsonEncode(Ht_Default);
        string encodeData = Encryptor.GetEncryptString(Data, false);

        PlayerPrefs.SetString("ListPacket", encodeData);
    }

    /// <summary>
    /// An empty, undecryptable or malformed store yields an empty list, never null.
    /// </summary>
    ArrayList GetListPacket()
    {
        ArrayList arraylist_Default = new ArrayList();

        string jsonString = PlayerPrefs.GetString("ListPacket", string.Empty);
        string decodeData = Encryptor.GetDecryptString(jsonString, false);

        if (string.IsNullOrEmpty(decodeData) == false)
        {
            try
            {
                Hashtable Ht_Default = JSON.JsonDecode(decodeData) as Hashtable;
                if (Ht_Default["ListPacket"] != null)
                {
                    arraylist_Default = (ArrayList)Ht_Default["ListPacket"];
                }
            }
            catch
            {
                arraylist_Default.Clear();
            }
        }

        return arraylist_Default;
    }

    /// <summary>
    /// Stores friend IDs as encrypted JSON objects with an ID field under ListFriends. Login clears
    /// this key when the account changes.
    /// </summary>
    public void SetListFriends(List<string> listFriends)
    {
        Hashtable hash = new Hashtable();

        ArrayList friendsArray = new ArrayList();
        for (int i = 0; i < listFriends.Count; i++)
        {
            Hashtable friend = new Hashtable();
            friend["ID"] = listFriends[i].ToString();
            friendsArray.Add(friend);
        }

        hash["ListFriends"] = friendsArray;
        string encoded = JSON.JsonEncode(hash);
        string encodedString = Encryptor.GetEncryptString(encoded, false);
        PlayerPrefs.SetString("ListFriends", encodedString);
    }

    /// <summary>
    /// Any decoding error discards the whole list rather than returning part of it.
    /// </summary>
    public List<string> GetListFriends()
    {
        List<string> listFriends = new List<string>();

        try
        {
            string Data = PlayerPrefs.GetString("ListFriends", string.Empty);
            string JSON = Encryptor.GetDecryptString(Data, false);

            if (string.IsNullOrEmpty(JSON) == false)
            {
                Hashtable Ht_Default = Procurios.Public.JSON.JsonDecode(JSON) as Hashtable;
                if (Ht_Default["ListFriends"] != null)
                {
                    ArrayList list = (ArrayList)Ht_Default["ListFriends"];
                    if (list != null && list.Count > 0)
                    {
                        for (int i = 0; i < list.Count; i++)
                        {
                            Hashtable data = (Hashtable)list[i];
                            if (data != null)
                            {
                                listFriends.Add(data["ID"].ToString());
                            }
                        }                        
                    }
                }
            }
        }
        catch
        {
            listFriends.Clear();
        }

        return listFriends;
    }

    /// <summary>
    /// Uses compact keys: UN is the name, NE/NS the normal episode and stage, and HE/HS the hard
    /// episode and stage. The image URL is not kept.
    /// </summary>
    public void SetListLocalFriends(List<FacebookFriend> listLocalFriends)
    {
        Hashtable hash = new Hashtable();

        ArrayList friendsArray = new ArrayList();
        for (int i = 0; i < listLocalFriends.Count; i++)
        {
            FacebookFriend friend = listLocalFriends[i];
            Hashtable friendHash = new Hashtable();
            
            friendHash["ID"] = friend.ID;
            friendHash["UN"] = friend.UserName;
            friendHash["NE"] = friend.Normal_Episode;
            friendHash["NS"] = friend.Normal_Stage;
            friendHash["HE"] = friend.Hard_Episode;
            friendHash["HS"] = friend.Hard_Stage;
            
            friendsArray.Add(friendHash);
        }

        hash["FF"] = friendsArray;

        string encoded = JSON.JsonEncode(hash);
        string encodedString = Encryptor.GetEncryptString(encoded, false);
        PlayerPrefs.SetString("FF", encodedString);
    }

    /// <summary>
    /// Reads back what SetListLocalFriends wrote. One bad entry sends control to the catch, which
    /// clears the whole list.
    /// </summary>
    public List<FacebookFriend> GetListLocalFriends()
    {
        List<FacebookFriend> listLocalFriends = new List<FacebookFriend>();

        try
        {
            string Data = PlayerPrefs.GetString("FF", string.Empty);
            string JSON = Encryptor.GetDecryptString(Data, false);

            if (string.IsNullOrEmpty(JSON) == false)
            {
                Hashtable Ht_Default = Procurios.Public.JSON.JsonDecode(JSON) as Hashtable;
                if (Ht_Default["FF"] != null)
                {
                    ArrayList list = (ArrayList)Ht_Default["FF"];
                    if (list != null && list.Count > 0)
                    {
                        for (int i = 0; i < list.Count; i++)
                        {
                            Hashtable data = (Hashtable)list[i];
                            if (data != null)
                            {
                                FacebookFriend friend = new FacebookFriend();
                                
                                friend.ID = data["ID"].ToString();
                                friend.UserName = data["UN"].ToString();
                                friend.Normal_Episode = Convert.ToInt32(data["NE"]);
                                friend.Normal_Stage = Convert.ToInt32(data["NS"]);
                                friend.Hard_Episode = Convert.ToInt32(data["HE"]);
                                friend.Hard_Stage = Convert.ToInt32(data["HS"]);

                                listLocalFriends.Add(friend);
                            }
                        }
                    }
                }
            }
        }
        catch
        {
            listLocalFriends.Clear();
        }

        return listLocalFriends;
    }
    
    /// <summary>
    /// A type outside 31 to 43 is replaced with 31; for example, 50 becomes 31.
    /// </summary>
    private void LoadPetEventInfo(DateTime openTime, DateTime closeTime, int type, int scale)        
    {
        petEvent.OpenTime = openTime;
        petEvent.CloseTime = closeTime;
        if (type < 31 || type > 43)   
            type = 31; 
        petEvent.Type = type;
        petEvent.Scale = scale;
    }

    /// <summary>
    /// True only after a status response and while server time lies strictly between the open and
    /// close times. While the open time is still ahead, every call resets the event state: it
    /// reinitialises the event gacha entry, sets the counters to 10 and 0, and saves GameData.
    /// After the close time it simply returns false.
    /// </summary>
    public bool IsPetEvent()
    {
        if (OnServerStatus == false)
            return false;

        bool check = false;
        TimeSpan difOpenTime = petEvent.OpenTime - GameData.GetCurrentServerTime();

        if (difOpenTime.TotalSeconds < 0)
        {
            TimeSpan difCloseTime = petEvent.CloseTime - GameData.GetCurrentServerTime();
            if (difCloseTime.TotalSeconds > 0)
            {
                check = true;
            }
        }
        else        //eventInfo가 없을 때 이벤트 종료 처리
        {
            for (int iRareIndex = 0; iRareIndex < GameData.GachaProb.Count; iRareIndex++)
            {
                if (GameData.GachaProb[iRareIndex].RareIs_1.get() == (int)GachaManager.RareType.Event)
                {
                    GameData.GachaProb[iRareIndex].Initialize();
                    break;
                }
            }

            GameData.userinfo.PetEventCount.set(10);
            GameData.userinfo.GetEventPetFlag.set(0);

            GameData.SaveGameData();

        }

        return check;
    }
}
