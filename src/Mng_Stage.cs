/*
 * Drives the stage map screen: it loads data into the per-episode stage buttons (the CheckStage
 * objects found in the scene), places the SATI warp indicator on the player's frontier stage, and
 * plays the stage-open and boss-open sequences after a clear. Init is the main entry and runs a
 * fixed order of steps. Stage positioning may start an opening coroutine that raises
 * tutorialStayingFlag, and the coroutine Init starts last waits for that flag to drop before
 * firing the later tutorials. Progress comes from GameData.userinfo for the active mode
 * (Setting.MissionLevel > 0 means hard), and the last played stage comes from the PlayerPrefs keys
 * currentEpisode and currentStage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mng_Stage : MonoBehaviour
{
    /// <summary>
    /// Cached scene instance. It stays null until the first Instance access finds one.
    /// </summary>
    static Mng_Stage s_Instance = null;
    public static Mng_Stage Instance
    {
        get
        {
            // The lookup is lazy. If no Mng_Stage exists in the scene, this returns null and the
            // scene is searched again on every later access.
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(Mng_Stage)) as Mng_Stage;
            }
            return s_Instance;
        }
    }
    
    public GameObject Btn_SATI;
    public GameObject Btn_MiniSATI;
    public GameObject Btn_Mission;
    
    /// <summary>
    /// The indicator is parented under the frontier stage button by StagePositionSetting and
    /// swapped with Go_PastStageIndicate during the opening sequences.
    /// </summary>
    public SkeletonAnimation Go_StageIndicate;              // 스테이지의 ㅅ자 워프 Indicate
    public SkeletonAnimation Go_PastStageIndicate;          // 이전 스테이지의 ㅅ자 워프 Indicate
    public SkeletonAnimation Go_StageSkeleton;              // 스테이지 오프 애니메이션
    public SkeletonAnimation Go_BossEffect;                 // 보스 홀로그램
    
    /// <summary>
    /// Indexed by episode number. EpisodeLoad skips an index once it is true, so each episode's
    /// CheckStages get LoadInformation at most once until InitLoadFlag resets the flags.
    /// </summary>
    bool[] IsLoaded = new bool[3];                          // T:에피소드 로드 완료, F:미로드
    
    /// <summary>
    /// Decides whether Init calls Mng_Server.SetFriendEpisodeStage. It is forced false whenever the
    /// player is not logged in, so the call repeats on every Init in that case; once logged in, it
    /// runs only on the first Init.
    /// </summary>
    bool IsLoadedMapFrield;

    /// <summary>
    /// Raised by the opening coroutines before their first yield and lowered near their end.
    /// CheckTuto_LaterThanPositioning polls it, so the later tutorials wait until the animation has
    /// finished.
    /// </summary>
    bool tutorialStayingFlag;
    
    bool InitFlag = false;

    /// <summary>
    /// Cache keyed "missionLevel_episode_stage". It is filled lazily on the first GetStarScoreLevel
    /// call.
    /// </summary>
    Dictionary<string, int> StarScoreLevelDic = new Dictionary<string, int>();

    /// <summary>
    /// Clears every episode load flag, so the next EpisodeLoad or EpisodeLoadAll reloads stage
    /// information with the current damage value.
    /// </summary>
    public void InitLoadFlag()
    {
        for (int i = 0; i < IsLoaded.Length; ++i)
        {
            IsLoaded[i] = false;
        }
    }

    public void EpisodeLoadAll()
    {
        // Calls EpisodeLoad for every value below EpisodeType.Count. Episodes that are already
        // loaded return immediately.
        for (int i = 0; i < (int)EpisodeType.Count; ++i)
        {
            EpisodeLoad(i);
        }
    }

    public void EpisodeLoad(int episode)
    {
        // Guard against reloading. An index outside IsLoaded throws here.
        if (IsLoaded[episode]) return;
        EpisodeLoadCoroutine(episode);
    }

    /// <summary>
    /// Despite the name, this runs synchronously. It reads the current damage once, marks the
    /// episode loaded before touching any CheckStage, then pushes that damage into each CheckStage
    /// whose myEpisode matches.
    /// </summary>
    void EpisodeLoadCoroutine(int episode)
    {
        if (!IsLoaded[episode]) 
        {
            float curDamage = GameData.GetCurDamage();
                
            // The flag is set before the loop, so if a LoadInformation call throws, the episode
            // still counts as loaded and is not retried until InitLoadFlag.
            IsLoaded[episode] = true;

            // All CheckStage objects in the scene are scanned, including those of other episodes;
            // only matching ones are loaded.
            var checkStages = FindObjectsOfType(typeof(CheckStage)) as CheckStage[];
            if (null != checkStages)
            {
                for (int i = 0; i < checkStages.Length; ++i)
                {
                    if ((int)checkStages[i].myEpisode == episode)
                    {
                        checkStages[i].LoadInformation(curDamage);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the star-score level for one mission level, episode and stage, or 0 when the key is
    /// absent. TryGetValue leaves result at its default of 0 on a miss.
    /// </summary>
    public int GetStarScoreLevel(int missionLevel, int episode, int stage)
    {
        // The dictionary is filled only when it is empty. If StageManager adds nothing, the fill
        // is attempted again on every call.
        if (this.StarScoreLevelDic.Count == 0)
        {
            // 처음 호출 일 때, 맵 정보 만들어 놓기.
            StageManager.SetStarScoreLevel(this.StarScoreLevelDic);
        }

        int result = 0;
        // Example: missionLevel 1, episode 2, stage 15 gives the key "1_2_15". It must match the
        // format StageManager uses when filling the dictionary.
        string key = string.Format("{0}_{1}_{2}", missionLevel, episode, stage);
        this.StarScoreLevelDic.TryGetValue(key, out result);
        return result;
    }

    /// <summary>
    /// Recomputes difficulty on every CheckStage in the scene, across all episodes, from the
    /// current damage and the player's progress in the active mode.
    /// </summary>
    public void UpdateDifficultyLevel()
    {
        float curDamage = GameData.GetCurDamage();
        int baseline = 0;

        // The baseline packs progress as episode * 100 + round. Example: cleared episode 2, round
        // 15 gives 215. Rounds must stay below 100 for this ordering to hold.
        if (Setting.MissionLevel > 0)
        {
            // Hard 기준
            baseline = GameData.userinfo.ClearHardEpisode.get() * 100 + GameData.userinfo.ClearHardRound.get();
        }
        else
        {
            // Normal 기준
            baseline = GameData.userinfo.ClearEpisode.get() * 100 + GameData.userinfo.ClearRound.get();
        }

        // Every CheckStage receives the same damage and baseline values. Each stage then compares
        // them against its own episode and stage.
        var checkStages = FindObjectsOfType(typeof(CheckStage)) as CheckStage[];
        if (null != checkStages)
        {
            for (var i = 0; i < checkStages.Length; i++) {
                checkStages[i].UpdateDifficultyLevel(curDamage, baseline);
            }
        }
    }

    /// <summary>
    /// Unity start hook. It resets the daily mission and message box stack, then sets the SATI idle
    /// loop on both warp indicators and the boss hologram idle.
    /// </summary>
    void Start()
    {
        // <!-- daily mission --
        if (null != Mng_DailyMission.Instance)
        {
            Mng_DailyMission.Instance.Initialize();
        }
        // -->

        if (null != Mng_MessageBoxStack.Instance)
        {
            Mng_MessageBoxStack.Instance.StackClear();      // 계단식 메시지 박스 초기화
        }
        
        
        // Any selected SATI type outside the six listed cases leaves state empty, so the
        // indicators keep whatever animation they already had.
        string state = string.Empty;
        int SelectedSATIType = GameData.GetSelectedSATIType();
        switch (SelectedSATIType)
        {
        case (int)SATIType.SATI_1:  state = "sati_01_idle"; break;
        case (int)SATIType.SATI_2:  state = "sati_02_idle"; break;
        case (int)SATIType.SATI_3:  state = "sati_03_idle"; break;
        case (int)SATIType.SATI_4:  state = "sati_04_idle"; break;
        case (int)SATIType.SATI_5:  state = "sati_05_idle"; break;
        case (int)SATIType.SATI_6:  state = "sati_06_idle"; break;
        }

        if (!string.IsNullOrEmpty(state))
        {
            Go_StageIndicate.state.SetAnimation(0, state, true);
            // Both indicators loop the idle at 0.6 speed. The opening sequences later set
            // Go_StageIndicate to 1 when they restore the idle.
            Go_StageIndicate.timeScale = 0.6f;

            Go_PastStageIndicate.state.SetAnimation(0, state, true);
            Go_PastStageIndicate.timeScale = 0.6f;
        }

        Go_BossEffect.state.SetAnimation(0, "Boss_Hologram_idle", true);

        Go_StageSkeleton.timeScale = 0.7f; //var
    }
    
    /// <summary>
    /// Main refresh of the map screen. The order matters: the indicator visibility
    /// (StageIndicatorSetting) and tutorial clears run before StagePositionSetting, and
    /// CheckTuto_LaterThanPositioning is started after it so that an opening coroutine has already
    /// raised tutorialStayingFlag. IsShowPopup only reaches StagePositionSetting, where it gates
    /// the message box stack on the non-animated path.
    /// </summary>
    public void Init(bool IsShowPopup)
    {
        // 페이스북 기기에서 연동되어 있다면
        if (Android_Facebook.Instance.FB_IsLogin())
        {
            // Friend markers are rebuilt only when a Facebook login exists. RenewFriendPosition
            // itself does nothing outside the map scene.
            RenewFriendPosition();
        }
        
        // <!-- 숨겨진 메뉴 --------------------------------
        if (null != Mng_LoaduserInfo.Instance)
        {
            Mng_LoaduserInfo.Instance.CheckHomeOpen();      // 홈 오픈 체크
            Mng_LoaduserInfo.Instance.CheckMiniSATIOpen();  // MiniSATI 오픈 체크
        }
        // --//
        Mng_ScrollingStage.Instance.Init();

        OpenHardModeNotiSetting();                          // 첫 하드모드 오픈 시 게임옵션 변경 유도 파티클
        NewMissionSetting();                                // 새로운 임무 온, 오프 설정
        NewCuponSetting();                                  // 새로운 쿠폰 온, 오프 설정
        NewBlueprintSetting();                              // AfterFactory 신규 블루프린트 온, 오프 설정
        
        Mng_Main.Instance.ViewSetting();                    // 레벨 및 경험치 설정
        StageIndicatorSetting();                            // Indicator 생성
        CheckTuto_FirstOfPositioning();                     // 튜토리얼 조건 체크
        StagePositionSetting(IsShowPopup);                  // 등장한 스테이지 위치 및 연출

        // Logging out resets the flag, so friend stage data is requested again on the next Init.
        if (!Android_Facebook.Instance.FB_IsLogin())
        {
            IsLoadedMapFrield = false;
        }
        
        if (false == IsLoadedMapFrield)                     // 지도 상단 프로필 이미지 생성
        {
            // 페이스북 미연동 시, 프로필 이미지 및 지도 렌더에 필요한 데이터 미리 로드
            if (Android_Facebook.Instance.FB_IsLogin())
            {
                IsLoadedMapFrield = true;
            }

            Mng_Server.Instance.SetFriendEpisodeStage();
        }

        // Started after StagePositionSetting. Any opening coroutine it started has already set
        // tutorialStayingFlag, because the flag is assigned before that coroutine's first yield.
        StartCoroutine(CheckTuto_LaterThanPositioning());
        
        if (null != Mng_CheckNotification.Instance)
        {
            Mng_CheckNotification.Instance.CheckNoti();
            Mng_CheckNotification.Instance.StartCatCheck();
        }

        // Both finger hints run last. ShowHardModeInductionFinger returns early while a tutorial
        // is active.
        ShowTutorialFingerGesture();
        ShowHardModeInductionFinger();
    }

    /// <summary>
    /// Runs the clear handling for each normal and hard tutorial step before the stage indicator
    /// moves. It is skipped entirely when the tutorial manager is absent or
    /// Setting.TUTORIAL_OFF_FLAG is set.
    /// </summary>
    void CheckTuto_FirstOfPositioning()
    {
        if (null != Mng_MainTutorial.Instance && !Setting.TUTORIAL_OFF_FLAG)
        {
            // 튜토리얼 클리어 처리
            Mng_MainTutorial.Instance.TUTO_Act1Clear();     // 튜토리얼_액트1 플래그 오프
            Mng_MainTutorial.Instance.TUTO_E1_A2Clear();    // 튜토리얼_에피소드1_액트2 클리어 처리
            Mng_MainTutorial.Instance.TUTO_E1_A3Clear();    // 튜토리얼_에피소드1_액트3 클리어 처리
            Mng_MainTutorial.Instance.TUTO_E2_A1Clear();    // 튜토리얼_에피소드2_액트1 클리어 처리
            Mng_MainTutorial.Instance.TUTO_E2_A2Clear();    // 튜토리얼_에피소드2_액트2 클리어 처리
            Mng_MainTutorial.Instance.TUTO_E2_A3Clear();    // 튜토리얼_에피소드2_액트3 클리어 처리
            Mng_MainTutorial.Instance.TUTO_E3_A1Clear();    // 튜토리얼_에피소드3_액트1 클리어 처리
            Mng_MainTutorial.Instance.TUTO_E3_A2Clear_0();  // 튜토리얼_에피소드3_액트2 클리어 처리
            Mng_MainTutorial.Instance.TUTO_E3_A3Clear();    // 튜토리얼_에피소드3_액트3 클리어 처리            

            Mng_MainTutorial.Instance.TUTO_H_E1_A1Clear();  // 튜토리얼_에피소드1_액트1 클리어 처리
            Mng_MainTutorial.Instance.TUTO_H_E1_A2Clear();  // 튜토리얼_에피소드1_액트2 클리어 처리
            Mng_MainTutorial.Instance.TUTO_H_E1_A3Clear();  // 튜토리얼_에피소드1_액트3 클리어 처리
            Mng_MainTutorial.Instance.TUTO_H_E2_A1Clear();  // 튜토리얼_에피소드2_액트1 클리어 처리
            Mng_MainTutorial.Instance.TUTO_H_E2_A2Clear();  // 튜토리얼_에피소드2_액트2 클리어 처리
            Mng_MainTutorial.Instance.TUTO_H_E2_A3Clear();  // 튜토리얼_에피소드2_액트3 클리어 처리
            Mng_MainTutorial.Instance.TUTO_H_E3_A1Clear();  // 튜토리얼_에피소드3_액트1 클리어 처리
            Mng_MainTutorial.Instance.TUTO_H_E3_A2Clear();  // 튜토리얼_에피소드3_액트2 클리어 처리
            Mng_MainTutorial.Instance.TUTO_H_E3_A3Clear();  // 튜토리얼_에피소드3_액트3 클리어 처리
        }
    }

	/// <summary>
	/// Lets other code hold or release CheckTuto_LaterThanPositioning. Setting true keeps the later
	/// tutorials waiting; setting false releases them on the next poll.
	/// </summary>
	public void TutorialStayingFlag_Force(bool state)
	{
		this.tutorialStayingFlag = state;
	}

    /// <summary>
    /// Unlocks input immediately, then polls tutorialStayingFlag once per fixed update. The
    /// tutorial calls below run only after an opening coroutine, or
    /// TutorialStayingFlag_Force(false), clears it.
    /// </summary>
    IEnumerator CheckTuto_LaterThanPositioning()
    {
		UIManager.instance.UnlockInput();
        while (true)
        {
            // If no opening sequence started, the flag is already false and the tutorials fire in
            // the same call that started this coroutine.
            if (!tutorialStayingFlag) break;                    // 튜토리얼 체크가 끝나면 해방
            yield return new WaitForFixedUpdate();
        }

		// The tutorial settings are checked again after the wait, because the tutorial manager or
		// the off flag may have changed during the animation.
		if (null != Mng_MainTutorial.Instance && !Setting.TUTORIAL_OFF_FLAG)
        {
			// 펫 사용 튜토리얼
			Mng_MainTutorial.Instance.TUTO_PetPickUp();

			// 청사진 선택 튜토리얼
			Mng_MainTutorial.Instance.TUTO_GetBlueprint();

			// 냉장고 획득 튜토리얼
			Mng_MainTutorial.Instance.TUTO_GetRefrigerator();

			// 고양이 획득 튜토리얼
			Mng_MainTutorial.Instance.TUTO_GetCat();

			// TV 획득 튜토리얼
			Mng_MainTutorial.Instance.TUTO_GetTV();

			// MiniSATI Fusion Tutorial
			Mng_MainTutorial.Instance.TUTO_MiniSATIFusion();

			// 죄수 탈출 확인 팝업
			Mng_MainTutorial.Instance.TUTO_E3_A2Clear_1();
        }
    }


    /// <summary>
    /// Each call starts a new coroutine, so repeated Init calls can queue more than one finger
    /// check.
    /// </summary>
    public void ShowTutorialFingerGesture()
    {
        StartCoroutine(Tutorial_EP1_1_FingerGesture());
    }

    /// <summary>
    /// Shows a finger on the next episode 1 stage for new normal-mode players. It waits 0.1 s first
    /// and then until no pointer is over UI, so the finger is not created on top of an open dialog.
    /// </summary>
    IEnumerator Tutorial_EP1_1_FingerGesture()
    {
        yield return new WaitForSeconds(0.1f);
        
        bool visible = false;
        // Only normal mode qualifies, with cleared episode equal to Episode1 and fewer than 2
        // rounds cleared. Example: ClearRound 1 points the finger at the episode 1 CheckStage
        // whose myStage is 1.
        if (Setting.MissionLevel <= 0) // normal
        {
		if (GameData.userinfo.ClearEpisode.get() == (int)EpisodeType.Episode1) 
		{
			if (GameData.userinfo.ClearRound.get() < 2) 
			{
				visible = true;
			}
		}
        }

        if (false == visible)
        {
            yield break;
        }

		GameObject noti = null;
		// The target is the episode 1 stage whose number equals the cleared round count. If none
		// matches, noti stays null and no finger is created.
		CheckStage[] cs = FindObjectsOfType(typeof(CheckStage)) as CheckStage[];
		for (int i = 0;i < cs.Length; ++i)
		{
            if ((int)cs[i].myEpisode == (int)EpisodeType.Episode1 
                && (int)cs[i].myStage == GameData.userinfo.ClearRound.get())
			{
				noti = cs[i].gameObject;
				break;
			}
		}

        // 잠겨있는 미션이 아닌 dialog쪽의 미션의 경우 다이얼로그가 다 그려진 후 창이 자리잡고 묵혔던 input을 풀기 때문에 해당 프레임을 뉴잡은 튜토리얼 이거나 yield를 조금만 늘려서 뉴잡은 input번호를 해방
        while (true)
        {
            // Waits one fixed update at a time while a pointer is over UI. This can wait
            // indefinitely if the pointer stays on UI.
            if (UIManager.instance.DidAnyPointerHitUI()) yield return new WaitForFixedUpdate();
            else break;
        }

		if (null != noti && null != Mng_CreateTutorialItem.Instance)
        {
            Mng_CreateTutorialItem.Instance.NotBlockCreateFinger(noti, false); // 싱글톤-튜토리얼
		}
    }

    /// <summary>
    /// Marks the hard-mode button with a new icon while GameData.tutorial.OpenHardMode is still 0
    /// or less and the progress condition holds. Game data is saved before the icon is created.
    /// </summary>
    void OpenHardModeNotiSetting()
    {
        if (GameData.tutorial.OpenHardMode <= 0)
        {
            // The condition holds for ClearEpisode 1 with ClearRound up to 10, or for any
            // ClearEpisode above Episode1.
            if ((GameData.userinfo.ClearRound.get() <= 10 && GameData.userinfo.ClearEpisode.get() == 1) 
            || GameData.userinfo.ClearEpisode.get() > (int)EpisodeType.Episode1)
            {
                GameData.SaveGameData();
                
                if (Mng_CheckNotification.Instance != null)
                {
                    Mng_CheckNotification.Instance.CreateNewIcon(Mng_ModeUI.Instance.Go_BtnHardMode, new Vector3(40, 40, -1));
                }
            }
        }
    }

    /// <summary>
    /// Points a finger at the other mode's button when that mode's frontier is no harder than the
    /// player's current stage. The finger is removed after about 8 seconds by AutoHideFinger.
    /// </summary>
    public void ShowHardModeInductionFinger()
    {
        if (Mng_MainTutorial.Instance.IsTutorial)
        {
            return;
        }

        // Very new players, with episode 0 and fewer than 3 rounds, get no hint.
        if (GameData.userinfo.ClearEpisode.get() == 0 &&
            GameData.userinfo.ClearRound.get() < 3)
        {
            return;
        }

        // No hint is shown when GameData.IsStageClear() is true.
        if (GameData.IsStageClear())
        {
            return;
        }

        var damage = GameData.GetCurDamage();
        // The current stage comes from PlayerPrefs, with Episode1 and NormalStage1 as defaults
        // when the keys are missing.
        var crrEpisode = PlayerPrefs.GetInt("currentEpisode", (int)EpisodeType.Episode1);
        var crrStage = PlayerPrefs.GetInt("currentStage", (int)StageType.NormalStage1);

        // In hard mode, the normal frontier's difficulty is compared with the current hard stage.
        // A tie (normal <= hard) still shows the hint.
        if (Setting.MissionLevel > 0)
        {
            // 현재 하드인 경우에 Normal을 유도한다.
            var normal = GameData.GetDifficultyLevel(
                damage,
                (int)DifficultyType.Normal,
                GameData.userinfo.ClearEpisode.get(),
                GameData.userinfo.ClearRound.get());

            var hard = GameData.GetDifficultyLevel(
                damage,
                (int)DifficultyType.Hard,
                crrEpisode,
                crrStage);

            if (normal <= hard)
            {
                ShowGoNormalFinger();
            }
        }
        else
        {
            // 현재 Normal인 경우에 아직 NormalEpisode 1도 클리어 못했으면 중단
            if (GameData.userinfo.ClearEpisode.get() < 1)
            {
                return;
            }

            // 현재 Normal인 경우에 Hard를 유도한다.
            var normal = GameData.GetDifficultyLevel(
                damage,
                (int)DifficultyType.Normal,
                crrEpisode,
                crrStage);

            var hard = GameData.GetDifficultyLevel(
                damage,
                (int)DifficultyType.Hard,
                GameData.userinfo.ClearHardEpisode.get(),
                GameData.userinfo.ClearHardRound.get());

            if (hard <= normal)
            {
                ShowGoHardFinger();
            }
        }
    }

    /// <summary>
    /// Shows the finger on the hard-mode button. The auto-hide timer starts even if the tutorial
    /// item manager is missing.
    /// </summary>
    void ShowGoHardFinger()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
            Mng_CreateTutorialItem.Instance.NotBlockCreateFinger(Mng_ModeUI.Instance.Go_BtnHardMode, false);
        }

        StartCoroutine(AutoHideFinger());
    }

    void ShowGoNormalFinger()
    {
        if (Mng_CreateTutorialItem.Instance != null)
        {
            Mng_CreateTutorialItem.Instance.NotBlockCreateFinger(Mng_ModeUI.Instance.Go_BtnNormalMode, false);
        }

        StartCoroutine(AutoHideFinger());
    }

    /// <summary>
    /// Counts eight 1-second waits, so the finger ends about 8 seconds after the start. hideFlag is
    /// always true after the loop. Each Show call starts its own timer, and each timer ends
    /// whatever finger is active when it fires.
    /// </summary>
    IEnumerator AutoHideFinger()
    {
        bool hideFlag = false;
        int WaitTime = 0;

        while (true)
        {
            if (WaitTime >= 8)
            {
                hideFlag = true;
                break;
            }

            yield return new WaitForSeconds(1f);
            ++WaitTime;
        }

        if (hideFlag && Mng_CreateTutorialItem.Instance != null)
        {
            Mng_CreateTutorialItem.Instance.NotBlockEndFinger();
        }
    }

    /// <summary>
    /// Reads PlayerPrefs NewMissionFlag. Only the value 1 shows the new icon on the mission button;
    /// any other value removes it. Nothing happens when the notification manager is absent.
    /// </summary>
    public void NewMissionSetting()
    {
        if (Mng_CheckNotification.Instance != null)
        {
            int MissionNoti = PlayerPrefs.GetInt("NewMissionFlag", 0);                                // 0 : OFF, 1 : ON
            
            if (MissionNoti == 1)
            {
                Mng_CheckNotification.Instance.CreateNewIcon(Btn_Mission, new Vector3(40, 40, -2));
            }
            else
            {
                Mng_CheckNotification.Instance.DestroyNewIcon(Btn_Mission);
            }
        }
    }
    
    /// <summary>
    /// Reads PlayerPrefs CuponNoti. Only the value 1 shows the new icon, which is placed on
    /// Btn_MiniSATI; any other value removes it.
    /// </summary>
    public void NewCuponSetting()
    {
        if (Mng_CheckNotification.Instance != null)
        {
            int CuponNoti = PlayerPrefs.GetInt("CuponNoti", 0);                                     // 0 : OFF, 1 : ON
            
            if (CuponNoti == 1)
            {
                Mng_CheckNotification.Instance.CreateNewIcon(Btn_MiniSATI, new Vector3(40, 40, -2));
            }
            else
            {
                Mng_CheckNotification.Instance.DestroyNewIcon(Btn_MiniSATI);
            }
        }
    }

    /// <summary>
    /// Shows a new icon on Btn_SATI when some blueprint has CurrentCount above CurrentAnimCount and
    /// the player owns no SATI of that blueprint's type. Otherwise the icon is removed.
    /// </summary>
    public void NewBlueprintSetting()
    {
        bool FindBluePrint = false;

        for (int i = 0; i < GameData.blueprint.Count; ++i)
        {
            // 255단계가 되면 사라진다.
            if (GameData.blueprint[i].CurrentCount.get() > GameData.blueprint[i].CurrentAnimCount.get())
            {
                bool have = false;

                for (int j = 0; j < GameData.satis.Count; ++j)
                {
                    // 이미 가지고 있는 경우
                    if (GameData.satis[j].Type.get() == GameData.blueprint[i].SATIType.get())
                    {
                        have = true;
                        break;
                    }
                }

                // A blueprint for an owned SATI leaves the result false and the scan continues;
                // the first unowned match ends it.
                if (have) { FindBluePrint = false; }       
                else { FindBluePrint = true; }
                
                if (true == FindBluePrint) { break; }
            }
        }

        
        if (FindBluePrint == true)
        {
            if (Mng_CheckNotification.Instance != null)
            {
                Mng_CheckNotification.Instance.CreateNewIcon(Btn_SATI, new Vector3(40, 40, -2));
            }
        }
        else
        {
            if (Mng_CheckNotification.Instance != null)
            {
                Mng_CheckNotification.Instance.DestroyNewIcon(Btn_SATI);
            }
        }
    }
    
    /// <summary>
    /// Rebuilds the friend markers on the map from the local friend list, using each friend's
    /// normal or hard progress to match the current mode.
    /// </summary>
    public void RenewFriendPosition()
    {
        if (Mng_Ranking.Instance == null)
        {
            // 지도씬에서만 사용
            return;
        }

        // Existing markers are removed first, so repeated calls do not stack markers.
        Mng_Ranking.Instance.RemoveFriendsOnMap();
        
        List<FacebookFriend> friends = Mng_Server.Instance.GetListLocalFriends();
        for (int i = 0; i < friends.Count; ++i)
        {
            string id  = friends[i].ID;
            int mode;
            int episode;
            int stage;

            // The mode index is 0 for normal and 1 for hard, matching the friend's progress fields
            // read alongside it.
            if (Setting.MissionLevel <= 0)       // normal
            {
                mode = 0;
                episode = friends[i].Normal_Episode;
                stage = friends[i].Normal_Stage;
            }
            else
            {
                mode = 1;
                episode = friends[i].Hard_Episode;
                stage = friends[i].Hard_Stage;
            }

            if (mode < 0)
            {
                mode = 0;
            }

            // Values are clamped to the map's range: episode 0 to EpisodeType.Count - 1, stage 0
            // to 29. Example: a friend at stage 35 is drawn at 29, and episode -1 is drawn at 0.
            if (episode < 0)
            {
                episode = 0;
            }

            if (stage < 0)
            {
                stage = 0;
            }

            if (mode > 1)
            {
                mode = 1;
            }

            if (episode > (int)EpisodeType.Count - 1)
            {
                episode = (int)EpisodeType.Count - 1;
            }

            if (stage > 29)
            {
                stage = 29;
            }

            if (episode >= 0 && stage >= 0)
            {
                Mng_Ranking.Instance.SetMapFriends(mode, episode, stage, id);
            }
        }
    }

    /// <summary>
    /// Shows or hides the warp indicators from the active mode's cleared episode. The boss hologram
    /// effect is always hidden first, and the opening sequences turn it back on themselves.
    /// </summary>
    public void StageIndicatorSetting()
    {
        int episode;
        int stage;

        if (Setting.MissionLevel > 0)             // Hard
        {
            episode = GameData.userinfo.ClearHardEpisode.get();
            stage = GameData.userinfo.ClearHardRound.get();
        }
        else                                    // Normal
        {
            episode = GameData.userinfo.ClearEpisode.get();
            stage = GameData.userinfo.ClearRound.get();
        }

        try
        {     
            Go_BossEffect.gameObject.SetActive(false);

            // A cleared episode equal to EpisodeType.Count means every episode is finished, so
            // there is no next stage to mark and the indicators are hidden.
            if (episode == (int)EpisodeType.Count)
            {
                // 마지막 스테이지 이므로 파티클은 숨겨준다(마지막 라운드)
                Go_StageIndicate.gameObject.SetActive(false);
                Go_PastStageIndicate.gameObject.SetActive(false);
                Go_StageSkeleton.gameObject.SetActive(false);

                if (!InitFlag)
                {
                    InitFlag = true;
                }
            }
            else
            {
                Go_StageIndicate.gameObject.SetActive(true);
                Go_PastStageIndicate.gameObject.SetActive(true);
                Go_StageSkeleton.gameObject.SetActive(true);
            }
        }
        catch
        {
        }
    }
    
    /// <summary>
    /// Attaches the indicator and the open-animation skeleton to the frontier stage for the active
    /// mode. It then either plays an opening coroutine (when Setting.MainSceneState is 3) or shows
    /// the still state and optionally starts the popup stack.
    /// </summary>
    public void StagePositionSetting(bool IsShowPopup)
    {
        int episode;
        int stage;
        bool ShowPopupFlag = false;

        if (Setting.MissionLevel > 0)             // Hard
        {
            episode = GameData.userinfo.ClearHardEpisode.get();
            stage = GameData.userinfo.ClearHardRound.get();
        }
        else                                    // Normal
        {
            episode = GameData.userinfo.ClearEpisode.get();
            stage = GameData.userinfo.ClearRound.get();
        }

        try
        {
            // When every episode is cleared, no stage is searched and the popup stack is started
            // instead.
            if (episode != (int)EpisodeType.Count)      // 모험의 끝이 아니면
            {
                var checkStages = FindObjectsOfType(typeof(CheckStage)) as CheckStage[];
                if (null != checkStages)
                {
                    for (int i=0; i<checkStages.Length; ++i)
                    {
                        var cs = checkStages[i];
                        // The frontier stage is the CheckStage whose episode and stage equal the
                        // cleared episode and round. If none matches, nothing moves and no popup
                        // flag is set.
                        if ((int)cs.myEpisode == episode
                        &&  (int)cs.myStage == stage)
                        {
                            Go_StageIndicate.transform.parent = cs.transform;
                            // The local offsets are relative to the stage button, so the indicator
                            // and skeleton follow that button wherever the scroll list places it.
                            Go_StageIndicate.transform.localPosition = new Vector3(0, -21.5f, -2);
    
                            Go_StageSkeleton.transform.parent = cs.transform;
                            Go_StageSkeleton.transform.localPosition = new Vector3(0, -25, -3);

                            // 처음 나타나는 스테이지가 보스스테이지 인지 검색
                            PlayType openPlayType = StageManager.GetPlayType(Setting.MissionLevel, (int)cs.myEpisode, (int)cs.myStage);
                            // 현재 진행한 단계
                            int tmpCurrentStage = PlayerPrefs.GetInt("currentStage", (int)StageType.NormalStage1);

                            // State 3 marks a return that should play the opening animation. Both
                            // coroutines set MainSceneState to 1 when they finish, so later Init
                            // calls take the still path.
                            if (Setting.MainSceneState == 3)    // 튜토리얼 연속 진행 시
                            {
                                bool nextActFlag = false;
                                // Stored current stages 9, 19 or 29 set nextActFlag, which makes
                                // NewStageOpenAnimation play the act door opening and scroll.
                                if (tmpCurrentStage == 9 || tmpCurrentStage == 19 || tmpCurrentStage == 29)
                                {
                                    nextActFlag = true;
                                }

                                int tmpCurrentEpisode = PlayerPrefs.GetInt("currentEpisode", (int)EpisodeType.Episode1);
                                if (null != Mng_ScrollingStage.Instance)
                                {
                                    Mng_ScrollingStage.Instance.StageScrollToItem(tmpCurrentEpisode, tmpCurrentStage);
                                }

                                // Boss and normal openings are chosen by the play type of the
                                // newly opened stage, as reported by StageManager for the current
                                // mission level.
                                if (openPlayType != PlayType.Boss)
                                {
                                    // 일반 스테이지 오픈
                                    StartCoroutine(NewStageOpenAnimation(nextActFlag));
                                }
                                else
                                {
                                    // 보스 스테이지 오픈
                                    StartCoroutine(BossStageOpenAnimation(checkStages[i]));
                                }
                            }
                            else
                            {
                                int tmpCurrentEpisode = PlayerPrefs.GetInt("currentEpisode", (int)EpisodeType.Episode1);
                                if (null != Mng_ScrollingStage.Instance)
                                {
                                    Mng_ScrollingStage.Instance.StageScrollToItem(tmpCurrentEpisode, tmpCurrentStage);
                                }

                                // On the still path, the past indicator and the open skeleton are
                                // hidden, leaving only the current indicator on the frontier
                                // stage.
                                Go_PastStageIndicate.gameObject.SetActive(false);
                                Go_StageSkeleton.gameObject.SetActive(false);

                                // For a boss frontier, the stage's BossHologramEffect child is
                                // hidden on this path. Only the first child with that name is
                                // affected.
                                if (openPlayType == PlayType.Boss)
                                {
                                    Transform[] tmpObj = checkStages[i].GetComponentsInChildren<Transform>();
                                    for (int j=0; j<tmpObj.Length; ++j)
                                    {
                                        if (tmpObj[j].name.Equals("BossHologramEffect"))
                                        {
                                            tmpObj[j].gameObject.SetActive(false);
                                            break;
                                        }
                                    }
                                }

                                // The popup stack starts only on the still path here; the animated
                                // path starts it at the end of its coroutine.
                                ShowPopupFlag = true;
                            }

                            break;
                        }
                    }
                }
            }
            else
            {
                ShowPopupFlag = true;
            }
        }
        catch
        {
            // On any exception, the past indicator and skeleton are hidden so no half-placed
            // effect remains. ShowPopupFlag keeps whatever value it had when the throw happened.
            Go_PastStageIndicate.gameObject.SetActive(false);
            Go_StageSkeleton.gameObject.SetActive(false);
        }

        // The popup stack needs all three conditions: a popup-worthy state, a caller asking for
        // popups, and a live message box manager.
        if (ShowPopupFlag && IsShowPopup && (null != Mng_MessageBoxStack.Instance))
        {
            Mng_MessageBoxStack.Instance.SetBaseStackandStart();
        }
    }

    // 일반적인 스테이지 등장
    IEnumerator NewStageOpenAnimation(bool nextActFlag)
    {
        // The snapped scroll index is captured before any scrolling, so LockerReady and
        // ActLockerOpenAnim both use the same act item.
        int snapIndex = Mng_ScrollingStage.Instance.ScList_Map.SnappedItem.Index;
        if (nextActFlag)
        {
            // actOpenFlag가 true가 되면 잠긴 에피소드문 오픈
            Mng_LoaduserInfo.Instance.LockerReady(snapIndex);
        }

        /// <summary>
        /// 보스 스테이지 마무리 핸들링
        /// </summary>
        bool bossFlag = false;
        GameObject bossEffect = null;
        // The past stage comes from PlayerPrefs and the frontier from the cleared progress, so the
        // warp animates from where the player last played to the newly opened stage.
        int pastStage = PlayerPrefs.GetInt("currentStage", (int)StageType.NormalStage1);
        int pastEpisode = PlayerPrefs.GetInt("currentEpisode", (int)EpisodeType.Episode1);
        var checkStages = FindObjectsOfType(typeof(CheckStage)) as CheckStage[];
        for (int i = 0; i < checkStages.Length; ++i)
        {
            var loadBtn = checkStages[i].GetComponent<UIButton>();
            // Every stage button is disabled during the sequence and re-enabled near the end. An
            // interruption before that point leaves them disabled.
            loadBtn.controlIsEnabled = false;

            if ((int)checkStages[i].myEpisode == pastEpisode
            && (int)checkStages[i].myStage == pastStage)
            {
                Go_PastStageIndicate.gameObject.SetActive(true);
                Go_PastStageIndicate.transform.parent = checkStages[i].transform;
                Go_PastStageIndicate.transform.localPosition = new Vector3(0, -21.5f, -2);

                // 마지막 스테이지가 보스 스테이지인지 체크
                if (pastStage == 19 || pastStage == 29)
                {
                    Transform[] tmpObj = checkStages[i].GetComponentsInChildren<Transform>();
                    for (int j = 0; j < tmpObj.Length; ++j)
                    {
                        if (tmpObj[j].name.Equals("BossHologramEffect"))
                        {
                            bossEffect = tmpObj[j].gameObject;
                            bossEffect.SetActive(false);
                            break;
                        }
                    }

                    Go_BossEffect.transform.parent = checkStages[i].transform;
                    Go_BossEffect.transform.localPosition = new Vector3(1, -27, -0.5f);
                    bossFlag = true;
                }
            }
        }

        Go_StageIndicate.gameObject.SetActive(false);           // 깜빡이는 ㅅ모양 연출 오프
        Go_StageSkeleton.gameObject.SetActive(false);           // 최종 등장 연출 오프

        Go_PastStageIndicate.gameObject.SetActive(true);        // 전진하기 전 ㅅ모양 워프 on

        // Raised before the first yield, so when StagePositionSetting returns,
        // CheckTuto_LaterThanPositioning (started later in Init) already sees it set.
        tutorialStayingFlag = true;

        // Only normal mode waits here for any running tutorial to end. If the player sits at
        // episode 1 round 0 with OpenHardMode still 0, IsTutorial is set again so the tutorial
        // flow continues after this sequence.
        if (Setting.MissionLevel == 0)                          // Normal
        {
            while (true)                                        // 튜토리얼 동작 대기
            {
                if (!Mng_MainTutorial.Instance.IsTutorial)
                {
                    if (GameData.userinfo.ClearEpisode.get() == 1 
                        && GameData.userinfo.ClearRound.get() == 0 
                        && GameData.tutorial.OpenHardMode == 0)
                    {
                        Mng_MainTutorial.Instance.IsTutorial = true;        // 튜토리얼 흐름을 이어줌
                    }
                    break;
                }

                yield return new WaitForFixedUpdate();
            }
        }

		// When no tutorial is running, this lock happens before the first yield, so during Init it
		// precedes the unlock at the start of CheckTuto_LaterThanPositioning.
		UIManager.instance.LockInput();
        yield return new WaitForSeconds(0.2f);

        // SATI ㅅ 모양 워프 되는 애니메이션 출력
        string state = string.Empty;
        int SelectedSATIType = GameData.GetSelectedSATIType();

        // The summon-back clip plays once on the past indicator; an unknown SATI type skips it but
        // the sound still plays.
        switch (SelectedSATIType)
        {
        case (int)SATIType.SATI_1:  state = "sati_01_stage_summon_back"; break;
        case (int)SATIType.SATI_2:  state = "sati_02_stage_summonback"; break;
        case (int)SATIType.SATI_3:  state = "sati_03_stage_summon_back"; break;
        case (int)SATIType.SATI_4:  state = "sati_04_stage_summon_back"; break;
        case (int)SATIType.SATI_5:  state = "sati_05_stage_summon_back"; break;
        case (int)SATIType.SATI_6:  state = "sati_06_stage_summon_back"; break;
        }

        FrequencyFunction.OneShotAudio("Sounds/UI/InSATI");

        if (!string.IsNullOrEmpty(state))
        {
            Go_PastStageIndicate.state.SetAnimation(0, state, false);
        }

        yield return new WaitForSeconds(0.5f);

        // When an act boundary was crossed, the act door opens first. This waits each fixed update
        // until Mng_LoaduserInfo reports LockerAnimCompleteFlag, then scrolls to the next act
        // before the stage opens.
        if (nextActFlag)            // 튜토리얼 연속 진행시 문 열림
        {
            if (null != Mng_LoaduserInfo.Instance)
            {
                Mng_LoaduserInfo ml = Mng_LoaduserInfo.Instance;
                ml.ActLockerOpenAnim(snapIndex);

                while (true)
                {
                    if (ml.LockerAnimCompleteFlag)
                    {
                        break;
                    }

                    yield return new WaitForFixedUpdate();
                }
            }

			yield return new WaitForSeconds(0.4f);

            if (null != Mng_ScrollingStage.Instance)
            {
                Mng_ScrollingStage.Instance.NextActionScroll();
            }

            yield return new WaitForSeconds(0.3f);

        }

        // The open skeleton is reset to unit scale because BossStageOpenAnimation scales it to
        // 1.15.
        Go_StageSkeleton.gameObject.SetActive(true);                        // 최종 등장 연출 on
        Go_StageSkeleton.transform.localScale = Vector3.one;                // var
        FrequencyFunction.OneShotAudio("Sounds/UI/lock_open");
        Go_StageSkeleton.state.SetAnimation(0, "stage_open", false);        // 최종 등장 연출 애니메이션

        // Main timing without the act door: 0.2 + 0.5 + 1.1 + 0.5 + 0.1 + 0.65 + 0.5 + 0.5 s pass
        // before the idle loop is set, about 4.05 s, then 0.24 s more before input unlocks.
        yield return new WaitForSeconds(1.1f);

        FrequencyFunction.OneShotAudio("Sounds/UI/StageOpen");

        yield return new WaitForSeconds(0.5f);
        Go_StageIndicate.gameObject.SetActive(true);            // 깜빡이는 ㅅ모양 연출 온
        Go_PastStageIndicate.gameObject.SetActive(false);       // 전진하기 전 ㅅ모양 워프 off

        // SATI ㅅ 모양 워프 되는 애니메이션 출력
        switch (SelectedSATIType)
        {
        case (int)SATIType.SATI_1:  state = "sati_01_stage_summon"; break;
        case (int)SATIType.SATI_2:  state = "sati_02_stage_summon"; break;
        case (int)SATIType.SATI_3:  state = "sati_03_stage_summon"; break;
        case (int)SATIType.SATI_4:  state = "sati_04_stage_summon"; break;
        case (int)SATIType.SATI_5:  state = "sati_05_stage_summon"; break;
        case (int)SATIType.SATI_6:  state = "sati_06_stage_summon"; break;
        }

        if (!string.IsNullOrEmpty(state))
        {
            Go_StageIndicate.state.SetAnimation(0, state, false);
        }

        yield return new WaitForSeconds(0.1f);

        // The boss hologram appears on the past stage at 0.6 speed for 0.65 s, then hides and the
        // static child hologram is turned back on.
        if (bossFlag)
        {
            Go_BossEffect.timeScale = 0.6f;
            Go_BossEffect.gameObject.SetActive(true);
			Go_BossEffect.transform.localScale = Vector3.one;
            Go_BossEffect.state.SetAnimation(0, "Boss_Hologram_appear", false);
        }

        yield return new WaitForSeconds(0.65f);

        if (bossFlag)
        {
            Go_BossEffect.gameObject.SetActive(false);
            bossEffect.SetActive(true);            
        }

        yield return new WaitForSeconds(0.5f);

        FrequencyFunction.OneShotAudio("Sounds/UI/OutSATI");

        yield return new WaitForSeconds(0.5f);
        switch (SelectedSATIType)
        {
        case (int)SATIType.SATI_1:  state = "sati_01_idle"; break;
        case (int)SATIType.SATI_2:  state = "sati_02_idle"; break;
        case (int)SATIType.SATI_3:  state = "sati_03_idle"; break;
        case (int)SATIType.SATI_4:  state = "sati_04_idle"; break;
        case (int)SATIType.SATI_5:  state = "sati_05_idle"; break;
        case (int)SATIType.SATI_6:  state = "sati_06_idle"; break;
        }

        if (!string.IsNullOrEmpty(state))
        {
            // The idle loop returns to full speed here, while Start sets it to 0.6.
            Go_StageIndicate.timeScale = 1f;
            Go_StageIndicate.state.SetAnimation(0, state, true);
        }

        for (int i = 0; i < checkStages.Length; ++i)
        {
            var loadBtn = checkStages[i].GetComponent<UIButton>();
            loadBtn.controlIsEnabled = true;
        }

        // Resets the scene state so the next Init does not replay the opening.
        Setting.MainSceneState = 1;

        ///<summary>
        ///설치 팝업이나 기타 상태등등 체크
        ///</summary>
        if (nextActFlag)
        {
            if (null != Mng_MessageBoxStack.Instance)
            {
                Mng_MessageBoxStack.Instance.AddStack(MainMenuPopUp.SocialLogin);
                Mng_MessageBoxStack.Instance.AddStack(MainMenuPopUp.AppRating);
            }
        }

        // 첫 하드모드 오픈시 메세지 창 오픈
        if (Setting.MissionLevel == 0 && GameData.userinfo.ClearEpisode.get() == 1
        && GameData.userinfo.ClearRound.get() == 0 && null != Mng_OpenAlert.Instance)
        {
            Mng_OpenAlert.Instance.OpenHardModeMessageBox();
        }

        yield return new WaitForSeconds(0.02f);
        // The flag is cleared between two short waits, which gives CheckTuto_LaterThanPositioning
        // a chance to run its tutorials before the popup stack starts.
        tutorialStayingFlag = false;                                        // 튜토리얼 체크 끝, F모드
        yield return new WaitForSeconds(0.02f);

        if (null != Mng_MessageBoxStack.Instance)
        {
            Mng_MessageBoxStack.Instance.SetBaseStackandStart();
        }
        yield return new WaitForSeconds(0.2f);
		UIManager.instance.UnlockInput();
    }

    // 보스스테이지 등장
    IEnumerator BossStageOpenAnimation(CheckStage lockStage)
    {
        // Only the first child named BossHologramEffect is hidden; this coroutine does not turn it
        // back on.
        Transform[] trans = lockStage.GetComponentsInChildren<Transform>();
        for (int i=0; i<trans.Length; ++i)
        {
            if (trans[i].name.Equals("BossHologramEffect"))
            {
                trans[i].gameObject.SetActive(false);
                break;
            }
        }
        
        Go_BossEffect.gameObject.SetActive(true);
        Go_BossEffect.transform.parent = lockStage.transform;
		Go_BossEffect.transform.localScale = Vector3.one;
        Go_BossEffect.transform.localPosition = new Vector3(1, -27, -0.5f);
        Go_BossEffect.state.SetAnimation(0, "Boss_Hologram_idle", true);

        int pastStage = PlayerPrefs.GetInt("currentStage", (int)StageType.NormalStage1);
        int pastEpisode = PlayerPrefs.GetInt("currentEpisode", (int)EpisodeType.Episode1);
        var checkStages = FindObjectsOfType(typeof(CheckStage)) as CheckStage[];
        for (int i=0; i<checkStages.Length; ++i)
        {
            var loadBtn = checkStages[i].GetComponent<UIButton>();
            loadBtn.controlIsEnabled = false;

            if ((int)checkStages[i].myEpisode == pastEpisode
            &&  (int)checkStages[i].myStage == pastStage)
            {
                Go_PastStageIndicate.gameObject.SetActive(true);
                Go_PastStageIndicate.transform.parent = checkStages[i].transform;
                Go_PastStageIndicate.transform.localPosition = new Vector3(0, -21.5f, -2);
            }
        }

        Go_StageIndicate.gameObject.SetActive(false);           // 깜빡이는 ㅅ모양 연출 오프
        Go_StageSkeleton.gameObject.SetActive(false);           // 최종 등장 연출 오프
        Go_PastStageIndicate.gameObject.SetActive(true);        // 전진하기 전 ㅅ모양 워프 on

        // Raised before the first yield, for the same reason as in NewStageOpenAnimation.
        tutorialStayingFlag = true;

        // Unlike the normal opening, this waits for any running tutorial to end in both modes.
        while (true)                                            // 튜토리얼 동작 대기
        {
                if (!Mng_MainTutorial.Instance.IsTutorial)
                {
                    break;
                }

            yield return new WaitForFixedUpdate();
        }

        UIManager.instance.LockInput();     // 입장력 막음
        yield return new WaitForSeconds(0.2f);

        // SATI ㅅ 모양 워프 되는 애니메이션 출력
        string state = string.Empty;
        int SelectedSATIType = GameData.GetSelectedSATIType();

        switch (SelectedSATIType)
        {
        case (int)SATIType.SATI_1:  state = "sati_01_stage_summon_back"; break;
        case (int)SATIType.SATI_2:  state = "sati_02_stage_summonback"; break;
        case (int)SATIType.SATI_3:  state = "sati_03_stage_summon_back"; break;
        case (int)SATIType.SATI_4:  state = "sati_04_stage_summon_back"; break;
        case (int)SATIType.SATI_5:  state = "sati_05_stage_summon_back"; break;
        case (int)SATIType.SATI_6:  state = "sati_06_stage_summon_back"; break;
        }
        
        FrequencyFunction.OneShotAudio("Sounds/UI/InSATI");
        
        if (!string.IsNullOrEmpty(state))
        {
            Go_PastStageIndicate.state.SetAnimation(0, state, false);
        }

        yield return new WaitForSeconds(0.5f);

        // The disappear clip runs at 0.6 speed, 0.5 s after the warp-back starts and 0.2 s before
        // the boss open skeleton appears.
        Go_BossEffect.timeScale = 0.6f;
        Go_BossEffect.state.SetAnimation(0, "Boss_Hologram_disappear", false);

        yield return new WaitForSeconds(0.2f);

        Go_StageSkeleton.gameObject.SetActive(true);                        // 최종 등장 연출 on
        Go_StageSkeleton.transform.localScale = Vector3.one * 1.15f;        // var
        Go_StageSkeleton.state.SetAnimation(0, "stage_open_boss", false);   // 최종 등장 연출 애니메이션

        // Main timing: 0.2 + 0.5 + 0.2 + 1 + 0.5 + 0.2 + 1.15 + 0.5 s pass before the idle loop is
        // set, about 4.25 s, then 0.24 s more before input unlocks.
        yield return new WaitForSeconds(1f);

        FrequencyFunction.OneShotAudio("Sounds/UI/StageOpen");

        yield return new WaitForSeconds(0.5f);
        Go_StageIndicate.gameObject.SetActive(true);            // 깜빡이는 ㅅ모양 연출 온
        Go_PastStageIndicate.gameObject.SetActive(false);       // 전진하기 전 ㅅ모양 워프 off
        
        // SATI ㅅ 모양 워프 되는 애니메이션 출력
        switch (SelectedSATIType)
        {
        case (int)SATIType.SATI_1:  state = "sati_01_stage_summon"; break;
        case (int)SATIType.SATI_2:  state = "sati_02_stage_summon"; break;
        case (int)SATIType.SATI_3:  state = "sati_03_stage_summon"; break;
        case (int)SATIType.SATI_4:  state = "sati_04_stage_summon"; break;
        case (int)SATIType.SATI_5:  state = "sati_05_stage_summon"; break;
        case (int)SATIType.SATI_6:  state = "sati_06_stage_summon"; break;
        }

        if (!string.IsNullOrEmpty(state))
        {
            Go_StageIndicate.state.SetAnimation(0, state, false);
        }

        yield return new WaitForSeconds(0.2f);
        // Go_BossEffect is hidden 0.2 s after the current indicator's summon clip starts.
        Go_BossEffect.gameObject.SetActive(false);

        yield return new WaitForSeconds(1.15f);

        FrequencyFunction.OneShotAudio("Sounds/UI/OutSATI");

        yield return new WaitForSeconds(0.5f);
        switch (SelectedSATIType)
        {
        case (int)SATIType.SATI_1:  state = "sati_01_idle"; break;
        case (int)SATIType.SATI_2:  state = "sati_02_idle"; break;
        case (int)SATIType.SATI_3:  state = "sati_03_idle"; break;
        case (int)SATIType.SATI_4:  state = "sati_04_idle"; break;
        case (int)SATIType.SATI_5:  state = "sati_05_idle"; break;
        case (int)SATIType.SATI_6:  state = "sati_06_idle"; break;
        }

        if (!string.IsNullOrEmpty(state))
        {
            Go_StageIndicate.timeScale = 1f;
            Go_StageIndicate.state.SetAnimation(0, state, true);
        }

        for (int i=0; i<checkStages.Length; ++i)
        {
            var loadBtn = checkStages[i].GetComponent<UIButton>();
            loadBtn.controlIsEnabled = true;
        }

        // As in the normal opening, the state returns to 1, the stage buttons are re-enabled and
        // the tutorial flag is cleared before the popup stack and input unlock.
        Setting.MainSceneState = 1;
        
        yield return new WaitForSeconds(0.02f);
        tutorialStayingFlag = false;                            // 튜토리얼 체크 끝, F모드
        yield return new WaitForSeconds(0.02f);
        
        if (null != Mng_MessageBoxStack.Instance)
        {
            Mng_MessageBoxStack.Instance.SetBaseStackandStart();
        }
        yield return new WaitForSeconds(0.2f);
        UIManager.instance.UnlockInput();   // 입장력 해방
    }

    // 스테이지 이동 이후 기본상태 SATI 지정
    public void IndicateIdleSetting()
    {
        // Resets the current indicator to the selected SATI's idle loop without touching its
        // timeScale.
        string state = string.Empty;
        int SelectedSATIType = GameData.GetSelectedSATIType();
        
        switch (SelectedSATIType)
        {
        case (int)SATIType.SATI_1:      state = "sati_01_idle"; break;
        case (int)SATIType.SATI_2:      state = "sati_02_idle"; break;
        case (int)SATIType.SATI_3:      state = "sati_03_idle"; break;
        case (int)SATIType.SATI_4:      state = "sati_04_idle"; break;
        case (int)SATIType.SATI_5:      state = "sati_05_idle"; break;
        case (int)SATIType.SATI_6:      state = "sati_06_idle"; break;
        }

        // Unlike Start, this checks Go_StageIndicate for null, and it does nothing for an unknown
        // SATI type.
        if (!string.IsNullOrEmpty(state) && Go_StageIndicate != null)
        {
            Go_StageIndicate.state.SetAnimation(0, state, true);
        }
    }
}
