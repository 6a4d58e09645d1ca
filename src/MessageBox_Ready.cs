/*
 * Runs the popup shown before a stage starts. Init stores the mission level, episode and stage,
 * then fills in the difficulty gauge, the title, the play-type badge and a row of fruit items. It
 * then shows the box, animating from the given position. The box has a ready view and a start
 * view; ReadyState and GameState switch between them and point the exit button at a different
 * handler by name. The three stored stage values are read by RefreshDifficultyLevel, GameState and
 * RenewFacebookUI, so Init must run before any of them. DieListener closes the box and updates the
 * difficulty only if OnUpgradeFlag was called since the last Init.
 */
using UnityEngine;

public class MessageBox_Ready : MessageBoxParent {

    #region [[ Ready state
    public GameObject _Ready;
    public GameObject _Start;
    public UIButton Btn_Exit;

    public SpriteText fnt_Title;
    public SpriteText fnt_Gold;
    public SpriteText fnt_ElecCount;

    public UIScrollList ScList_Rank;
    public GameObject FacebookItems;

    public GameObject Go_FacebookReward;
    public GameObject Go_Block;
    #endregion

    #region [[ Start state
    #region > level
    public SpriteText fnt_Difficulty;
    public UIProgressBar PgBar_Difficulty;
    #endregion

    #region > difficulty talkbox
    public GameObject Go_HardTalkBalloon;
    public SpriteText fnt_TalkBoxMent;
    #endregion

    public UIScrollList ScList_Fruits;
    public PackedSprite Ps_PlayType;

    #endregion

    /// <summary>
    /// Screen point the show animation starts from and the close animation shrinks back to; only x
    /// and y are used, and z is replaced each time.
    /// </summary>
    private Vector3 AnimPos;

    [HideInInspector]
    public bool ShowFingerFlag = false;

    /// <summary>
    /// Set by OnUpgradeFlag, reset by Init and read by DieListener to decide whether the stage
    /// difficulty must be recomputed on close.
    /// </summary>
    private bool IsUpgrade_SATI_Pet = false;

    #region [[_singleton_
    private static MessageBox_Ready s_Instance = null;
    /// <summary>
    /// Lazily looks up the scene instance once and caches it; the result stays null while no
    /// MessageBox_Ready exists, so callers must check it.
    /// </summary>
    public static MessageBox_Ready instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(MessageBox_Ready)) as MessageBox_Ready;
            }

            return s_Instance;
        }
    }
    #endregion

    private void Start()
    {
        Go_HardTalkBalloon.SetActive(false);
    }

    /// <summary>
    /// Item objects created by FruitInfo for the current opening; this class owns them and destroys
    /// them at the start of the next Init.
    /// </summary>
    private System.Collections.Generic.List<GameObject> Fruits = new System.Collections.Generic.List<GameObject>();
    private SInt CurrentMissionLevel = new SInt();
    private SInt CurrentEpisode = new SInt();
    private SInt CurrentStage = new SInt();

    #region [[Init
    public void Init(int myMissionLevel, int myEpisode, int myStage, Vector3 animPos)
    {
        IsUpgrade_SATI_Pet = false;

        // Tutorial case: nothing cleared in episode 0, fewer than two rounds cleared, and the
        // chosen stage not behind the cleared round; the tutorial finger is released so the player
        // can continue.
        if (GameData.userinfo.ClearEpisode.get() == 0 && GameData.userinfo.ClearRound.get() < 2 && myStage >= GameData.userinfo.ClearRound.get())
        {
            if (Mng_CreateTutorialItem.Instance != null) Mng_CreateTutorialItem.Instance.NotBlockEndFinger();
        }

        AnimPos = animPos;

        // These must be stored before RefreshDifficultyLevel and FruitInfo run, because both read
        // the fields rather than the parameters.
        CurrentMissionLevel.set(myMissionLevel);
        CurrentEpisode.set(myEpisode);
        CurrentStage.set(myStage);

        RefreshDifficultyLevel(false);

        StageInfo myStageInfo = StageManager.GetStageInfo(myMissionLevel, myEpisode, myStage);

        // Episode and stage are zero-based and shown one-based, so episode 0, stage 4 fills the
        // format with 1 and 5.
        string title = string.Format(Localization.instance.Get("Format_StageNormal"), myEpisode + 1, myStage + 1);

        //setting Levle
        fnt_Title.Text = title;



        // Always opens on the ready view, undoing any GameState switch left over from a previous
        // opening.
        ReadyState();

        MB_Ready_Ready _ready = FindObjectOfType(typeof(MB_Ready_Ready)) as MB_Ready_Ready;
        if (_ready != null)
        {
            _ready.Init(CurrentMissionLevel.get(), CurrentEpisode.get(), CurrentStage.get());
        }

        SetPlayType(myStageInfo.playType);

        // Removes the list entries and destroys the item objects from the previous opening;
        // without this, reopening would stack duplicate fruits.
        if (ScList_Fruits.Count > 0) ScList_Fruits.ClearList(false);
        if (Fruits.Count > 0)
        {
            for (int i = 0; i < Fruits.Count; i++)
            {
                if (Fruits[i] != null)
                {
                    Destroy(Fruits[i]);
                }
            }

            Fruits.Clear();
        }


        // The bound of 21 matches the switch cases 0 to 20 in FruitInfo, so adding an enemy type
        // means changing both.
        for (int i = 0; i < 21; i++)
        {
            FruitInfo(i, myStageInfo);
        }


        FruitInfoInsertScrollList();
        RenewGoldAndCash();

        if (Mng_Fatigability.Instance != null)
        {
            // Registers the energy count label so the fatigue manager can keep it updated.
            Mng_Fatigability.Instance.AddUICount(fnt_ElecCount);
        }

        Show(this, BoxSize.Long);
        // The z of -70 puts the box in front of the screen behind it, whatever depth the caller
        // passed.
        Anim_Show(new Vector3(AnimPos.x, AnimPos.y, -70));
    }
    #endregion

    #region [[SetPlayType
    private void SetPlayType(PlayType playType)
    {
        // The badge animation index is the enum value, so the sprite's animations must follow the
        // PlayType order; a value with no case below leaves the label empty.
        Ps_PlayType.PlayAnim((int)playType);

        SpriteText fnt = Ps_PlayType.GetComponentInChildren<SpriteText>();

        string text = string.Empty;
        switch (playType)
        {
            case PlayType.Normal: text = Localization.instance.Get("PlayTypeNormalTitle"); break;
            case PlayType.OceanHero: text = Localization.instance.Get("PlayTypeOceanHeroTitle"); break;
            case PlayType.SafeReturn: text = Localization.instance.Get("PlayTypeSafeReturnTitle"); break;
            case PlayType.RockTheRock: text = Localization.instance.Get("PlayTypeRockTheRockTitle"); break;
            case PlayType.LimitedChance: text = Localization.instance.Get("PlayTypeLimitedChanceTitle"); break;
            case PlayType.RunAndRun: text = Localization.instance.Get("PlayTypeRunAndRunTitle"); break;
            case PlayType.Boss: text = Localization.instance.Get("PlayTypeBossTitle"); break;
            case PlayType.Survival: text = Localization.instance.Get("PlayTypeSurvivalTitle"); break;
        }

        if (fnt != null)
        {
            fnt.Text = text;
        }
    }
    #endregion

    #region [[FruitInfo
    /// <summary>
    /// Decides whether fruit slot index appears for the current stage and at what displayed level,
    /// and creates its list item if so. A negative level means the slot is skipped.
    /// </summary>
    private void FruitInfo(int index, StageInfo stageInfo)
    {
        int level = -1;
        // Tutorial stages 0, 2 and 4 of mission 0, episode 0 ignore the stage data: stage 0 shows
        // slots 0 to 2, stage 2 only slot 2, stage 4 only slot 1, each at level 0.
        if (CurrentMissionLevel.get() == 0 && CurrentEpisode.get() == 0 && (CurrentStage.get() == 0 || CurrentStage.get() == 2 || CurrentStage.get() == 4))
        {
            switch (CurrentStage.get())
            {
                case 0:
                    if (index == 0 || index == 1 || index == 2)
                        level = 0;
                    else
                        level = -1;
                    break;
                case 2:
                    if (index == 2)
                        level = 0;
                    else
                        level = -1;
                    break;
                case 4:
                    if (index == 1)
                        level = 0;
                    else
                        level = -1;
                    break;
            }
        }
        else
        {
            EnemiesType enemiesType = EnemiesType.Apple;

            switch (index)
            {
                case 0: break;
                case 1: level = stageInfo.Level_Apple; enemiesType = EnemiesType.Apple; break;
                case 2: level = stageInfo.Level_AppleHard; enemiesType = EnemiesType.AppleHard; break;
                case 3: level = stageInfo.Level_Pear; enemiesType = EnemiesType.Pear; break;
                case 4: level = stageInfo.Level_Orange; enemiesType = EnemiesType.Orange; break;
                case 5: level = stageInfo.Level_Strawberry; enemiesType = EnemiesType.Strawberry; break;
                case 6: level = stageInfo.Level_Pineapple; enemiesType = EnemiesType.Pineapple; break;
                case 7: level = stageInfo.Level_Watermelon; enemiesType = EnemiesType.Watermelon; break;
                case 8: level = stageInfo.Level_Banana; enemiesType = EnemiesType.Banana; break;
                case 9: level = stageInfo.Level_DropShipApple; enemiesType = EnemiesType.DropShipApple; break;
                case 10: level = stageInfo.Level_DropShipOrange; enemiesType = EnemiesType.DropShipOrange; break;
                case 11: level = stageInfo.Level_DropShipStrawberry; enemiesType = EnemiesType.DropShipStrawberry; break;
                case 12: level = stageInfo.Level_DropShipPineapple; enemiesType = EnemiesType.DropShipPineapple; break;
                case 13: level = stageInfo.Level_DropShipWatermelon; enemiesType = EnemiesType.DropShipWatermelon; break;

                case 14: level = stageInfo.Level_BossApple; enemiesType = EnemiesType.BossApple; break;
                case 15: level = stageInfo.Level_BossPear; enemiesType = EnemiesType.BossPear; break;
                case 16: level = stageInfo.Level_BossAppleHard; enemiesType = EnemiesType.BossAppleHard; break;
                case 17: level = stageInfo.Level_BossOrange; enemiesType = EnemiesType.BossOrange; break;
                case 18: level = stageInfo.Level_BossStrawberry; enemiesType = EnemiesType.BossStrawberry; break;
                case 19: level = stageInfo.Level_BossPineapple; enemiesType = EnemiesType.BossPineapple; break;
                case 20: level = stageInfo.Level_BossWatermelon; enemiesType = EnemiesType.BossWatermelon; break;
            }
            // The stage's raw enemy level is converted for display by enemy type; the result
            // decides visibility below.
            level = CVEnemiesLevel.ConvertToUILevel(enemiesType, level);
        }

        if (level >= 0)
        {
            // The stored level is zero-based and the item shows it one-based, so a converted level
            // of 0 is passed as 1.
            level += 1;
            GameObject myItem = Instantiate(Resources.Load("Prefabs/ListItem/LIC_Fruits")) as GameObject;
            LIC_FruitInfo myItemState = myItem.GetComponent<LIC_FruitInfo>();
            if (myItemState != null)
            {
                myItemState.Information(CurrentMissionLevel.get(), index, level);
            }

            Fruits.Add(myItem);
        }
    }
    #endregion

    #region [[FruitInfoInsertScrollList
    private void FruitInfoInsertScrollList()
    {
        if (Fruits.Count > 0)
        {
            // Fewer than five items are placed by hand, centred and 100 units apart at y -13, with
            // scrolling turned off; for example, three items sit at x -100, 0 and 100.
            if (Fruits.Count < 5)
            {
                ScList_Fruits.controlIsEnabled = false;

                for (int i = 0; i < Fruits.Count; i++)
                {
                    Fruits[i].transform.parent = ScList_Fruits.transform;
                }

                switch (Fruits.Count)
                {
                    case 1:
                        Fruits[0].transform.localPosition = new Vector3(0, -13, -4);
                        break;
                    case 2:
                        Fruits[0].transform.localPosition = new Vector3(-50, -13, -4);
                        Fruits[1].transform.localPosition = new Vector3(50, -13, -4);
                        break;
                    case 3:
                        Fruits[0].transform.localPosition = new Vector3(-100, -13, -4);
                        Fruits[1].transform.localPosition = new Vector3(0, -13, -4);
                        Fruits[2].transform.localPosition = new Vector3(100, -13, -4);
                        break;
                    case 4:
                        Fruits[0].transform.localPosition = new Vector3(-150, -13, -4);
                        Fruits[1].transform.localPosition = new Vector3(-50, -13, -4);
                        Fruits[2].transform.localPosition = new Vector3(50, -13, -4);
                        Fruits[3].transform.localPosition = new Vector3(150, -13, -4);
                        break;
                }
            }
            else
            {
                // Five or more items go into the scroll list, and dragging is enabled.
                ScList_Fruits.controlIsEnabled = true;

                for (int i = 0; i < Fruits.Count; i++)
                {
                    ScList_Fruits.AddItem(Fruits[i]);
                    Fruits[i].transform.localScale = Vector3.one;
                }
            }

            // Setting transform.parent keeps world scale and so changes local scale; the items are
            // set back to unit scale after either path.
            for (int i = 0; i < Fruits.Count; i++)
                Fruits[i].transform.localScale = Vector3.one;
        }
    }
    #endregion

    #region [[ Refresh level
    /// <summary>
    /// Recomputes the difficulty tier from the current damage and the stored stage, and updates the
    /// label, colour, gauge and warning balloon. With IsShowTalkBox true, a warning at tier 2 or
    /// higher is also popped up.
    /// </summary>
    public void RefreshDifficultyLevel(bool IsShowTalkBox)
    {
        int diffLevel = GameData.GetDifficultyLevel(GameData.GetCurDamage(), CurrentMissionLevel.get(), CurrentEpisode.get(), CurrentStage.get());

        FADebug.Log(diffLevel);

        // The bar is split into one more section than the difficulty thresholds; with four
        // thresholds, tier 2 gives 3 × 1/5 = 0.6.
        float progressValue = (diffLevel + 1) * (1f / (CV.DifficultySection.Length + 1));
        Color difflevelColor = Color.white;

        string paramString = string.Format("UIDifficultyLevel{0}", diffLevel);
        // Tiers 0 to 4 have their own colours; any other tier keeps the label and bar white.
        switch (diffLevel)
        {
            case 0: difflevelColor = new Color(67f / 255f, 252f / 255f, 0f / 255f); break;
            case 1: difflevelColor = new Color(249f / 255f, 249f / 255f, 0f / 255f); break;
            case 2: difflevelColor = new Color(250f / 255f, 130f / 255f, 13f / 255f); break;
            case 3: difflevelColor = new Color(251f / 255f, 41f / 255f, 83f / 255f); break;
            case 4: difflevelColor = new Color(222f / 255f, 79f / 255f, 253f / 255f); break;
        }

        fnt_Difficulty.Text = Localization.instance.Get(paramString);
        fnt_Difficulty.Color = difflevelColor;
        PgBar_Difficulty.Color = difflevelColor;
        PgBar_Difficulty.Value = progressValue;

        // The balloon is activated so ShowTalkBox_Active can scale it in; every branch that does
        // not show it deactivates it again.
        Go_HardTalkBalloon.SetActive(true);

        // From tier 2 upward the balloon text asks for an upgrade; below that it holds the general
        // difficulty message and stays hidden.
        if (diffLevel >= 2)
        {
            fnt_TalkBoxMent.Text = Localization.instance.Get("UIPlzUpgrade");
            if (IsShowTalkBox)
            {
                ShowTalkBox_Active();
            }
            else
            {
                Go_HardTalkBalloon.SetActive(false);
            }
        }
        else
        {
            fnt_TalkBoxMent.Text = Localization.instance.Get("UIDifficultyMent");
            Go_HardTalkBalloon.SetActive(false);
        }
    }
    #endregion

    #region [[_ShowTalkBox, HideTalkBox
    private void ShowTalkBox()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
        // If the balloon is already visible only the click sound plays, so it does not restart its
        // scale-up.
        if (Go_HardTalkBalloon.activeInHierarchy) return;

        ShowTalkBox_Active();
    }

    private void ShowTalkBox_Active()
    {
        if (Mng_UIMoving.Instance != null)
        {
            Mng_UIMoving.Instance.UIMove_ScaleUp(Go_HardTalkBalloon, 0.5f, true);
        }
        else
        {
            // Without the UI mover the balloon simply appears at full size, with no animation.
            Go_HardTalkBalloon.transform.localScale = Vector3.one;
        }
    }

    private void HideTalkBox()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");
        Go_HardTalkBalloon.SetActive(false);
    }
    #endregion

    #region [[_TypeMessageBox
    private void TypeMessageBox()
    {
        StageInfo curStageInfo = StageManager.GetStageInfo(CurrentMissionLevel.get(), CurrentEpisode.get(), CurrentStage.get());

        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
        if (Mng_MessageBox.instance != null)
        {
            // Opens the play-type explanation box for the stage, passing the PlayType as its
            // integer value.
            Mng_MessageBox.instance.CreateMessageBox_TypeNote(new Vector3(0f, 0f, -90f), (int)curStageInfo.playType);
        }
    }
    #endregion

    #region [[GameState, ReadyState
    /// <summary>
    /// Switches to the start view: pushes a back entry that returns to "ReadyState", points the
    /// exit button at the back handler and initialises the start panel with the stage data.
    /// </summary>
    private void GameState()
    {
        try
        {
            FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

            if (BackButtonManager.Instance != null)
            {
                //-------------[[ BackbuttonManager
                BackButtonManager.Instance.AddStack(new BackState(base.gameObject, "ReadyState"));
            }

            // The button calls this method by its name string, so renaming Click_BtnReadyState
            // would silently break the exit button.
            Btn_Exit.methodToInvoke = "Click_BtnReadyState";

            if (_Ready != null)
            {
                _Ready.SetActive(false);
            }

            if (_Start != null)
            {
                _Start.SetActive(true);
            }

            StageInfo myStageInfo = StageManager.GetStageInfo(CurrentMissionLevel.get(), CurrentEpisode.get(), CurrentStage.get());

            //-------------[[ 게임 시작
            MB_Ready_Start _start = FindObjectOfType(typeof(MB_Ready_Start)) as MB_Ready_Start;
            if (_start != null)
            {
                _start.Init(myStageInfo, CurrentMissionLevel.get(), CurrentEpisode.get(), CurrentStage.get());
            }

            if (Mng_Server.Instance != null)
            {
                // Calls BlockEnd at the end of the switch, as DieListener also does when closing.
                Mng_Server.Instance.BlockEnd();
            }
        }
        catch (System.Exception)
        {
        }
    }

    private void Click_BtnReadyState()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");
        if (BackButtonManager.Instance != null)
        {
            // Goes back through the back-button stack, whose top is the ReadyState entry pushed in
            // GameState.
            BackButtonManager.Instance.Click_BtnBack();
        }
    }

    private void ReadyState()
    {
        try
        {
            // In the ready view the exit button calls "Die" by name and closes the whole box.
            Btn_Exit.methodToInvoke = "Die";

            if (_Ready != null)
            {
                _Ready.SetActive(true);
            }

            if (_Start != null)
            {
                _Start.SetActive(false);
            }
        }
        catch (System.Exception)
        {
        }
    }
    #endregion

    #region [[OnUpgradeFlag
    public void OnUpgradeFlag()
    {
        // One-way flag: it can only be turned on here and is cleared only by Init.
        if (IsUpgrade_SATI_Pet == true) return;
        IsUpgrade_SATI_Pet = true;
    }
    #endregion

    //-------------[[DieListener
    public override void DieListener()
    {
        // If a tutorial finger was pending for this box, it is released once and the flag is
        // cleared.
        if (ShowFingerFlag == true)
        {
            ShowFingerFlag = false;
            if (Mng_CreateTutorialItem.Instance != null) Mng_CreateTutorialItem.Instance.NotBlockEndFinger();
        }

        if (IsUpgrade_SATI_Pet == true)
        {
            // Difficulty is recomputed only when an upgrade happened while the box was open.
            if (Mng_Stage.Instance != null) Mng_Stage.Instance.UpdateDifficultyLevel();
        }

        //-------------[[ List clear
        ClearList();

        if (Mng_Main.Instance != null)
        {
            Mng_Main.Instance.ViewSetting();
        }

        if (Mng_UIMoving.Instance != null)
        {
            // Shrinks the box back toward the point it opened from, keeping its current depth.
            Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, new Vector3(AnimPos.x, AnimPos.y, this.transform.position.z), Go_BackgroundImage);
        }

        if (Mng_Server.Instance != null)
        {
            Mng_Server.Instance.BlockEnd();
        }
    }

    //-------------[[RenewGoldAndCash
    private void RenewGoldAndCash()
    {
        if (Mng_Wallet.Instance != null)
        {
            // Sets the gold label to the current balance without the gradual update used by
            // PurchaseRefresh.
            Mng_Wallet.Instance.RenewImmediately(fnt_Gold, null);
        }
    }

    //-------------[Refresh
    public void PurchaseRefresh()
    {
        if (Mng_Wallet.Instance != null)
        {
            Mng_Wallet.Instance.RenewGoldCash(fnt_Gold, null);
        }

        // In scene index 3, a result popup may also be open, and its wallet display is refreshed
        // too.
        if (Application.loadedLevel == 3)
        {
            Popup_Result _result = FindObjectOfType(typeof(Popup_Result)) as Popup_Result;
            if (_result != null)
            {
                _result.PurchaseRefresh();
            }
        }
    }

    public void PurchaseRefreshImm()
    {
        if (Mng_Wallet.Instance != null)
        {
            Mng_Wallet.Instance.RenewImmediately(fnt_Gold, null);
        }
    }

    #region [[BatteryCountRefresh
    public void BatteryCountRefresh()
    {
        if (Mng_Fatigability.Instance != null)
        {
            Mng_Fatigability.Instance.CountRefresh(fnt_ElecCount);
        }
    }
    #endregion

    //-------------[[Open gold charging page]]
    private void OpenGoldChargingPage()
    {
        if (Mng_MessageBox.instance != null)
            Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0, 0, -85), 2, gameObject);
    }

    //-------------[[Open cash charging page]]
    private void OpenCashChargingPage()
    {
        if (Mng_MessageBox.instance != null)
            Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0, 0, -85), 3, gameObject);
    }

    public void BlockOn()
    {
        Go_Block.SetActive(true);

        PackedSprite ps = Go_Block.GetComponentInChildren<PackedSprite>();
        if (ps != null) ps.PlayAnim(0);
    }

    public void BlockOff()
    {
        Go_Block.SetActive(false);
    }

    public void ClearList()
    {
        if (ScList_Rank != null)
        {
            if (ScList_Rank.gameObject.activeInHierarchy == true)
            {
                ScList_Rank.ClearList(true);
            }
        }
    }

    #region [[_Facebook
    private void FacebookLogin()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
        if (Android_Facebook.Instance != null)
        {
            Android_Facebook.Instance.FB_LogIn();
        }
    }

    /// <summary>
    /// Blocks input and rebuilds the ranking for the stored stage; in scene index 3 the ranking is
    /// built from local data.
    /// </summary>
    public void RenewFacebookUI()
    {
        FacebookItems.SetActive(false);
        BlockOn();

        StageRecord myStageRecord = StageManager.GetStageRecord(CurrentMissionLevel.get(), CurrentEpisode.get(), CurrentStage.get());

        bool IsUsedLocalData = false;
        if (Application.loadedLevel == 3)
        {
            IsUsedLocalData = true;
        }

        RenewRank(CurrentMissionLevel.get(), CurrentEpisode.get(), CurrentStage.get(), IsUsedLocalData, myStageRecord);
    }

    public void RenewRank(int curM, int curE, int curS, bool IsUsedLocalData, StageRecord sr)
    {
        // The block from RenewFacebookUI is lifted and old entries are cleared before one of three
        // paths decides what fills the list.
        BlockOff();

        ClearList();

        if (Setting.IsUsedFacebook == true)
        {
            // Logged in: blocks again while the server fills ScList_Rank with friends' scores.
            if (Android_Facebook.Instance.FB_IsLogin() == true)
            {
                FacebookItems.SetActive(false);
                BlockOn();
                Mng_Server.Instance.GetRankAndScore(curM, curE, curS, ScList_Rank, IsUsedLocalData, true);
            }
            else
            {
                FacebookItems.SetActive(true);
                // Not logged in: shows the login items, and the reward badge only while the login
                // reward has not yet been claimed.
                if (GameData.userinfo.IsGetFBReward() == true)
                {
                    SetFacebookReward(false);
                }
                else
                {
                    SetFacebookReward(true);
                }
            }
        }
        else
        {
            // Facebook off: hides the login items and unblocks, and the server fills the list with
            // bot entries instead.
            FacebookItems.SetActive(false);
            Go_Block.SetActive(false);

            if (Mng_Server.Instance != null)
            {
                Mng_Server.Instance.RenewBot(curM, curE, curS, ScList_Rank, true);
            }
        }
    }

    public void SetFacebookReward(bool state)
    {
        Go_FacebookReward.SetActive(state);

        // activeInHierarchy stays false when a parent is inactive, so the "+10" text is written
        // only when the badge is actually visible.
        if (Go_FacebookReward.activeInHierarchy)
        {
            SpriteText fnt = Go_FacebookReward.GetComponentInChildren<SpriteText>();
            if (fnt != null)
            {
                fnt.Text = string.Format("+{0}", 10);
            }
        }
    }
    #endregion
}
