using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 게임 매니저 (scene 3). The conductor of a stage. The loading scene loads scene 3 and then calls
/// Init (the stage chosen in the ready box, the team, the earth, the wave sheet, the score line),
/// CheckCollection (the stage's enemies go into the dictionary) and ReadyGame (the in-game tutorial
/// of its stages, or else the stage's dialogue, which ends in StartGame). StartGame starts play and
/// the waves. The stage ends in FinishGame: cleared by the waves (Mng_Wave) or the tutorial, or lost
/// through DecisionFinishGame when the earth falls, which first offers the revive item and the free
/// revive. The result goes to Popup_Result, which writes the rewards and records.
/// Started without the loading scene (LoadedByLoader false), it runs the same steps by itself.
/// </summary>
public class GameManager : MonoBehaviour
{
	private static GameManager s_Instance = null;
	public static GameManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(GameManager)) as GameManager;
			}
			return s_Instance;
		}
	}

	// GameOver: 아무것도 움직이지 않는다 (준비 중, 일시정지, 부활 대기, 끝). Play: 플레이 중.
	public static GameState		gameState			= GameState.GameOver;

	// 로딩 씬(Mng_Loading)이 불렀으면 true. 아니면 Start 에서 스스로 준비한다.
	public static bool			LoadedByLoader		= false;

	// 지금 스테이지 (레디 박스가 PlayerPrefs currentMissionLevel/currentEpisode/currentStage 에 적는다)
	public static SInt			MissionLevel		= new SInt();
	public static SInt			EpisodeIndex		= new SInt();
	public static SInt			StageIndex			= new SInt();

	// 1 이상이면 자동 플레이 (지구가 피해를 받지 않고, 밤 맵 2)
	public SInt					OnBot				= new SInt();

	// 지구 체력 = CVEarthShield.GetHP(지구 레벨) * HealthRate (레벨 1 에서 1, 사과 한 개가 0.1)
	public float				HealthRate			= 1f;

	// 부활하면 이 시간 동안 적을 밀어내는 보호막이 생기고 지구는 피해를 받지 않는다
	public float				RevivalShieldTime	= 3f;

	// 결과창이 뜨기까지 (마지막 연출이 끝나도록)
	public float				DelayOfResult		= 1.5f;

	// 효과음 풀: 끊어도 되는 소리 수, 전체 수
	public int					CountKillAudio		= 10;
	public int					CountTotalAudio		= 20;

	// 펫 슬롯 (비어 있으면 씬에서 찾는다; SlotIndex 0, 1)
	public AIPet[]				aiPets;

	public StageInfo			stageInfo;

	public bool					IsTutorial			= false;
	public bool					IsStarted			= false;
	public bool					IsFinished			= false;

	// 부활
	public int					RevivalCount		= 0;
	private bool				OfferedRevivalItem	= false;
	private bool				OfferedFreeRevival	= false;
	private bool				PendingFreeRevival	= false;
	private bool				UsedFreeRevival		= false;
	private bool				OnInvincibleByGame	= false;

	private Mng_Wave			waveManager;

	#region Basic

	void Awake()
	{
		s_Instance = this;
		gameState = GameState.GameOver;
	}

	void Start()
	{
		// 로딩 씬 없이 바로 열렸다: 로딩 씬이 하는 일을 한 프레임 뒤에 스스로 한다
		if (!LoadedByLoader)
		{
			StartCoroutine(ReadyWithoutLoaderInCoroutine());
		}
		LoadedByLoader = false;
	}

	IEnumerator ReadyWithoutLoaderInCoroutine()
	{
		yield return null;

		Init();
		CheckCollection();
		ReadyGame();
	}

	void OnDestroy()
	{
		if (s_Instance == this)
		{
			s_Instance = null;
		}
	}

	#endregion

	#region Ready

	/// <summary>
	/// Sets the stage up: reads which stage was chosen, resets the play values, builds the team
	/// (pets first, whose passives raise the earth and the controller; then the hero), fills the
	/// earth, loads the wave sheet (map, weather, earth position) and sets the score line and the
	/// play type's counters. Nothing moves until StartGame.
	/// </summary>
	public void Init()
	{
		Time.timeScale = 1f;
		gameState = GameState.GameOver;

		IsTutorial = false;
		IsStarted = false;
		IsFinished = false;
		RevivalCount = 0;
		OfferedRevivalItem = false;
		OfferedFreeRevival = false;
		PendingFreeRevival = false;
		UsedFreeRevival = false;
		OnInvincibleByGame = false;

		MissionLevel.set(PlayerPrefs.GetInt("currentMissionLevel", 0));
		EpisodeIndex.set(PlayerPrefs.GetInt("currentEpisode", 0));
		StageIndex.set(PlayerPrefs.GetInt("currentStage", 0));

		stageInfo = StageManager.GetStageInfo(MissionLevel.get(), EpisodeIndex.get(), StageIndex.get());

		Mng_PlayValues.instance.Init();

		if (Mng_Audios.instance != null)
		{
			Mng_Audios.instance.InitPoolListOneShotAudio(CountKillAudio, CountTotalAudio);
		}

		// 지구 체력 (펫의 패시브가 이 최대 체력에 더한다)
		Mng_Earth earth = Mng_Earth.instance;
		if (earth != null)
		{
			earth.InitHealth(GameData.userinfo.EarthLevel.get(), HealthRate);
		}

		Mng_Controller controller = Mng_Controller.instance;
		if (controller != null)
		{
			controller.Init(true);
			controller.SetActive(false);
		}

		InitPets();

		if (controller != null)
		{
			controller.Init_SATIAbilities(GetSelectedSATI(), GetSetBonusLevel());
			controller.SetItemCount(GetStartingItem(), GameData.items.BoomItemCount.get(), GameData.items.RevivalItemCount.get());
		}

		if (earth != null)
		{
			earth.InitEarth();
		}

		// 웨이브 시트: 맵, 날씨, 지구 위치, 플레이 타입
		waveManager = FindObjectOfType(typeof(Mng_Wave)) as Mng_Wave;
		if (waveManager == null)
		{
			waveManager = gameObject.AddComponent<Mng_Wave>();
		}
		waveManager.Init();

		List<HiddenMission> listHiddenMission = null;
		if (waveManager.IsLoaded && waveManager.waveData != null)
		{
			listHiddenMission = waveManager.waveData.listHiddenMission;
		}
		Mng_HiddenMissions.instance.Init(listHiddenMission);

		Mng_Score score = Mng_Score.instance;
		if (score != null)
		{
			score.GoalSeed.set(GetGoalSeed());
			score.defaultBestScore.set(StageManager.GetStageRecord(MissionLevel.get(), EpisodeIndex.get(), StageIndex.get()).GetBestScore());
			InitPlayOption(score, controller);
			score.InitScoreUI(Mng_Wave.playType, stageInfo.ScoreLimit0, stageInfo.ScoreLimit1, stageInfo.ScoreLimit2, stageInfo.ScoreLimit3);
			score.InitOptionUI();
		}
	}

	/// <summary>
	/// The pets of the two team slots go to the pet slots of the scene (an empty team slot leaves
	/// its pet slot out); their abilities go to the controller.
	/// </summary>
	private void InitPets()
	{
		Pet[] team = new Pet[2];
		for (int slot = 0; slot < team.Length; slot++)
		{
			int index = GameData.GetSelectedPetIndex(slot);
			if (index >= 0)
			{
				team[slot] = GameData.pets[index];
			}
		}

		AIPet[] TmpAIPets = aiPets;
		if (TmpAIPets == null || TmpAIPets.Length <= 0)
		{
			TmpAIPets = FindObjectsOfType(typeof(AIPet)) as AIPet[];
		}

		if (TmpAIPets != null)
		{
			for (int i = 0; i < TmpAIPets.Length; i++)
			{
				if (TmpAIPets[i] == null)
					continue;

				int slot = TmpAIPets[i].SlotIndex;
				Pet pet = (slot >= 0 && slot < team.Length) ? team[slot] : null;
				TmpAIPets[i].CreatePet(pet);
			}
		}

		if (SATIController.instance != null)
		{
			SATIController.instance.SetAIPet(TmpAIPets);
		}

		if (Mng_Controller.instance != null)
		{
			Mng_Controller.instance.pets = GameData.GetPetsPlayAbilities(team[0], team[1]);
		}
	}

	/// <summary>
	/// The hero chosen in the ready box (a new player's hero 0 when none is owned).
	/// </summary>
	private SATI GetSelectedSATI()
	{
		int type = GameData.GetSelectedSATIType();
		for (int i = 0; i < GameData.satis.Count; i++)
		{
			if (GameData.satis[i].Type.get() == type)
				return GameData.satis[i];
		}
		return new SATI(type, 0, 0);
	}

	/// <summary>
	/// Each set mini SATI of the hero in the team (GameData.CheckSet) raises the hero's level by one
	/// for this stage.
	/// </summary>
	private int GetSetBonusLevel()
	{
		int set = GameData.CheckSet();
		int bonus = 0;
		if ((set & 1) != 0) bonus++;
		if ((set & 2) != 0) bonus++;
		return bonus;
	}

	/// <summary>
	/// The random buff bought in the ready box ("RandomItem": RandomItemText 0..7, -1 none) as the
	/// starting item.
	/// </summary>
	private ItemType GetStartingItem()
	{
		int buff = PlayerPrefs.GetInt("RandomItem", -1);
		if (buff < 0 || buff > (int)RandomItemText.FullChargingTime_Special)
			return ItemType.None;

		return (ItemType)(buff + 1);
	}

	/// <summary>
	/// The seed (gold) the stage hands out over its waves: the sheet's, or else the stage's gold
	/// reward.
	/// </summary>
	private int GetGoalSeed()
	{
		if (waveManager != null && waveManager.IsLoaded && waveManager.waveData.Seed > 0)
			return waveManager.waveData.Seed;

		return (int)CVGoldExp.GetRewardGold(MissionLevel, EpisodeIndex, StageIndex);
	}

	/// <summary>
	/// Limited chance counts the shots left, safe return the ships to bring home; the other play
	/// types shoot freely.
	/// </summary>
	private void InitPlayOption(Mng_Score score, Mng_Controller controller)
	{
		PlayOptionData option = null;
		if (waveManager != null && waveManager.IsLoaded)
		{
			option = waveManager.waveData.playoptionData;
		}

		if (controller != null)
		{
			controller.SetFireCount(-1);
		}

		if (option == null)
			return;

		if (Mng_Wave.playType == PlayType.LimitedChance)
		{
			int count = Mathf.Max(1, option.LimitedChance_Count);
			if (controller != null)
			{
				controller.SetFireCount(count);
			}
			score.SetOptionValue(count.ToString());
		}
		else if (Mng_Wave.playType == PlayType.SafeReturn)
		{
			int count = Mathf.Max(1, option.SafeReturn_Count);
			score.TotalShip.set(count);
			score.RemainShip.set(count);
			score.SetOptionValue("0");
		}
	}

	/// <summary>
	/// The enemies of the stage (its wave sheet and its stage data) go into the dictionary
	/// ("collection_Enemies"), each by the page of its look in this stage.
	/// </summary>
	public void CheckCollection()
	{
		List<EnemiesType> listType = new List<EnemiesType>();

		if (stageInfo != null)
		{
			AddStageInfoTypes(listType);
		}

		if (waveManager != null && waveManager.IsLoaded)
		{
			AddSheetTypes(listType, waveManager.waveData);
		}

		for (int i = 0; i < listType.Count; i++)
		{
			if (!HasDictionaryPage(listType[i]))
				continue;

			int code = (int)BookManager.GetDictionaryEnemyType(listType[i], EpisodeIndex.get(), StageIndex.get());
			BookManager.AddObjectToCollection("Enemies", code);
		}
	}

	private void AddStageInfoTypes(List<EnemiesType> listType)
	{
		AddType(listType, EnemiesType.Apple, stageInfo.Level_Apple);
		AddType(listType, EnemiesType.AppleHard, stageInfo.Level_AppleHard);
		AddType(listType, EnemiesType.Pear, stageInfo.Level_Pear);
		AddType(listType, EnemiesType.Orange, stageInfo.Level_Orange);
		AddType(listType, EnemiesType.Strawberry, stageInfo.Level_Strawberry);
		AddType(listType, EnemiesType.Pineapple, stageInfo.Level_Pineapple);
		AddType(listType, EnemiesType.Watermelon, stageInfo.Level_Watermelon);
		AddType(listType, EnemiesType.Banana, stageInfo.Level_Banana);
		AddType(listType, EnemiesType.DropShipApple, stageInfo.Level_DropShipApple);
		AddType(listType, EnemiesType.DropShipOrange, stageInfo.Level_DropShipOrange);
		AddType(listType, EnemiesType.DropShipStrawberry, stageInfo.Level_DropShipStrawberry);
		AddType(listType, EnemiesType.DropShipPineapple, stageInfo.Level_DropShipPineapple);
		AddType(listType, EnemiesType.DropShipWatermelon, stageInfo.Level_DropShipWatermelon);
		AddType(listType, EnemiesType.BossApple, stageInfo.Level_BossApple);
		AddType(listType, EnemiesType.BossAppleHard, stageInfo.Level_BossAppleHard);
		AddType(listType, EnemiesType.BossPear, stageInfo.Level_BossPear);
		AddType(listType, EnemiesType.BossOrange, stageInfo.Level_BossOrange);
		AddType(listType, EnemiesType.BossStrawberry, stageInfo.Level_BossStrawberry);
		AddType(listType, EnemiesType.BossPineapple, stageInfo.Level_BossPineapple);
		AddType(listType, EnemiesType.BossWatermelon, stageInfo.Level_BossWatermelon);
	}

	private void AddSheetTypes(List<EnemiesType> listType, NormalWaveData waveData)
	{
		for (int i = 0; i < waveData.listApple.Count; i++)
		{
			AddType(listType, waveData.listApple[i].enemyClass == 1 ? EnemiesType.AppleHard : EnemiesType.Apple, 0);
		}
		if (waveData.listWatermelon.Count > 0)	AddType(listType, EnemiesType.Watermelon, 0);
		if (waveData.listOrange.Count > 0)		AddType(listType, EnemiesType.Orange, 0);
		if (waveData.listStrawberry.Count > 0)	AddType(listType, EnemiesType.Strawberry, 0);
		if (waveData.listPineapple.Count > 0)	AddType(listType, EnemiesType.Pineapple, 0);
		if (waveData.listPeach.Count > 0)		AddType(listType, EnemiesType.Peach, 0);
		if (waveData.listBanana.Count > 0)		AddType(listType, EnemiesType.Banana, 0);
		if (waveData.listStarFruit.Count > 0)	AddType(listType, EnemiesType.StarFruit, 0);

		for (int i = 0; i < waveData.listOnebyOne.Count; i++)
		{
			AddType(listType, waveData.listOnebyOne[i].enemyType, 0);
		}
		for (int i = 0; i < waveData.listDropShip.Count; i++)
		{
			AddType(listType, waveData.listDropShip[i].enemyType, 0);
		}
		for (int i = 0; i < waveData.listBoss.Count; i++)
		{
			AddType(listType, waveData.listBoss[i].enemyType, 0);
		}
	}

	private void AddType(List<EnemiesType> listType, EnemiesType enemyType, int Level)
	{
		if (Level < 0 || listType.Contains(enemyType))
			return;

		listType.Add(enemyType);
	}

	// 도감에 쪽이 없는 적 (키와노, 바위, 황금 과일, 튜토리얼 사과)
	private bool HasDictionaryPage(EnemiesType enemyType)
	{
		switch (enemyType)
		{
			case EnemiesType.TutorialApple0:
			case EnemiesType.TutorialApple1:
			case EnemiesType.TutorialApple2:
			case EnemiesType.Kiwano:
			case EnemiesType.Rock:
			case EnemiesType.GoldenApple:
			case EnemiesType.GoldenOrange:
			case EnemiesType.GoldenStrawberry:
			case EnemiesType.GoldenPineapple:
			case EnemiesType.GoldenWatermelon:
			case EnemiesType.GoldenAppleBig:
				return false;
		}
		return true;
	}

	/// <summary>
	/// The tutorial stages (normal mode, first episode, stages 0, 2 and 4) run the in-game
	/// tutorial, which plays and spawns by itself and clears the stage at its end. Any other stage
	/// has no use for the tutorial's objects; its dialogue (if any) plays and then starts the game.
	/// </summary>
	public void ReadyGame()
	{
		Mng_Tutorial tutorial = FindObjectOfType(typeof(Mng_Tutorial)) as Mng_Tutorial;

		if (IsTutorialStage() && tutorial != null)
		{
			IsTutorial = true;
			IsStarted = true;
			tutorial.StartTutorial(StageIndex.get());
			return;
		}

		if (tutorial != null)
		{
			tutorial.Die();
		}

		Mng_Dialogue dialogue = FindObjectOfType(typeof(Mng_Dialogue)) as Mng_Dialogue;
		if (dialogue == null)
		{
			GameObject go = new GameObject("Mng_Dialogue");
			dialogue = go.AddComponent<Mng_Dialogue>();
		}
		dialogue.IsThereDialogue(stageInfo, MissionLevel.get(), EpisodeIndex.get(), StageIndex.get());
	}

	private bool IsTutorialStage()
	{
		if (Setting.TUTORIAL_OFF_FLAG)
			return false;

		if (MissionLevel.get() != 0 || EpisodeIndex.get() != 0)
			return false;

		int stage = StageIndex.get();
		return stage == 0 || stage == 2 || stage == 4;
	}

	#endregion

	#region Play

	/// <summary>
	/// Play starts: the controller takes touches, the starting item is used up, the goal banner
	/// shows and the waves of the sheet begin.
	/// </summary>
	public void StartGame()
	{
		if (IsStarted || IsFinished)
			return;

		IsStarted = true;
		gameState = GameState.Play;

		Mng_Controller controller = Mng_Controller.instance;
		if (controller != null)
		{
			controller.SetActive(true);

			if (controller.StartingItemType != ItemType.None)
			{
				controller.ConsumeStartingItem();
				// 랜덤 버프는 한 판에 쓰고 없어진다
				PlayerPrefs.SetInt("RandomItem", -1);
			}

			controller.CheckControlArea();
		}

		Popup_Goal Pf_Goal = Resources.Load("Prefabs/40_Play/UI/Popup_Goal", typeof(Popup_Goal)) as Popup_Goal;
		if (Pf_Goal != null)
		{
			Instantiate(Pf_Goal, new Vector3(0f, 0f, -40f), Quaternion.identity);
		}

		if (waveManager == null)
		{
			waveManager = FindObjectOfType(typeof(Mng_Wave)) as Mng_Wave;
		}
		if (waveManager != null)
		{
			waveManager.StartWave();
		}

		if (EveryPlayManager.Instance != null)
		{
			EveryPlayManager.Instance.StartRecording();
		}
	}

	/// <summary>
	/// Play stops where it is (pause, revival popups): nothing moves and no touch is taken.
	/// </summary>
	private void StopPlay()
	{
		gameState = GameState.GameOver;

		if (Mng_Controller.instance != null)
		{
			Mng_Controller.instance.SetActive(false);
		}
	}

	/// <summary>
	/// Back key or pause button during play: the pause popup (it stops game time itself).
	/// </summary>
	public void CreatePopopPause()
	{
		if (gameState != GameState.Play || IsFinished)
			return;

		if (FindObjectOfType(typeof(Popup_Pause)) != null)
			return;

		Popup_Pause Pf_Pause = Resources.Load("Prefabs/40_Play/UI/Popup_Pause", typeof(Popup_Pause)) as Popup_Pause;
		if (Pf_Pause == null)
			return;

		StopPlay();
		Instantiate(Pf_Pause, new Vector3(0f, 0f, -50f), Quaternion.identity);
	}

	/// <summary>
	/// Play goes on after the pause or a revival. A finished stage stays finished.
	/// </summary>
	public void PauseOffGame()
	{
		if (IsFinished || !IsStarted)
			return;

		Time.timeScale = 1f;
		gameState = GameState.Play;

		if (Mng_Controller.instance != null)
		{
			Mng_Controller.instance.SetActive(true);
		}
	}

	#endregion

	#region Finish and revival

	/// <summary>
	/// Something that may end the stage happened (the earth was hit to 0, a boss got through, an
	/// escorted ship was lost, the revive item was not taken). While the earth holds and ships are
	/// left, play goes on. Lost ships end the stage. A fallen earth stops play and offers, in turn,
	/// the revive item (if one is held) and the free revive (once a stage, when a video is
	/// available); when neither is there or taken, the stage is lost.
	/// </summary>
	public void DecisionFinishGame()
	{
		if (IsFinished)
			return;

		bool IsEarthDestroyed = Mng_Earth.instance != null && Mng_Earth.instance.CurrentHealth <= 0f;
		bool IsShipLost = Mng_Wave.playType == PlayType.SafeReturn && Mng_Score.instance != null && Mng_Score.instance.RemainShip.get() <= 0;

		if (!IsEarthDestroyed && !IsShipLost)
			return;

		if (!IsEarthDestroyed)
		{
			FinishGame(false);
			return;
		}

		StopPlay();
		SetInvincibleByGame();

		if (!OfferedRevivalItem && Mng_Controller.instance != null && Mng_Controller.instance.GetItemCount(ItemType.Revival) > 0)
		{
			Popup_RevivalItem Pf_RevivalItem = Resources.Load("Prefabs/40_Play/UI/Popup_RevivalItem", typeof(Popup_RevivalItem)) as Popup_RevivalItem;
			if (Pf_RevivalItem != null)
			{
				OfferedRevivalItem = true;
				Instantiate(Pf_RevivalItem, new Vector3(0f, 0f, -60f), Quaternion.identity);
				return;
			}
		}

		if (!OfferedFreeRevival && CanUseFreeRevive())
		{
			Popup_Revival Pf_Revival = Resources.Load("Prefabs/40_Play/UI/Popup_Revival", typeof(Popup_Revival)) as Popup_Revival;
			if (Pf_Revival != null)
			{
				OfferedFreeRevival = true;
				PendingFreeRevival = true;
				Popup_Revival popup = Instantiate(Pf_Revival, new Vector3(0f, 0f, -60f), Quaternion.identity) as Popup_Revival;
				popup.Init(0, RevivalCount);
				return;
			}
		}

		FinishGame(false);
	}

	/// <summary>
	/// The free revive (a video) can be used once a stage, while a video is there to watch.
	/// </summary>
	public bool CanUseFreeRevive()
	{
		if (UsedFreeRevival)
			return false;

		return ADCAdManager.IsVideoAvailableByZoneKey("FreeRevival");
	}

	/// <summary>
	/// The earth comes back with that share of its health, the revive shield throws off the enemies
	/// around it and the earth takes no damage for the shield's time. Play goes on with
	/// PauseOffGame.
	/// </summary>
	public void Revival(float TmpHealthRate)
	{
		if (IsFinished)
			return;

		if (PendingFreeRevival)
		{
			UsedFreeRevival = true;
			PendingFreeRevival = false;
		}

		RevivalCount++;
		// 다음에 지구가 쓰러지면 부활 아이템을 다시 묻는다
		OfferedRevivalItem = false;

		Mng_Earth earth = Mng_Earth.instance;
		if (earth != null)
		{
			earth.SaveShield();
			if (TmpHealthRate < 1f)
			{
				earth.CurrentHealth = Mathf.Max(0.01f, earth.MaxHealth * TmpHealthRate);
			}
			earth.HideRedAlertAlpha(true);
			earth.CreateShield(RevivalShieldTime, true);
		}

		SetInvincibleByGame();
		StartCoroutine(RemoveInvincibleInCoroutine(RevivalShieldTime));
	}

	IEnumerator RemoveInvincibleInCoroutine(float LastTime)
	{
		yield return new WaitForSeconds(LastTime);

		RemoveInvincible();
	}

	private void SetInvincibleByGame()
	{
		if (OnInvincibleByGame)
			return;

		OnInvincibleByGame = true;
		if (Mng_Earth.instance != null)
		{
			Mng_Earth.instance.SetInvincible(true);
		}
	}

	/// <summary>
	/// The earth takes damage again (the invincibility the revival wait or the revive gave ends).
	/// </summary>
	public void RemoveInvincible()
	{
		if (!OnInvincibleByGame)
			return;

		OnInvincibleByGame = false;
		if (Mng_Earth.instance != null)
		{
			Mng_Earth.instance.SetInvincible(false);
		}
	}

	/// <summary>
	/// The stage is over, cleared or lost: play stops, the hidden missions are judged, and after a
	/// short wait the result popup settles the stage (rewards, records, next stage).
	/// </summary>
	public void FinishGame(bool IsClear)
	{
		if (IsFinished)
			return;

		IsFinished = true;
		StopPlay();
		Time.timeScale = 1f;

		if (Mng_Score.instance != null)
		{
			Mng_Score.instance.FinishComboScore();
		}

		Mng_HiddenMissions.instance.FinishMissions(IsClear);

		// 진 판: 사티가 물러나고 깃발이 남는다
		if (!IsClear && SATIController.instance != null)
		{
			SATIController.instance.DisappearSATI();
		}

		StartCoroutine(ShowResultInCoroutine(IsClear));
	}

	IEnumerator ShowResultInCoroutine(bool IsClear)
	{
		if (DelayOfResult > 0f)
		{
			yield return new WaitForSeconds(DelayOfResult);
		}

		Popup_Result Pf_Result = Resources.Load("Prefabs/40_Play/UI/Popup_Result", typeof(Popup_Result)) as Popup_Result;
		if (Pf_Result == null)
		{
			FADebug.Log("There is no result popup");
			yield break;
		}

		Popup_Result popup = Instantiate(Pf_Result, new Vector3(0f, 0f, -50f), Quaternion.identity) as Popup_Result;
		popup.Init(IsClear);

		// 결과창이 이전 기록을 읽은 뒤에 히든 미션 클리어를 기록한다
		Mng_HiddenMissions.instance.SaveStageRecord(IsClear, MissionLevel.get(), EpisodeIndex.get(), StageIndex.get());
	}

	#endregion
}
