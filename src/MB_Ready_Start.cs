/*
 * Drives the pre-stage ready panel. Init stores the stage, shows only the tab buttons the player's
 * progress unlocks, restores the saved team, refreshes the earth-upgrade price and may attach
 * upgrade-guide prefabs. Each Show method switches which child panels are active and tells the
 * UI_SetReady_SATIMiniSATI singleton which screen to show. When ShowUpgradeFinger has set
 * MessageBox_Ready.ShowFingerFlag, the next tab that opens takes that flag and moves the guide
 * from the tab buttons into its own panel. GameStart locks input and runs GameStartCoroutine,
 * which charges one battery except on tutorial stages; PlayGame then saves the stage data and
 * LoadingScene loads the game scene. PreventDuplicateFlag is shared state that blocks team
 * changes, earth upgrades and repeat starts while a start is under way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MB_Ready_Start : MonoBehaviour
{
	public SpriteText Fnt_EarthUpgradePrice;
	public SpriteText Fnt_EarthUpgradeMessage;
	public SpriteText Fnt_Fatigability;
	public SkeletonAnimation Sk_Fatigability;

	public GameObject EarthUpgrade_Seed;

	public UIRadioBtn	RBtn_Team01;
	public UIRadioBtn	RBtn_Team02;
	public UIRadioBtn	RBtn_Team03;
	
	/// <summary>
	/// Holds 1, 2 or 3 for the team shown as picked, which is one more than the index passed to
	/// GameData.SetCurrentSelectedTeam. Init first stores the 0-based saved index here. For
	/// example, a saved index of 0 stores 0 and then calls Team01, which only returns early on 1,
	/// so its whole body always runs from Init.
	/// </summary>
	private SInt TeamSelectFlag = new SInt();
	
	private int CurrentMissionLevel;
	private int CurrentEpisode;
	private int CurrentStage;

	public GameObject Go_SATI_Pet;
	public GameObject Go_Team;
	public SetEarthInformation Go_Earth;

	public UIRadioBtn Btn_TeamSetting;
	public UIRadioBtn Btn_SATI;
	public UIRadioBtn Btn_Pet;
	public UIRadioBtn Btn_Earth;
	public GameObject Go_EarthShield;

    public SpriteText Fnt_SubTitle;

    [HideInInspector]
    public bool PreventDuplicateFlag = false;

    /// <summary>
    /// Cleared at the start of GameStartCoroutine and set only by SpendElec or by the tutorial
    /// path. The coroutine moves on to PlayGame only if the flag is true by the time it is read.
    /// </summary>
    private bool IsSpendElectrocity = false;

	/// <summary>
	/// Builds the visible tab list in the order Team, SATI, Pet, Earth and hides each tab the
	/// player has not unlocked. It then places the visible tabs 130 units apart, centred on x = 0,
	/// and activates them.
	/// </summary>
	private void RadoiBtn_TransformSetting()
	{
        List<GameObject> ShowButtonList = new List<GameObject>();

        ShowButtonList.Add(Btn_TeamSetting.gameObject);

        // The SATI tab shows after the shield-upgrade tutorial step, once a selected SATI level
        // above 0 exists, or at exactly ClearRound 3 of ClearEpisode 0.
        if (GameData.tutorial.SATI_Shield_Upgrade > 0 || (GameData.GetSelectedSATILevel() > 0 || (GameData.userinfo.ClearRound.get() == 3 && GameData.userinfo.ClearEpisode.get() == 0)))
        {
            ShowButtonList.Add(Btn_SATI.gameObject);
        }
        else
        {
            Btn_SATI.gameObject.SetActive(false);
        }

        // The Pet tab shows once any pet is owned, or at exactly ClearRound 2 of ClearEpisode 0.
        if (GameData.pets.Count > 0 || (GameData.userinfo.ClearRound.get() == 2 && GameData.userinfo.ClearEpisode.get() == 0))
        {
            ShowButtonList.Add(Btn_Pet.gameObject);
        }
        else
        {
            Btn_Pet.gameObject.SetActive(false);
        }

        // The Earth tab uses the same rule as SATI, but checks the earth level instead of the SATI
        // level.
        if (GameData.tutorial.SATI_Shield_Upgrade > 0 || (GameData.userinfo.EarthLevel.get() > 0 || (GameData.userinfo.ClearRound.get() == 3 && GameData.userinfo.ClearEpisode.get() == 0)))
        {
            ShowButtonList.Add(Btn_Earth.gameObject);
        }
        else
        {
            Btn_Earth.gameObject.SetActive(false);
        }

        // The Team tab is always added first, so the list is never empty and index 0 is safe. Its
        // y and z are reused for every tab.
        Vector3 Position = ShowButtonList[0].transform.localPosition;
        int GapValue = 130;
        int StartValue = 0;

        // The start offset equals -65 × (count − 1). Four tabs land at -195, -65, 65 and 195.
        // Three land at -130, 0 and 130. Two land at -65 and 65.
        if (ShowButtonList.Count == 4)
        {
            StartValue = -195;
        }
        else if (ShowButtonList.Count == 3)
        {
            StartValue = -130;
        }
        else if (ShowButtonList.Count == 2)
        {
            StartValue = -65;
        }
        else if (ShowButtonList.Count == 1)
        {
            StartValue = 0;
        }

        for (int i = 0; i < ShowButtonList.Count; ++i)
        {
            ShowButtonList[i].transform.localPosition = new Vector3(StartValue + (GapValue * i), Position.y, Position.z);
            ShowButtonList[i].SetActive(true);
        }
	}

	/// <summary>
	/// Click handlers for the four tabs: each plays the click sound and then calls the matching
	/// Show method, which other code may also call directly without the sound.
	/// </summary>
	void BtnTeamSetting()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		
		ShowTeamSetting();
	}
	
	void BtnSATISetting()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		ShowSATISetting();
	}
	
	void BtnPetSetting()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		
		ShowPetSetting();
	}
	
	void BtnEarthSetting()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		
		ShowEarthSetting();
	}

    /// <summary>
    /// Each Show method plays animation 0 on its own tab and 1 on the other three, then stops the
    /// earth-shield bob and sets panel visibility. Only the Earth tab hides Go_SATI_Pet. Only the
    /// Team tab shows Go_Team.
    /// </summary>
    void ShowTeamSetting()
    {
        Btn_TeamSetting.PlayAnim(0);
        Btn_SATI.PlayAnim(1);
        Btn_Pet.PlayAnim(1);
        Btn_Earth.PlayAnim(1);

		EarthShieldMoveInit();

        Go_Team.SetActive(true);
        Go_SATI_Pet.SetActive(true);
        Go_Earth.gameObject.SetActive(false);

        if (UI_SetReady_SATIMiniSATI.Instance != null)
        {
            UI_SetReady_SATIMiniSATI.Instance.TeamScreen();
        }

        Fnt_SubTitle.Text = Localization.instance.Get("UIReadyBox_TeamSetting");
    }

    public void ShowSATISetting()
    {
        Btn_TeamSetting.PlayAnim(1);
        Btn_SATI.PlayAnim(0);
        Btn_Pet.PlayAnim(1);
        Btn_Earth.PlayAnim(1);

		EarthShieldMoveInit();

        Go_Team.SetActive(false);
        Go_SATI_Pet.SetActive(true);
        Go_Earth.gameObject.SetActive(false);

        if (UI_SetReady_SATIMiniSATI.Instance != null)
        {
            UI_SetReady_SATIMiniSATI.Instance.SATIScreen();

			// The pending guide flag is consumed once here. The guides on both the SATI and Pet
			// tab buttons are removed, and one guide is placed on the SATI upgrade message inside
			// the panel.
			if (MessageBox_Ready.instance.ShowFingerFlag == true)
			{
				MessageBox_Ready.instance.ShowFingerFlag = false;

				ForceDestroyUpgradeGuide(Btn_SATI.gameObject);
				ForceDestroyUpgradeGuide(Btn_Pet.gameObject);

				ShowUpgradeGuide(UI_SetReady_SATIMiniSATI.Instance.Fnt_SATIUpgradeMessage.gameObject);
			}
        }

        Fnt_SubTitle.Text = Localization.instance.Get("UIReadyBox_SATISetting");
    }

    public void ShowPetSetting()
    {
        Btn_TeamSetting.PlayAnim(1);
        Btn_SATI.PlayAnim(1);
        Btn_Pet.PlayAnim(0);
        Btn_Earth.PlayAnim(1);

		EarthShieldMoveInit();

        Go_Team.SetActive(false);
        Go_SATI_Pet.SetActive(true);
        Go_Earth.gameObject.SetActive(false);

        if (UI_SetReady_SATIMiniSATI.Instance != null)
        {
            UI_SetReady_SATIMiniSATI.Instance.PetScreen();

			if (MessageBox_Ready.instance.ShowFingerFlag == true)
			{
                MessageBox_Ready.instance.ShowFingerFlag = false;

                ForceDestroyUpgradeGuide(Btn_SATI.gameObject);
                ForceDestroyUpgradeGuide(Btn_Pet.gameObject);

                // A guide is placed only on pet slots whose level is below 4, which is the same
                // cap ShowUpgradeFinger uses to decide that the Pet tab needs a guide.
                if (GameData.GetSelectedPetLevel(0) < 4)
                {
                    ShowUpgradeGuide(UI_SetReady_SATIMiniSATI.Instance.Fnt_MiniSATIUpgradeMessage.gameObject);
                }

                if (GameData.GetSelectedPetLevel(1) < 4)
                {
                    ShowUpgradeGuide(UI_SetReady_SATIMiniSATI.Instance.Fnt_MiniSATIUpgradeMessage2.gameObject);
                }
			}
        }

        Fnt_SubTitle.Text = Localization.instance.Get("UIReadyBox_PetSetting");
    }
	
	public void ShowEarthSetting()
	{
		Btn_TeamSetting.PlayAnim(1);
		Btn_SATI.PlayAnim(1);
		Btn_Pet.PlayAnim(1);
		Btn_Earth.PlayAnim(0);
		
		EarthShieldMoveInit();
		
		Go_Team.SetActive(false);
		Go_SATI_Pet.SetActive(false);
		Go_Earth.gameObject.SetActive(true);

		if (UI_SetReady_SATIMiniSATI.Instance != null)
        {
            UI_SetReady_SATIMiniSATI.Instance.EarthScreen();

			// The Earth tab only removes its button guide and attaches no new one.
			if (MessageBox_Ready.instance.ShowFingerFlag == true)
			{
                MessageBox_Ready.instance.ShowFingerFlag = false;

                ForceDestroyUpgradeGuide(Btn_Earth.gameObject);
			}
        }

		// Runs after EarthShieldMoveInit has removed any earlier tween, so only one bobbing tween
		// runs on the shield at a time.
		EarthShieldMoveStart();

        Fnt_SubTitle.Text = Localization.instance.Get("UIReadyBox_EarthSetting");
	}

	/// <summary>
	/// Removes a running tween and snaps the shield back to (0, 0, -0.1). Without this, each
	/// relative MoveBy would start from a displaced point and the offsets would add up. The
	/// position is reset only when a tween was found.
	/// </summary>
	void EarthShieldMoveInit()
	{
		iTween Itween = Go_EarthShield.GetComponent<iTween>();
		
		if (Itween != null)
		{
			Destroy(Itween);
			Go_EarthShield.transform.localPosition = new Vector3(0, 0, -0.1f);
		}
	}
	
	void EarthShieldMoveStart()
	{
		// Moves the shield 15 units up and back in 0.5 s per leg, looping in ping-pong until
		// EarthShieldMoveInit removes the tween.
		iTween.MoveBy(Go_EarthShield, iTween.Hash("y", 15, "easeType", iTween.EaseType.easeInOutQuad, "loopType", iTween.LoopType.pingPong, "time", 0.5f));
	}

    public int GetEpiosde()
	{
		return CurrentEpisode;
	}

    public int GetStage()
	{
		return CurrentStage;
	}

	/// <summary>
	/// Order matters here. RadoiBtn_TransformSetting activates the tabs before ShowUpgradeFinger,
	/// because ShowUpgradeGuide skips inactive targets. The stage fields are also set before
	/// ShowUpgradeFinger reads them to work out the difficulty.
	/// </summary>
	public void Init(StageInfo stageInfo, int currentMissionLevel, int currentEpisode, int currentStage)
	{
		PreventDuplicateFlag = false;

		if (Mng_MainTutorial.Instance != null && !Setting.TUTORIAL_OFF_FLAG)
		{
			Mng_MainTutorial.Instance.TUTO_SATI_Shield_Upgrade();
			Mng_MainTutorial.Instance.TUTO_PetUpgrade();
			Mng_MainTutorial.Instance.TUTO_GetItem_RandomCapsule();
			Mng_MainTutorial.Instance.TUTO_GetItem_BombCapsule();
			Mng_MainTutorial.Instance.TUTO_GetItem_RevivalCapsule();
		}

		RadoiBtn_TransformSetting();

		CurrentMissionLevel = currentMissionLevel;
		CurrentEpisode = currentEpisode;
		CurrentStage = currentStage;

		int curTeam = GameData.GetCurrentSelectedTeam();
		TeamSelectFlag.set(curTeam);

		// A negative saved team skips both GameData.SetTeam and the radio update, so
		// TeamSelectFlag keeps that negative value.
		if (curTeam >= 0)
		{
			GameData.SetTeam();

			switch(curTeam)
			{
			case 0:
				Team01();
				break;
			case 1:
				Team02();
				break;
			case 2:
				Team03();
				break;
			}
		}

		// The earth panel is switched on for EarthRefresh and then hidden again by ShowTeamSetting
		// below.
		Go_Earth.gameObject.SetActive(true);

		EarthRefresh();

		// The coin cost on the passed StageInfo is overwritten with 1, which matches the single
		// battery GameStartCoroutine charges.
		stageInfo.NeedCoin = 1;

		Fnt_Fatigability.Text = stageInfo.NeedCoin.ToString();

		ShowTeamSetting();

        if (UI_SetReady_SATIMiniSATI.Instance != null)
        {
            UI_SetReady_SATIMiniSATI.Instance.Init();
        }

        if (UI_SetItem.Instance != null)
        {
            UI_SetItem.Instance.Init();
        }

        // Clears every track and resets the battery skeleton to its setup pose, then plays the
        // idle clip once without looping.
        Sk_Fatigability.state.ClearTracks();
        Sk_Fatigability.skeleton.SetToSetupPose();
        Sk_Fatigability.state.SetAnimation(0, "electrocity_idle", false);
        
        ShowUpgradeFinger();
	}

    /// <summary>
    /// Returns early when the target is inactive in the hierarchy. Otherwise it parents a new
    /// UpgradeGuide prefab under the target at local z -4 with unit scale. If the load or cast
    /// yields null, nothing is attached.
    /// </summary>
    private void ShowUpgradeGuide(GameObject target)
    {
		if(target.activeInHierarchy == false) return;

        GameObject go = Instantiate(Resources.Load("Prefabs/UpgradeGuide", typeof(GameObject))) as GameObject;

        if (go != null)
        {
            Transform trans = go.transform;
            trans.parent = target.transform;
            trans.localPosition = new Vector3(0, 0, -4f);
            trans.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Only the first Effect_SpinePlay found under the target, including inactive-skipped search
    /// rules of GetComponentInChildren, is force-destroyed.
    /// </summary>
    private void ForceDestroyUpgradeGuide(GameObject target)
    {
        Effect_SpinePlay spinePlay = target.GetComponentInChildren<Effect_SpinePlay>();

        if (spinePlay != null)
        {
            spinePlay.ForceDestroy();
        }
    }

    private void ShowUpgradeFinger()
    {
        // 튜토리얼 중이면 나타나지 않도록 함.

        if (Mng_MainTutorial.Instance != null)
        {
            if (Mng_MainTutorial.Instance.IsTutorial == false)
            {
                // 해당 스테이지의 난이도를 파악함.
                int DifficultyLevel = GameData.GetDifficultyLevel(GameData.GetCurDamage(), CurrentMissionLevel, CurrentEpisode, CurrentStage);

                // At difficulty 2 or more, the SATI tab gets a guide if the SATI level is below
                // 29. The Pet tab gets a guide if either selected pet is below level 4. Any guide
                // placed here sets ShowFingerFlag.
                if (DifficultyLevel >= 2)
                {
                    // 미니새티 2개와 새티 1개를 강화할 수 있는지 체크.
                    bool isUpgradeSati = (GameData.GetSelectedSATILevel() < 29);
                    bool isUpgradePet1 = (GameData.GetSelectedPetLevel(0) < 4);
                    bool isUpgradePet2 = (GameData.GetSelectedPetLevel(1) < 4);

                    if (isUpgradeSati == true)
                    {
                        ShowUpgradeGuide(Btn_SATI.gameObject);
                    }

                    if (isUpgradePet1 == true || isUpgradePet2 == true)
                    {
                        ShowUpgradeGuide(Btn_Pet.gameObject);
                    }

                    if (isUpgradeSati == true || isUpgradePet1 == true || isUpgradePet2 == true)
                    {   // 어느 하나라도 강화할 수 있다면 로딩씬으로 넘어가기전에 가이드를 보여줌.
                        MessageBox_Ready.instance.ShowFingerFlag = true;
                    }
                }
                else
                {
                    if (Setting.IsStageFailed)
                    {
                        int SavedLevel = PlayerPrefs.GetInt("SaveLevelOfStage");

                        // This branch only runs when the difficulty is below 2, so the two checks
                        // pass only when both the saved and current levels are 1. For example,
                        // saved 1 and current 0 shows no guide.
                        if (SavedLevel == 1)
                        {
                            // 이전에 실패한 난이도냐 체크.
                            if (DifficultyLevel == PlayerPrefs.GetInt("SaveLevelOfStage"))
                            {
                                // 지구 보호막을 업그레이드 할 수 있는지 체크.
                                bool isUpgradeEarth = (GameData.userinfo.EarthLevel.get() < 29);

                                if (isUpgradeEarth)
                                {
                                    ShowUpgradeGuide(Btn_Earth.gameObject);
                                    
                                    if (isUpgradeEarth)
                                    {
                                        MessageBox_Ready.instance.ShowFingerFlag = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
	
	public void EarthRefresh()
	{
		// Level 29 is treated as the cap. Below it, the seed icon, the price from Mng_Price and
		// the upgrade label show. At 29 or above, the price is blanked and the max-level label is
		// shown. Go_Earth is refreshed in both cases.
		if(GameData.userinfo.EarthLevel.get() < 29)
		{
			if(EarthUpgrade_Seed.activeInHierarchy == false) EarthUpgrade_Seed.SetActive(true);

            Fnt_EarthUpgradePrice.Text = Mng_Price.EarthPrice(GameData.userinfo.EarthLevel.get());
            Fnt_EarthUpgradeMessage.Text = Localization.instance.Get("BtnUpgrade");
		}
		else
		{
			if(EarthUpgrade_Seed.activeInHierarchy == true) EarthUpgrade_Seed.SetActive(false);

            Fnt_EarthUpgradePrice.Text = string.Empty;
            Fnt_EarthUpgradeMessage.Text = Localization.instance.Get("BtnMaxLevel");
		}
		
		Go_Earth.Refresh();
	}
	
	public void EarthUpgrade()
	{
		// Without Mng_Upgrade the upgrade counts as failed. The purchase display is refreshed
		// either way, but the earth texts are refreshed only on success.
		if(PreventDuplicateFlag == true) return;

		bool IsUpgrade = false;

		if(Mng_Upgrade.Instance != null) IsUpgrade = Mng_Upgrade.Instance.EarthUpgrade(gameObject);

		if(MessageBox_Ready.instance != null)
		{
			MessageBox_Ready.instance.PurchaseRefresh();
		}
		
		if(IsUpgrade == true)
		{
			EarthRefresh();
		}
	}
	
	/// <summary>
	/// A checked button gets state 0 and a fixed RGB tint on every child SpriteText. An unchecked
	/// button gets state 1 and white text.
	/// </summary>
	private void RBtnSetState(UIRadioBtn RBtn, bool IsCheck)
	{
		SpriteText[] Sprites = RBtn.GetComponentsInChildren<SpriteText>();

		if(IsCheck == true)
		{
			RBtn.SetState(0);

			for(int i = 0; i < Sprites.Length; ++i)
			{
				Sprites[i].Color = new Color(0.2f, 0.294f, 0.749f);
			}
		}
		else
		{
			RBtn.SetState(1);

			for(int i = 0; i < Sprites.Length; ++i)
			{
				Sprites[i].Color = Color.white;
			}
		}
	}

    /// <summary>
    /// 두 번째 팀(펫이 2마리 이미 보유하고 있는 상태)로 선택하면 안된다는 메시지 박스를 출력함.
    /// </summary>
    private bool CheckFirstPetTutorial()
    {
        // Outside the tutorial, at ClearRound 2 of ClearEpisode 0, a team click is refused. A
        // message formatted with 1 and 3 is shown, the radio buttons are redrawn from
        // TeamSelectFlag, and true is returned so the caller stops.
        bool isShowMessageBox = false;

        // 튜토리얼이 끝났고 / 라운드 3스테이지 클리어가 끝났고 / 아직 라운드 4로 진출하지 못한 상태.
        if (Mng_MainTutorial.Instance.IsTutorial == false &&
            GameData.userinfo.ClearEpisode.get() == 0 && GameData.userinfo.ClearRound.get() == 2)
        {
            isShowMessageBox = true;
        }
            
        // 팀 설정을 못하도록 메시지박스 출력함.
        if (isShowMessageBox == true)
        {
            string MessageText = string.Format(Localization.instance.Get("UICleartoSomeStage"), 1, 3);
            
			if(Mng_MessageBox.instance != null)
			{
				Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0, 0, -150), MessageText);
			}

			// Redraws the radio buttons to undo the click's own visual change. A TeamSelectFlag of
			// 0 or below leaves all three buttons unchecked.
			if(TeamSelectFlag.get() == 1) RBtnSetState(RBtn_Team01, true);
			else RBtnSetState(RBtn_Team01, false);
			
			if(TeamSelectFlag.get() == 2) RBtnSetState(RBtn_Team02, true);
			else RBtnSetState(RBtn_Team02, false);
			
			if(TeamSelectFlag.get() == 3) RBtnSetState(RBtn_Team03, true);
			else RBtnSetState(RBtn_Team03, false);

            return true;
        }

        return false;
    }

	/// <summary>
	/// Each click handler runs the tutorial check first. It then switches the team and re-inits the
	/// SATI panel so the panel reflects the newly loaded team.
	/// </summary>
	void ClickTeam01()
	{
        FrequencyFunction.OneShotAudio("Sounds/UI/Main/Dictionary_ClickIcon");

        // 팀 설정을 못하면 나가게 된다.
        if (CheckFirstPetTutorial() == true)
        {
            return;
        }

        Team01();

        if (UI_SetReady_SATIMiniSATI.Instance != null)
        {
            UI_SetReady_SATIMiniSATI.Instance.Init();
        }
	}

	void ClickTeam02()
	{
        FrequencyFunction.OneShotAudio("Sounds/UI/Main/Dictionary_ClickIcon");

        // 팀 설정을 못하면 나가게 된다.
        if (CheckFirstPetTutorial() == true)
        {
            return;
        }

        Team02();

        if (UI_SetReady_SATIMiniSATI.Instance != null)
        {
            UI_SetReady_SATIMiniSATI.Instance.Init();
        }
	}

	void ClickTeam03()
	{
        FrequencyFunction.OneShotAudio("Sounds/UI/Main/Dictionary_ClickIcon");

        // 팀 설정을 못하면 나가게 된다.
        if (CheckFirstPetTutorial() == true)
        {
            return;
        }

        Team03();

        if (UI_SetReady_SATIMiniSATI.Instance != null)
        {
            UI_SetReady_SATIMiniSATI.Instance.Init();
        }
	}

	/// <summary>
	/// Returns if team 1 is already marked. The flag is written before the PreventDuplicateFlag
	/// check, so during a start only the flag changes. Otherwise it loads the saved "SatiTeam_01"
	/// string (empty if none), applies it and updates the radio buttons and MessageBox_Ready.
	/// </summary>
	void Team01()
	{
		if(TeamSelectFlag.get() == 1) return;
		
		TeamSelectFlag.set(1);

		if(PreventDuplicateFlag == true) return;

		GameData.SetCurrentSelectedTeam(0);
		
		RBtnSetState(RBtn_Team01, true);
		RBtnSetState(RBtn_Team02, false);
		RBtnSetState(RBtn_Team03, false);
		
		GameData.GetTeam(PlayerPrefs.GetString("SatiTeam_01", string.Empty));
		GameData.SetTeam();

		if (MessageBox_Ready.instance != null)
		{
			MessageBox_Ready.instance.OnUpgradeFlag();
		}
	}

	/// <summary>
	/// Same steps as Team01, using index 1, flag 2 and key "SatiTeam_02".
	/// </summary>
	void Team02()
	{
		if(TeamSelectFlag.get() == 2) return;

		TeamSelectFlag.set(2);

		if(PreventDuplicateFlag == true) return;

		GameData.SetCurrentSelectedTeam(1);
		
		RBtnSetState(RBtn_Team01, false);
		RBtnSetState(RBtn_Team02, true);
		RBtnSetState(RBtn_Team03, false);
		
		GameData.GetTeam(PlayerPrefs.GetString("SatiTeam_02", string.Empty));
		GameData.SetTeam();
		
		if(MessageBox_Ready.instance != null)
		{
			MessageBox_Ready.instance.OnUpgradeFlag();
		}
	}

	/// <summary>
	/// Same steps as Team01, using index 2, flag 3 and key "SatiTeam_03".
	/// </summary>
	void Team03()
	{
		if(TeamSelectFlag.get() == 3) return;

		TeamSelectFlag.set(3);

		if(PreventDuplicateFlag == true) return;

		GameData.SetCurrentSelectedTeam(2);

		RBtnSetState(RBtn_Team01, false);
		RBtnSetState(RBtn_Team02, false);
		RBtnSetState(RBtn_Team03, true);
		
		GameData.GetTeam(PlayerPrefs.GetString("SatiTeam_03", string.Empty));
		GameData.SetTeam();
		
		if (MessageBox_Ready.instance != null)
		{
			MessageBox_Ready.instance.OnUpgradeFlag();
		}
	}

	public void GameStart()
	{
		if (PreventDuplicateFlag) return;

		PreventDuplicateFlag = true;
		
		bool TutorialFlag = false;
		
		// Tutorial stages are mission 0, episode 0, stages 0, 2 and 4. Only these play the click
		// sound here, and they skip the battery charge.
		if(CurrentMissionLevel == 0 && CurrentEpisode == 0)
		{
			if(CurrentStage == 0
				|| CurrentStage == 2
				|| CurrentStage == 4)
			{
				TutorialFlag = true;
			}
		}
		
		
		if(TutorialFlag == true) FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		
		UIButton Btn_Exit = MessageBox_Ready.instance.Btn_Exit;
		// The exit button stays disabled until PlayGame runs or the battery check fails.
		Btn_Exit.controlIsEnabled = false;
		
		StartCoroutine(GameStartCoroutine(TutorialFlag));
	}

    /// <summary>
    /// Marks the battery as spent. GameStartCoroutine reads this flag after its wait.
    /// </summary>
    public void SpendElec()
    {
        IsSpendElectrocity = true;
    }
	
	IEnumerator GameStartCoroutine(bool TutorialFlag)
	{
		UIManager.instance.LockInput();

        IsSpendElectrocity = false;

		StageInfo stageInfo = StageManager.GetStageInfo(CurrentMissionLevel, CurrentEpisode, CurrentStage);
		
		if(TutorialFlag == true)
		{
            IsSpendElectrocity = true;
		}
		else
		{
			// The cost from StageManager is replaced with 1 before comparing it to the stored
			// battery count.
			stageInfo.NeedCoin = 1;

			if(GameData.userinfo.Fatigability.get() >= stageInfo.NeedCoin)
			{
				if(Mng_Fatigability.Instance != null) Mng_Fatigability.Instance.ConsumeFatigability(stageInfo.NeedCoin, Sk_Fatigability);
			}
			else
			{
                // Not enough battery: input is unlocked and PreventDuplicateFlag is cleared so
                // GameStart can run again. A buy-battery box opens and the exit button is
                // re-enabled.
                PreventDuplicateFlag = false;

                UIManager.instance.UnlockInput();

				if(Mng_MessageBox.instance != null)
				{
					Mng_MessageBox.instance.CreateMessageBox_BuyBattery(new Vector3(0, 0, -95));
				}
				
				UIButton Btn_Exit = MessageBox_Ready.instance.Btn_Exit;
				Btn_Exit.controlIsEnabled = true;
			}
            
            // The one-second wait runs on both battery outcomes, before IsSpendElectrocity is
            // read. Tutorial starts skip it.
            yield return new WaitForSeconds(1.0f);
		}
		
        if (IsSpendElectrocity)
        {
            // 현재 선택한 스테이지 시작 선언.
            KochavaManager.CheckKochava_StartStage(CurrentMissionLevel, CurrentEpisode, CurrentStage);
            PlayGame();
        }
	}
	
	/// <summary>
	/// Counts one play for the daily mission and stores the stage coordinates and current
	/// difficulty in PlayerPrefs. ShowUpgradeFinger reads "SaveLevelOfStage" back after a failed
	/// stage.
	/// </summary>
	void PlayGame()
	{
		if(Mng_DailyMission.Instance != null) Mng_DailyMission.Instance.AddValue(MissionKind.B_1_GamePlay, 1);

		PlayerPrefs.SetInt("currentMissionLevel", CurrentMissionLevel);
		PlayerPrefs.SetInt("currentEpisode", CurrentEpisode);
		PlayerPrefs.SetInt("currentStage", CurrentStage);

		MessageBox_Ready.instance.ClearList();

		if (Mng_CreateTutorialItem.Instance != null)
		{
			Mng_CreateTutorialItem.Instance.NotBlockEndFinger();
		}
		
		//팝업닫을때 난이도 기록을 안지우기 때문에 인게임에서 시작할때 체크해도 된다
		int level = GameData.GetDifficultyLevel(GameData.GetCurDamage(), CurrentMissionLevel, CurrentEpisode, CurrentStage);
		PlayerPrefs.SetInt("SaveLevelOfStage", level);
		
		UIButton Btn_Exit = MessageBox_Ready.instance.Btn_Exit;
		Btn_Exit.controlIsEnabled = true;
		
		StartCoroutine(LoadingScene());
	}
	
	IEnumerator LoadingScene()
	{
		// Game data is saved before any scene load. At stage 0 of episode 1 or 2, "Cartoon" is set
		// to 4 or 6 and build scene 5 loads. Any other stage, including all of episode 0, loads
		// scene 4.
		Setting.NextSceneFlag = 0;
		
		GameData.SaveGameData();
		
		// 시네마틱 1회 연출(튜토리얼이 끝나고 에피소드 1 스타트 연출을 1회만 보여주기 위하여)
		Setting.isCartoonFirst = false;
		
		if(CurrentStage == 0 && CurrentEpisode != 0)
		{
			if(CurrentEpisode == 1) PlayerPrefs.SetInt("Cartoon", 4);
			if(CurrentEpisode == 2) PlayerPrefs.SetInt("Cartoon", 6);
			
			// At stage 0 of an episode above 2, scene 5 still loads but "Cartoon" is left
			// unchanged.
			yield return Application.LoadLevelAsync(5);
		}
		else
		{
			yield return Application.LoadLevelAsync(4);
		}


		if(Mng_MessageBox.instance != null) 
		{
			Mng_MessageBox.instance.PopupEnd_BlackScreenPosition();
		}
		
		// After the load completes, input is unlocked and the whole parent panel is hidden.
		UIManager.instance.UnlockInput();
		
		transform.parent.gameObject.SetActive(false);
	}
		
	/// <summary>
	/// Opens a selection box at z -105 for the parent panel, passing 2 here and 3 in
	/// OpenCashChargingPage.
	/// </summary>
	void OpenGoldChargingPage()
	{
		if(Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0, 0, -105), 2, transform.parent.gameObject);
		}
	}
	
	void OpenCashChargingPage()
	{
		if(Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0, 0, -105), 3, transform.parent.gameObject);
		}
	}
}
