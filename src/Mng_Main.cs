/*
 * Runs the main scene. Awake binds the wallet and fatigue counter texts, and Start then does setup
 * in a fixed order: character view, the starting screen, background music, juice discovery, the
 * social-login UI, and finally a server save and packet check. The starting screen follows
 * Setting.MainSceneState: 0 shows the main content, 1 and 3 show the stage (3 also locks input),
 * and 2 leaves both as they are. ResetGame asks for confirmation. The Reset coroutine then clears
 * saved progress and runtime settings and reloads scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mng_Main : MonoBehaviour
{
	private static Mng_Main _instance;
	public const int JOB_SCENE_TALK = 2;

	#region Content
	public GameObject _Main;

	public GameObject _Stage;
	#endregion

	#region etc
	public GameObject Spine_SATI;

	public GameObject Spine_MiniSATI;

	public GameObject Spine_MiniSATI2;

	public SpriteText Fnt_Gold;

	public SpriteText Fnt_Cash;

	public GameObject mainCamera;

	public GameObject stageCamera;

	public SpriteText Fnt_ElecCount;

	public GameObject Go_FacebookBtn;

	public GameObject Go_FacebookReward;

	public GameObject Go_OptionMenu;
	#endregion

	private static Dictionary<string, int> keyIndexTable;
	
	/// <summary>
	/// Lazily finds the first Mng_Main in the scene on first access and caches it. It stays null if
	/// none exists.
	/// </summary>
	public static Mng_Main Instance
	{
		get
		{
			if (_instance == null)
				_instance = FindObjectOfType(typeof(Mng_Main)) as Mng_Main;

			return _instance;
		}
	}

	//Function
	private void SendDeviceToken()
	{
	}
		
	/// <summary>
	/// Only "Main" and "Stage" are handled, and each one leaves exactly one of the two roots
	/// active. Any other name changes nothing.
	/// </summary>
	public void ChangeScene(string SceneName)
	{
		switch(SceneName)
		{
		case "Main":
			// 메인
			_Main.SetActive(true);
			_Stage.SetActive(false);
			break;
		case "Stage":
			_Main.SetActive(false);
			_Stage.SetActive(true);
			break;
		}
	}

	#region Script Connect
	/// <summary>
	/// Unity runs every Awake in a loaded scene before any Start, so the wallet and fatigue texts
	/// are bound before the Start methods run.
	/// </summary>
	void Awake()
	{
		StoreKitXFruitAttacks.InitProductInfos();
		SendDeviceToken();

		Input.multiTouchEnabled = false;

		if(Mng_Wallet.Instance != null)
		{
			Mng_Wallet.Instance.Init(Fnt_Gold, Fnt_Cash);
		}

		if(Mng_Fatigability.Instance != null)
		{
			Mng_Fatigability.Instance.AddUICount(Fnt_ElecCount);
		}
	}
	
	void Start()
	{
        // A player still in episode 0 at round 5 or lower goes through the tutorial-completion
        // check.
        if(GameData.userinfo.ClearEpisode.get() <= 0 && GameData.userinfo.ClearRound.get() <= 5)
        {
            KochavaManager.CheckKochava_TutorialComplete();
        }

		// FirstCameraSetting loads all episodes before choosing the screen, and the server save
		// runs only after every UI step has finished.
		ViewSetting ();
		FirstCameraSetting ();
		FirstSoundSetting ();
		JuiceSetting ();
		RenewFacebookUI();

		if(Mng_Server.Instance != null)
		{
			Mng_Server.Instance.SaveData(true, false);
			Mng_Server.Instance.CheckListPacket();
		}
	}

	public void FirstCameraSetting ()
	{
		if(Effect_Fade.Instance != null)
		{
			Effect_Fade.Instance.StartFadeOut(0.0f, 0.0f);
		}

		Mng_ModeUI.Instance.Init();
		if(Mng_Stage.Instance != null)
		{
			Mng_Stage.Instance.EpisodeLoadAll();
		}

		switch(Setting.MainSceneState)
		{
		case 0:
			stageCamera.SetActive(false);

			if(Mng_DailyGift.instance != null)
			{
				Mng_DailyGift.instance.Init();
			}

			// When Setting.IsStorekitInitializeFlag is set, a purchase-error box is opened in
			// front of the main screen at z -210.
			if(Setting.IsStorekitInitializeFlag && Mng_MessageBox.instance != null)
			{
				Mng_MessageBox.instance.CreateMessageBox_PurchaseErrorItem(new Vector3(0.0f, 0.0f, -210.0f));
			}

			ChangeScene ("Main");
			break;
		case 1:
		case 3:
			// State 3 takes the same stage path as state 1 and only adds the input lock.
			if(Setting.MainSceneState == 3)
			{
				UIManager.instance.LockInput();
			}
			mainCamera.SetActive(false);

			if(Mng_Stage.Instance != null)
			{
				Mng_Stage.Instance.Init (true);
			}

			if(Mng_ScrollingStage.Instance != null)
			{
				Mng_ScrollingStage.Instance.StartScroll();
			}
			OptionSetActivity (false);
			ChangeScene ("Stage");
			break;
		// State 2 disables neither camera and does not switch content, so the scene keeps whatever
		// is already active.
		case 2:
			break;
		}
	}

	private void FirstSoundSetting ()
	{
		if(Mng_Sound.Instance != null)
		{
			Mng_Sound.Instance.Init("Sounds/UI/BGM/BGM_main");
		}
	}

	public void ViewSetting ()
	{
		if(Mng_CharacterSetting.Instance != null)
		{
			Mng_CharacterSetting.Instance.ViewSetting(Spine_SATI, Spine_MiniSATI, Spine_MiniSATI2);
		}

		if(Mng_Stage.Instance != null)
		{
			Mng_Stage.Instance.IndicateIdleSetting();
		}
	}

	void JuiceSetting ()
	{
		if(Mng_MainJuice.Instance != null)
		{
			Mng_MainJuice.Instance.Discover();
		}
	}

	/// <summary>
	/// Toggles on activeInHierarchy, which is also false when a parent is inactive. In that case
	/// the menu is switched on.
	/// </summary>
	private void OptionOpenClose ()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		if(Go_OptionMenu.activeInHierarchy)
		{
			OptionSetActivity(false);
		}
		else
		{
			OptionSetActivity(true);
		}
	}

	public void OptionSetActivity (bool state)
	{
		Go_OptionMenu.SetActive(state);
	}

	/// <summary>
	/// Returns early when there is no social-login instance, so the button keeps its current state.
	/// Otherwise it hides the button first and shows it again only when the feature is on and the
	/// user is not logged in. The reward badge reads "+10" until the reward is claimed. A logged-in
	/// user gets the reward marked through GetFBReward. The option box and the invite settings are
	/// refreshed in every case past the early return.
	/// </summary>
	public void RenewFacebookUI()
	{
		if(Android_Facebook.Instance == null)
		{
			return;
		}

		Go_FacebookBtn.SetActive(false);
		if(Setting.IsUsedFacebook)
		{
			if(!Android_Facebook.Instance.FB_IsLogin())
			{
				Go_FacebookBtn.SetActive(true);

				if(GameData.userinfo.IsGetFBReward())
				{
					Go_FacebookReward.SetActive(false);
				}
				else
				{
					Go_FacebookReward.SetActive(true);
				}

				// activeInHierarchy is checked rather than the flag just set, so the label is only
				// written when the badge is really visible.
				if(Go_FacebookReward.activeInHierarchy)
				{
					SpriteText awardCountText = Go_FacebookReward.GetComponentInChildren<SpriteText>();
					if(awardCountText != null)
					{
						awardCountText.Text = string.Format("+{0}", 10);
					}
				}
			}
			else
			{
				GameData.userinfo.GetFBReward();	// 기존에 페이스북으로 로그인한 사용자는 페이스북을 로그아웃해도 계속 페이스북 로그인 상태로 존재함
			}
		}

		MessageBox_Option mbOption = FindObjectOfType(typeof(MessageBox_Option)) as MessageBox_Option;
		if(mbOption != null)
		{
			mbOption.RenewFacebookUI();
		}

		if(Mng_LoaduserInfo.Instance != null)
		{
			Mng_LoaduserInfo.Instance.ShowInviteFriendSetting();
		}
	}

	private void FacebookLogin()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		Android_Facebook.Instance.FB_LogIn();
	}

	/// <summary>
	/// Clears saved progress keys, waits 0.5 s, destroys the tutorial-item manager, and resets
	/// every juice and cartoon flag in Setting. It then installs a fresh PlayerRecord and reloads
	/// scene 0. Destroying the ResolutionController object also takes down Mng_MainJuice, which
	/// parents itself to it, and the cleared CreateJuice flags let Discover rebuild the juice items
	/// after the reload.
	/// </summary>
	IEnumerator Reset()
	{
		PlayerPrefs.SetInt ("currentMissionLevel", 0);
		PlayerPrefs.SetInt ("currentEpisode", 0);
		PlayerPrefs.SetInt ("currentStage", 0);
		PlayerPrefs.SetInt ("ShowFirstCartoon", 0);
		PlayerPrefs.DeleteKey("GameData");
		PlayerPrefs.DeleteKey("StageRecord");
		
		yield return new WaitForSeconds(0.5f);
		
		Mng_CreateTutorialItem m = Mng_CreateTutorialItem.Instance;
		Destroy (m.gameObject);

		Setting.poolFlag0 = false;
		Setting.MainSceneState = 0;
		Setting.NextSceneFlag = 1;
		Setting.MissionLevel = 0;
		Setting.CreateJuice_Apple = false;
		Setting.CreateJuice_Orange = false; 		
		Setting.CreateJuice_Strawberry = false; 
		Setting.CreateJuice_Pineapple = false; 
		Setting.CreateJuice_Watermelon = false; 
		Setting.CreateJuice_Banana = false; 
		Setting.CreateJuice_BigApple = false; 
		Setting.CreateJuice_Pear = false; 
		Setting.isCartoonFirst = true;
		Setting.FirstCartoonReplayFlag = false;
		Setting.FirstStartFlag = false;

		PlayerRecord pr = new PlayerRecord ();
		RecordManager.SetRecord (pr);

		ResolutionController rc = FindObjectOfType(typeof(ResolutionController)) as ResolutionController;
		if(rc != null)
		{
			Destroy(rc.gameObject);
		}
		PlayerPrefs.SetString("GameData", string.Empty);
		StartCoroutine (SceneChange (0));
	}

	public void ResetGame()
	{
		if(Mng_MessageBox.instance != null)
		{
			// The confirmation box gets this object and the name "Reset", which matches the reset
			// coroutine.
			Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0.0f, 0.0f, -120.0f), Localization.instance.Get("ResetMsg"), gameObject, "Reset", 0);
		}
	}

	/// <summary>
	/// Yields on the async load of the scene with the given build index.
	/// </summary>
	IEnumerator SceneChange (int sceneNumber)
	{
		yield return Application.LoadLevelAsync (sceneNumber);
	}
	#endregion
}
