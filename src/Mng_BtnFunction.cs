using UnityEngine;
using System.Collections;

/// <summary>
/// 로비(2)와 홈(6) 씬의 버튼 모음. The buttons of the lobby and the home scene send their clicks here
/// (methodToInvoke by name): the switch between the home panel and the stage map, the home menu and
/// the way to the home scene and back (through the loading scene 4: NextSceneFlag 3 to the home
/// scene, 2 back to the lobby's stage map), the normal/hard switch, and the boxes the lobby opens
/// through Mng_MessageBox. One lives in each of the two scenes.
/// </summary>
public class Mng_BtnFunction : MonoBehaviour
{
	private static Mng_BtnFunction _instance;

	public static Mng_BtnFunction Instance
	{
		get
		{
			if (_instance == null)
				_instance = FindObjectOfType(typeof(Mng_BtnFunction)) as Mng_BtnFunction;

			return _instance;
		}
	}

	/// <summary>
	/// True while the map switches between normal and hard; the stage buttons ignore clicks until
	/// it is over.
	/// </summary>
	[HideInInspector]
	public bool ModeChangeWaitDelayFlag = false;

	// 모드 변경 후 스테이지 버튼을 막는 시간 (Mng_ModeUI의 페이드 0.2초 + 여유)
	const float ModeChangeDelay = 0.5f;

	// 홈 메뉴가 닫혀 있을 때의 위치 (Mng_LoaduserInfo.HomeMenuSetting과 같다)
	static readonly Vector3 HomeMenuClosedPosition = new Vector3(5000f, 5000f, 0f);
	// 열린 홈 메뉴의 위치: 홈 버튼 위
	static readonly Vector3 HomeMenuOffset = new Vector3(0f, 120f, -10f);

	private bool IsSceneChanging = false;
	private bool IsShowedPopupStack = false;

	#region Lobby: home panel <-> stage map

	/// <summary>
	/// Leaves the stage map for the home panel (the back key on the map does the same).
	/// </summary>
	public void StageFromMain()
	{
		if (Mng_Main.Instance == null)
			return;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		CloseHomeMenu();

		Setting.MainSceneState = 0;

		Mng_Main main = Mng_Main.Instance;
		main.stageCamera.SetActive(false);
		main.mainCamera.SetActive(true);
		main.ChangeScene("Main");
		main.ViewSetting();
	}

	/// <summary>
	/// Leaves the home panel for the stage map; the first time in this lobby visit the start-up
	/// popups follow (Mng_Stage.Init).
	/// </summary>
	void MainFromStage()
	{
		if (Mng_Main.Instance == null)
			return;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		Setting.MainSceneState = 1;

		Mng_Main main = Mng_Main.Instance;
		main.OptionSetActivity(false);
		main.mainCamera.SetActive(false);
		main.stageCamera.SetActive(true);
		main.ChangeScene("Stage");

		if (Mng_Stage.Instance != null)
		{
			Mng_Stage.Instance.Init(!IsShowedPopupStack);
			IsShowedPopupStack = true;
		}

		if (Mng_ScrollingStage.Instance != null)
		{
			Mng_ScrollingStage.Instance.StartScroll();
		}
	}

	#endregion

	#region Lobby <-> home scene

	/// <summary>
	/// Opens or closes the home menu over the map's home button (home, cat, refrigerator). The
	/// home opens with stage 1-6 cleared.
	/// </summary>
	public void Open_Close_Home()
	{
		Mng_LoaduserInfo info = Mng_LoaduserInfo.Instance;
		if (info == null || info.Go_HomeMenu == null)
			return;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if (!IsHomeOpen())
		{
			ShowLockMessage(1, 6);
			return;
		}

		Transform menu = info.Go_HomeMenu.transform;
		if (menu.position == HomeMenuClosedPosition)
		{
			Transform homeButton = info.Go_HomeLock.transform.parent;
			Vector3 position = (homeButton != null) ? homeButton.position : Vector3.zero;
			menu.position = position + HomeMenuOffset;
		}
		else
		{
			menu.position = HomeMenuClosedPosition;
		}
	}

	/// <summary>
	/// Leaves the lobby for the home scene (6) through the loading scene.
	/// </summary>
	public void StageFromHome()
	{
		if (IsSceneChanging)
			return;

		if (!IsHomeOpen())
		{
			ShowLockMessage(1, 6);
			return;
		}

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		CloseHomeMenu();

		// 홈에서 돌아오면 스테이지 맵
		Setting.MainSceneState = 1;
		Setting.NextSceneFlag = 3;

		StartCoroutine(SceneChange(4));
	}

	/// <summary>
	/// Leaves the home scene for the lobby's stage map through the loading scene; flag 2 pools the
	/// common and lobby boxes again, which the way to the home scene dropped.
	/// </summary>
	public void HomeFromStage()
	{
		if (IsSceneChanging)
			return;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		Setting.MainSceneState = 1;
		Setting.NextSceneFlag = 2;

		StartCoroutine(SceneChange(4));
	}

	IEnumerator SceneChange(int sceneNumber)
	{
		IsSceneChanging = true;

		if (BackButtonManager.Instance != null)
		{
			BackButtonManager.Instance.SetBlockState(true);
		}

		GameData.SaveGameData();

		yield return Application.LoadLevelAsync(sceneNumber);
	}

	bool IsHomeOpen()
	{
		return (GameData.userinfo.ClearRound.get() >= 6 && GameData.userinfo.ClearEpisode.get() == 0)
			|| GameData.userinfo.ClearEpisode.get() > 0;
	}

	void CloseHomeMenu()
	{
		if (Mng_LoaduserInfo.Instance != null && Mng_LoaduserInfo.Instance.Go_HomeMenu != null)
		{
			Mng_LoaduserInfo.Instance.Go_HomeMenu.transform.position = HomeMenuClosedPosition;
		}
	}

	#endregion

	#region Normal / Hard

	/// <summary>
	/// Hard mode opens once the first normal episode is cleared (stage 1-30).
	/// </summary>
	void GoHardMode()
	{
		if (ModeChangeWaitDelayFlag)
			return;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if (GameData.userinfo.ClearEpisode.get() < 1)
		{
			ShowLockMessage(1, StageManager.StageCountOfEpisode);
			return;
		}

		StartCoroutine(ModeChangeCoroutine(1));
	}

	void GoNormalMode()
	{
		if (ModeChangeWaitDelayFlag)
			return;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		StartCoroutine(ModeChangeCoroutine(0));
	}

	IEnumerator ModeChangeCoroutine(int missionLevel)
	{
		ModeChangeWaitDelayFlag = true;

		if (Mng_ModeUI.Instance != null)
		{
			if (missionLevel > 0)
				Mng_ModeUI.Instance.SetHard();
			else
				Mng_ModeUI.Instance.SetNormal();
		}

		yield return new WaitForSeconds(ModeChangeDelay);

		ModeChangeWaitDelayFlag = false;
	}

	#endregion

	#region Boxes

	public void GoSATIStore()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_SATI_MINISATI(new Vector3(0f, 0f, -100f), CV.POPUP.SATI);
	}

	public void GoMiniSATIStore()
	{
		// locked while Mng_LoaduserInfo draws its lock: no capsule coupon, no pet and stage 1-8 not cleared
		if (GameData.items.NormalCapsuleCupon.get() <= 0 && GameData.items.RareCapsuleCupon.get() <= 0 && GameData.pets.Count <= 0
			&& GameData.userinfo.ClearRound.get() < 8 && GameData.userinfo.ClearEpisode.get() <= 0)
		{
			ShowLockMessage(1, 8);
			return;
		}

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_SATI_MINISATI(new Vector3(0f, 0f, -100f), CV.POPUP.MINISATI);
	}

	public void GoRefrigerator()
	{
		// opens after its lesson, which opens it once itself
		if (GameData.tutorial.GetRefrigerator <= 0 && !Mng_MainTutorial.Instance.IsTutorial)
			return;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		CloseHomeMenu();

		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Refrigerator(new Vector3(0f, 0f, -100f), null);
	}

	/// <summary>
	/// The cat of the home menu: a cat back from its trip brings its reward, otherwise the time
	/// until it comes back is shown.
	/// </summary>
	void GoCat()
	{
		if (GameData.tutorial.GetCat <= 0)
			return;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		CloseHomeMenu();

		if (Setting.CatRewardFlag)
		{
			if (Mng_Reward.Instance != null)
				Mng_Reward.Instance.GetCatReward();
		}
		else if (Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_CatRemainTimer(new Vector3(0f, 0f, -100f));
		}
	}

	void GoOption()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if (Mng_Main.Instance != null)
			Mng_Main.Instance.OptionSetActivity(false);

		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Option(new Vector3(0f, 0f, -100f), MessageBox_Option.STATE.Main);
	}

	void GoState()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if (Mng_Main.Instance != null)
			Mng_Main.Instance.OptionSetActivity(false);

		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_State(new Vector3(0f, 0f, -100f));
	}

	void GoDailyMission()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_DailyMission(new Vector3(0f, 0f, -100f));
	}

	/// <summary>
	/// The sale store sells for gems at server prices, so it opens only while the server answers.
	/// </summary>
	void GoSaleStore()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if (Mng_MessageBox.instance == null)
			return;

		if (Mng_Server.Instance != null && Mng_Server.Instance.CheckNetworkState() && Mng_Server.Instance.OnServerStatus)
			Mng_MessageBox.instance.CreateMessageBox_SaleStore(new Vector3(0f, 0f, -100f));
		else
			Mng_MessageBox.instance.CheckNetworkMessageBox(-100f);
	}

	void GoInvite()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Invite(new Vector3(0f, 0f, -100f));
	}

	// 홈 꾸미기: 가구 종류마다 고르기 (고양이, TV, 오디오...)
	public void ChangeCat()
	{
		OpenFurniture(CV.furniture.CAT);
	}

	public void ChangeTV()
	{
		OpenFurniture(CV.furniture.TV);
	}

	public void ChangeAudio()
	{
		OpenFurniture(CV.furniture.AUDIO);
	}

	public void ChangeCarpet()
	{
		OpenFurniture(CV.furniture.CARPET);
	}

	public void ChangeCenterEmblem()
	{
		OpenFurniture(CV.furniture.CENTER_EMBLEM);
	}

	public void ChangeComputer()
	{
		OpenFurniture(CV.furniture.COMPUTER);
	}

	public void ChangeFloor()
	{
		OpenFurniture(CV.furniture.FLOOR);
	}

	public void ChangeInstrument()
	{
		OpenFurniture(CV.furniture.INSTRUMENT);
	}

	public void ChangeRefrigerator()
	{
		OpenFurniture(CV.furniture.REFRIGERATOR);
	}

	public void ChangeWall()
	{
		OpenFurniture(CV.furniture.WALL);
	}

	public void ChangeWallDeco()
	{
		OpenFurniture(CV.furniture.WALL_DECO);
	}

	void OpenFurniture(CV.furniture kind)
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Furniture(new Vector3(0f, 0f, -100f), (int)kind, gameObject);
	}

	/// <summary>
	/// The ad cooldown box (0 free gems, 1 free battery); a box already open is not opened twice.
	/// </summary>
	public void CreateMessageBox_Timer(Vector3 createPoint, int index)
	{
		MessageBox_Timer opened = FindObjectOfType(typeof(MessageBox_Timer)) as MessageBox_Timer;
		if (opened != null)
			return;

		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Timer(createPoint, index);
	}

	/// <summary>
	/// Shows an OK box with the message after the delay (seconds), e.g. after a purchase result.
	/// </summary>
	public void DelayOkayBtn(string message, float delay)
	{
		StartCoroutine(DelayOkayBtnCoroutine(message, delay));
	}

	IEnumerator DelayOkayBtnCoroutine(string message, float delay)
	{
		yield return new WaitForSeconds(delay);

		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, -150f), message);
	}

	// 잠긴 메뉴: 열리는 스테이지를 알려준다
	void ShowLockMessage(int episode, int stage)
	{
		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, -100f),
				string.Format(Localization.instance.Get("UICleartoSomeStage"), episode, stage));
	}

	#endregion
}
