/*
 * Shows the end-of-stage result popup: it settles the game's rewards and progress, then plays them
 * back as counting animations. Init reads the score, timer and health managers and computes
 * experience and gold. It caps the fruit kill counters, moves the cleared-stage frontier, applies
 * at most one level-up and writes stage, player, achievement and daily-mission records. Init then
 * calls ShowResultPopup, which builds the character, pets, title and ranking list and starts
 * RenewResultInCoroutine. That coroutine counts score, gold and experience in order, then waits on
 * the level-up popup, a first three-star reward popup and any boss cubes. OnAnimPopupResult and
 * the back-button block state are shared with the button handlers, which do nothing while the
 * sequence still runs.
 */
using UnityEngine;
using Procurios.Public;
using System.Collections;
using System.Collections.Generic;
using System;

public class Popup_Result : MonoBehaviour {
	public GameObject GO_LevelUp;
	public GameObject GO_ResultDefault;
	public GameObject[] GO_Btns;
	public GameObject Btn_Share;
	public GameObject Go_ShareObj;
	public GameObject Go_ShareReward;
	public Transform Tf_SATI;
	public PetController[] pet;
	public SpriteText Lbl_CoinSlot, Lbl_Cash, Lbl_Coin;
	public SkeletonAnimation animLevelUp, animBling, animHighScore, animHiddenMission;
	public GameObject GO_Lights;
	public PackedSprite[]	PS_Lights;
	public ProgressRenderer Prg_Userlevel;
	public SpriteText Lbl_UserLevel;
	public SpriteText Lbl_WalletCoin, Lbl_WalletGold, Lbl_WalletCash;
	public GameObject Btn_GoToNextStage;
	public SpriteText[] Lbl_StageInfo;
	public SpriteText[] Lbl_Score, Lbl_Exp, Lbl_Gold;
	public SpriteText[] Lbl_BonusGold;
	public GameObject GO_ResultClear;
	public SkeletonAnimation		skeletonClear;
	public GameObject		GO_ResultFail;
	public SkeletonAnimation		skeletonFail;
	public GameObject		GO_ResultSurvival;
	public GameObject GO_ResultPetParty;
	public GameObject GO_Rank;
	/// <summary>
	/// Set by Init only when this clear moved the progress frontier forward; GoToMain and
	/// GoToNextStage read it to pick MainSceneState 3 instead of 1.
	/// </summary>
	public bool IsNewRoundClear;
	public AudioSource				AS_BGM, AS_LevelUp;
	// BestScore Setting
	public Transform Tf_BestScoreMissionClear;
	public Transform Tf_BestScoreSurvival;
	// Rank
	public UIScrollList ScList_Rank;
	public GameObject FacebookItems;
	public GameObject Go_FacebookReward;
	public PackedSprite PS_Alarm;
	// 3star capsule
	public GameObject	UI_Reward3Capsule;
	
	public RandomCapsule Item0In3Capsule;
	public RandomCapsule Item1In3Capsule;
	
	/// <summary>
	/// True from Start until a cleared result finishes RenewResultInCoroutine; every click handler
	/// that checks it returns early while it is true, and a failed result sets it true again at the
	/// end.
	/// </summary>
	public bool			OnAnimPopupResult;
	/// <summary>
	/// Counts Spine events raised by skeletonClear, so Event can play the next score-level sound;
	/// it is never reset, so only the first three events make a sound.
	/// </summary>
	private int			TmpEventCount					= 0;
	
	/// <summary>
	/// Once true, FixedUpdate stops watching for touches; RenewResultInCoroutine sets it when the
	/// whole result sequence ends.
	/// </summary>
	private bool		OnStopTouchBoost				= false;
	/// <summary>
	/// Set on the first touch during the animation, when FixedUpdate raises Time.timeScale to 1.7
	/// to speed up the counters; it stays set until the end of the sequence.
	/// </summary>
	private bool		OnSpeedBoost					= false;
	
	/// <summary>
	/// Adds two AudioSource components at runtime: a looping result BGM that starts only when BGM
	/// is enabled in Setting, and a one-shot level-up track that ShowLevelUpPopup plays later;
	/// panLevel 0 makes both play as 2D sound.
	/// </summary>
	void InitAudio() {
		AS_BGM						= gameObject.AddComponent("AudioSource") as AudioSource;
		AS_BGM.clip					= Resources.Load("Sounds/40_Play/BGM/BGM_result", typeof(AudioClip)) as AudioClip;
		AS_BGM.panLevel				= 0.0f;
		AS_BGM.loop					= true;
		AS_BGM.volume				= 0.5f;
		AS_BGM.playOnAwake			= false;
		
		if(Setting.isBGM == true) {
			AS_BGM.Play();
		}
		
		AS_LevelUp					= gameObject.AddComponent("AudioSource") as AudioSource;
		AS_LevelUp.clip				= Resources.Load("Sounds/40_Play/UI/LevelUpBGM", typeof(AudioClip)) as AudioClip;
		AS_LevelUp.panLevel			= 0.0f;
		AS_LevelUp.loop				= false;
		AS_LevelUp.volume			= 0.5f;
		AS_LevelUp.playOnAwake		= false;
	}
	/// <summary>
	/// Silences the gameplay scene's wave BGM and the weather loop so they do not play over the
	/// result music; the wave manager is looked up by type and may be absent.
	/// </summary>
	void ClearDefault() {
		Mng_Wave sceneWave			= FindObjectOfType(typeof(Mng_Wave)) as Mng_Wave;
		
		// Stop BGM
		if(sceneWave != null){
			sceneWave.StopBGM();
		}
		Mng_Effect.instance.AS_Weather.Stop();
	}
	/// <summary>
	/// Runs once on Unity's start; marking the animation as running first keeps every button
	/// handler inert until the result sequence releases it.
	/// </summary>
	void Start(){
		
		OnAnimPopupResult = true;
		
		ClearDefault();
		
		InitAudio();
		// Hooks the clear animation's Spine events to Event, so the star animation drives the
		// score-level sounds.
		skeletonClear.state.Event		+= Event;
		
		if(Mng_Fatigability.Instance != null){
			Mng_Fatigability.Instance.AddUICount(Lbl_WalletCoin);
		}
		
		// The Facebook reward badge shows only while that reward is still uncollected, and its
		// label is set to "+10"; ShowResultPopup repeats the same check when it shows the login
		// items.
		if(GameData.userinfo.IsGetFBReward()){
			Go_FacebookReward.SetActive(false);
		}else{
			Go_FacebookReward.SetActive(true);
		}
		if(Go_FacebookReward.activeInHierarchy){
			SpriteText lbl			= Go_FacebookReward.GetComponentInChildren<SpriteText>();
			if(lbl != null){
				lbl.Text			= string.Format("+{0}", 10);
			}
		}
	}
	/// <summary>
	/// Settles the outcome of the game just played and then shows it. TmpIsClear is stored in
	/// PlayerPrefs "IsClear" (1 or 0), which SceneChange reads later to choose the next scene.
	/// </summary>
	public void Init(bool TmpIsClear){
		if(TmpIsClear){
			PlayerPrefs.SetInt("IsClear",1);
		}else{
			PlayerPrefs.SetInt("IsClear",0);
		}
		GameData.SetStageClearState(TmpIsClear);
		
		// The share panel starts closed; the share button exists only for a cleared stage, and
		// when no recording is active its click is rerouted to Click_Share, which captures a
		// screenshot instead.
		Go_ShareObj.SetActive(false);

		Go_ShareReward.SetActive(GameData.IsValidGetShareReward());
		
		if(TmpIsClear == true) {
			Btn_Share.SetActive(true);
			
			if(Setting.IsRecordingToEveryPlay == false){
				UIButton		btn		= Btn_Share.GetComponent<UIButton>();
				if(btn != null){
					btn.methodToInvoke	= "Click_Share";
				}
			}
			
		} else {
			Btn_Share.SetActive(false);
		}
		
		GameResultData resultData = new GameResultData();
		
		// Save default Info
		resultData.DefaultLevel = GameData.userinfo.Level.get();
		// Pre-game values are kept so the counters and progress bar can animate from the old
		// totals rather than from the already-updated ones.
		resultData.DefaultExp = GameData.userinfo.Exp.get();
		resultData.DefaultGold = GameData.userinfo.Gold.get();
		resultData.DefaultCash = GameData.userinfo.Cash.get();
		
		// The label shows the stored level plus one, so a stored level of 0 displays as "1".
		Lbl_UserLevel.Text = (GameData.userinfo.Level.get() + 1).ToString();
		Lbl_WalletGold.Text = GameData.userinfo.Gold.get().ToString("N0");
		Lbl_WalletCash.Text = GameData.userinfo.Cash.get().ToString("N0");
		Prg_Userlevel.SetValue(GameData.GetExpPercent(resultData.DefaultLevel, resultData.DefaultExp));
		
		int MissionLevel = GameManager.MissionLevel.get();
		int EpisodeIndex = GameManager.EpisodeIndex.get();
		int StageIndex = GameManager.StageIndex.get();
		
		// LevelUp
		int toNextLevel = GameData.GetLevelUpExp(GameData.userinfo.Level.get());
		
		// Clear State
		resultData.IsClear = TmpIsClear;
		
		// Next Stage Btn
		Btn_GoToNextStage.SetActive(false);
		
		// Survival, PetParty에서 CVModel.MissionClear를 체크하지 않도록 예외처리
		if(Mng_Wave.playType != PlayType.Survival && Mng_Wave.playType != PlayType.PetParty)
		{
			int clearedEpisodeIndex = 0;
			int clearedRoundIndex = 0;
			
			if(Setting.MissionLevel > 0)
			{
				clearedEpisodeIndex = GameData.userinfo.ClearHardEpisode.get();
				clearedRoundIndex = GameData.userinfo.ClearHardRound.get();
			}
			else
			{
				clearedEpisodeIndex = GameData.userinfo.ClearEpisode.get();
				clearedRoundIndex = GameData.userinfo.ClearRound.get();
			}
	
			if(EpisodeIndex < clearedEpisodeIndex) {	
				Btn_GoToNextStage.SetActive(true);
			} else if(EpisodeIndex == clearedEpisodeIndex && StageIndex < clearedRoundIndex) {
				Btn_GoToNextStage.SetActive(true);
			}
		}
	
		// GetTotalScore
		resultData.TotalScore = (int)Mng_Score.instance.GetTotalScore();
		
		// GetTotalExp
		float expRate = CVGoldExp.GetRewardExp(MissionLevel, EpisodeIndex, StageIndex);
		if(TmpIsClear == false){
			expRate *= CVGoldExp.FailRate;
		}
		
		float expBonusValue = 1.0f;
		
		if(TmpIsClear == true) {
			// Score Level
			int scoreLevel = Mng_Score.instance.ScoreLevel.get();
			if (scoreLevel >= 0 && scoreLevel < CVGoldExp.ExpBonus_ScoreLevel.Length) {
				expBonusValue += CVGoldExp.ExpBonus_ScoreLevel[scoreLevel];
			}
			
			// Remained health
			float healthRate = Mng_Earth.instance.CurrentHealth / Mng_Earth.instance.MaxHealth;
			expBonusValue += CVGoldExp.ExpBonus_Shield * healthRate;
		}
		
		// Combo
		expBonusValue += (Mng_Score.instance.BestCombo.get() * CVGoldExp.ExpBonus_BestCombo);
		
		// The cast to int truncates, so 149.9 becomes 149.
		resultData.GetTotalExp = ( (int)(expRate * expBonusValue) );
		
		// GetGold
		resultData.GetGold = (int)Mng_Score.instance.GettingSeed + (int)Mng_Score.instance.GettingBonusSeed;
		// Bonus gold
		resultData.GetBonusGold = 0;
		if (Mng_Score.instance.GoldBonusRateEndGame > 0){
			int prevGold = resultData.GetGold;
			resultData.GetBonusGold += (int)(prevGold * Mng_Score.instance.GoldBonusRateEndGame);
		}
		// Do NOT reward when played for tutorial
		if(MissionLevel == 0 && EpisodeIndex == 0 && StageIndex == 0 || (MissionLevel == 0 && EpisodeIndex == 0 && StageIndex == 2) || (MissionLevel == 0 && EpisodeIndex == 0 && StageIndex == 4)){
			resultData.GetGold = 0;
			resultData.GetBonusGold = 0;
			if(GameData.userinfo.Level.get() > 3){
				resultData.GetTotalExp = 0;
			}
		}
		
		// Exp Add
		GameData.userinfo.Exp.Add(resultData.GetTotalExp);
		// Gold Add
		if(Mng_Wallet.Instance != null){
			// The wallet gets base plus bonus gold only when a wallet manager exists; the gold
			// counter animation later reads the new wallet total.
			Mng_Wallet.Instance.GetGold(resultData.GetGold + resultData.GetBonusGold);
			KochavaManager.CheckKochava_GetGold("Game Result", resultData.GetGold + resultData.GetBonusGold);
		}
		
		// Juice 횟수 제한 검토 // result popup에서 누적 수치 갱신하는 부분
		if((GameData.userinfo.KillAppleCount.get() + Mng_Score.instance.Apple_JuiceCount) > CV.GetJuiceMaxCountForLevel(JuiceType.Apple, GameData.userinfo.BottleLevel_Apple.get())){
			GameData.userinfo.KillAppleCount.set(CV.GetJuiceMaxCountForLevel(JuiceType.Apple, GameData.userinfo.BottleLevel_Apple.get()));
		}
		else{
			GameData.userinfo.KillAppleCount.Add(Mng_Score.instance.Apple_JuiceCount);
		}
		
		if((GameData.userinfo.KillBigAppleCount.get() + Mng_Score.instance.AppleHard_JuiceCount) > CV.GetJuiceMaxCountForLevel(JuiceType.BigApple, GameData.userinfo.BottleLevel_BigApple.get())){
			GameData.userinfo.KillBigAppleCount.set(CV.GetJuiceMaxCountForLevel(JuiceType.BigApple, GameData.userinfo.BottleLevel_BigApple.get()));
		}
		else{
			GameData.userinfo.KillBigAppleCount.Add(Mng_Score.instance.AppleHard_JuiceCount);
		}
		
		
		if((GameData.userinfo.KillOrangeCount.get() + Mng_Score.instance.Orange_JuiceCount) > CV.GetJuiceMaxCountForLevel(JuiceType.Orange, GameData.userinfo.BottleLevel_Orange.get())){
			GameData.userinfo.KillOrangeCount.set(CV.GetJuiceMaxCountForLevel(JuiceType.Orange, GameData.userinfo.BottleLevel_Orange.get()));
		}
		else{
			GameData.userinfo.KillOrangeCount.Add(Mng_Score.instance.Orange_JuiceCount);
		}
		
		
		if((GameData.userinfo.KillPineappleCount.get() + Mng_Score.instance.Pineapple_JuiceCount) > CV.GetJuiceMaxCountForLevel(JuiceType.Pineapple, GameData.userinfo.BottleLevel_Pineapple.get())){
			GameData.userinfo.KillPineappleCount.set(CV.GetJuiceMaxCountForLevel(JuiceType.Pineapple, GameData.userinfo.BottleLevel_Pineapple.get()));
		}
		else{
			GameData.userinfo.KillPineappleCount.Add(Mng_Score.instance.Pineapple_JuiceCount);
		}
		
		if((GameData.userinfo.KillStrawberryCount.get() + Mng_Score.instance.Strawberry_JuiceCount) > CV.GetJuiceMaxCountForLevel(JuiceType.Strawberry, GameData.userinfo.BottleLevel_Strawberry.get())){
			GameData.userinfo.KillStrawberryCount.set(CV.GetJuiceMaxCountForLevel(JuiceType.Strawberry, GameData.userinfo.BottleLevel_Strawberry.get()));
		}
		else{
			GameData.userinfo.KillStrawberryCount.Add(Mng_Score.instance.Strawberry_JuiceCount);
		}
		
		if((GameData.userinfo.KillWatermelonCount.get() + Mng_Score.instance.Watermelon_JuiceCount) > CV.GetJuiceMaxCountForLevel(JuiceType.Watermelon, GameData.userinfo.BottleLevel_Watermelon.get())){
			GameData.userinfo.KillWatermelonCount.set(CV.GetJuiceMaxCountForLevel(JuiceType.Watermelon, GameData.userinfo.BottleLevel_Watermelon.get()));
		}
		else{
			GameData.userinfo.KillWatermelonCount.Add(Mng_Score.instance.Watermelon_JuiceCount);
		}
		
		if((GameData.userinfo.KillPeachCount.get() + Mng_Score.instance.Peach_JuiceCount) > CV.GetJuiceMaxCountForLevel(JuiceType.Peach, GameData.userinfo.BottleLevel_Peach.get())){
			GameData.userinfo.KillPeachCount.set(CV.GetJuiceMaxCountForLevel(JuiceType.Peach, GameData.userinfo.BottleLevel_Peach.get()));
		}
		else{
			GameData.userinfo.KillPeachCount.Add(Mng_Score.instance.Peach_JuiceCount);
		}
		
		if((GameData.userinfo.KillPearCount.get() + Mng_Score.instance.Pear_JuiceCount) > CV.GetJuiceMaxCountForLevel(JuiceType.Pear, GameData.userinfo.BottleLevel_Pear.get())){
			GameData.userinfo.KillPearCount.set(CV.GetJuiceMaxCountForLevel(JuiceType.Pear, GameData.userinfo.BottleLevel_Pear.get()));
		}
		else{
			GameData.userinfo.KillPearCount.Add(Mng_Score.instance.Pear_JuiceCount);
		}
		
		if((GameData.userinfo.KillBananaCount.get() + Mng_Score.instance.Banana_JuiceCount) > CV.GetJuiceMaxCountForLevel(JuiceType.Banana, GameData.userinfo.BottleLevel_Banana.get())){
			GameData.userinfo.KillBananaCount.set(CV.GetJuiceMaxCountForLevel(JuiceType.Banana, GameData.userinfo.BottleLevel_Banana.get()));
		}
		else{
			GameData.userinfo.KillBananaCount.Add(Mng_Score.instance.Banana_JuiceCount);
		}

		
		
		
		// Survival, PetParty Mission은 GameData를 바꿀 필요가 없으므로 체크에서 제외한다.
		if(resultData.IsClear == true && Mng_Wave.playType != PlayType.Survival && Mng_Wave.playType != PlayType.PetParty)
		{
			int clearedEpisodeIndex = 0;
			int clearedRoundIndex = 0;
			
			if(Setting.MissionLevel > 0)
			{
				clearedEpisodeIndex = GameData.userinfo.ClearHardEpisode.get();
				clearedRoundIndex = GameData.userinfo.ClearHardRound.get();
			}
			else
			{
				clearedEpisodeIndex = GameData.userinfo.ClearEpisode.get();
				clearedRoundIndex = GameData.userinfo.ClearRound.get();
			}
			
			// 현재 에피소드에서 최종 스테이지
			if(StageIndex == clearedRoundIndex && EpisodeIndex == clearedEpisodeIndex){
				if(Mng_GCAchievement.Instance != null){
					Mng_GCAchievement.Instance.CheckClearEpisode();
				}
				
				// NextStage GameObject SetActive
				Btn_GoToNextStage.SetActive(true);
				
					// 현재 라운드 추가
					if(Setting.MissionLevel > 0)
					{
						GameData.userinfo.ClearHardRound.Add(1);
					}
					else
					{
						GameData.userinfo.ClearRound.Add(1);
					}
					
					// 다음 번호 적용
					clearedRoundIndex++;
					
					// New round clear
					IsNewRoundClear = true;
					
					// 마지막 스테이지 였다면
					bool bNextEpisode = false;
					// When the new round number reaches 30 in episodes 0 to 2, the frontier moves
					// to round 0 of the next episode. For example, clearing round 29 of episode 0
					// gives round 30, so the stored values become episode 1, round 0.
					if(clearedEpisodeIndex == 0 && clearedRoundIndex == 30) {
						bNextEpisode = true;
					} else if(clearedEpisodeIndex == 1 && clearedRoundIndex == 30) {
						bNextEpisode = true;
					} else if(clearedEpisodeIndex == 2 && clearedRoundIndex == 30) {
						bNextEpisode = true;
					}
					
					if(bNextEpisode == true) {
						if(Setting.MissionLevel > 0)
						{
							GameData.userinfo.ClearHardEpisode.Add(1);
							GameData.userinfo.ClearHardRound.set(0);
						}
						else
						{
							GameData.userinfo.ClearEpisode.Add(1);
							GameData.userinfo.ClearRound.set(0);
						}
					}
					
					// Passes the updated frontier to the server manager's SaveData.
					if(Mng_Server.Instance != null){
						Mng_Server.Instance.SaveData(false);
					}
			} // End. (StageIndex == GameData.userinfo.ClearRound.get())
		} // End. (resultData.IsClear == true)
		
		// 플레이중 LevelUp했다면
		if(GameData.userinfo.Exp.get() >= toNextLevel) {
			// Save ExtraExp
			GameData.userinfo.Exp.set(GameData.userinfo.Exp.get() - toNextLevel);
			if(GameData.userinfo.Exp.get() <= 0) {
				GameData.userinfo.Exp.set(0);
			}
			
			// Level.image
			int TmpLevel = GameData.userinfo.Level.get();
			GameData.userinfo.Level.Add(1);
			
			// Rewards are looked up with the level held before the increment, and the wallet and
			// its labels are updated immediately.
			resultData.LevelUpCoinSlot	= (int)CVLevel.LevelUpCoinSlotD;
			resultData.LevelUpGold = FrequencyFunction.GetValueInArray(TmpLevel, CVGoldExp.ExpUserLevelUpRewardGold);
			resultData.LevelUpCash = FrequencyFunction.GetValueInArray(TmpLevel, CVGoldExp.ExpUserLevelUpRewardCash);
			if(Mng_Wallet.Instance != null){
				Mng_Wallet.Instance.GetGold(resultData.LevelUpGold);
				Mng_Wallet.Instance.GetCash(resultData.LevelUpCash);
				KochavaManager.CheckKochava_GetGold("Level up reward", resultData.LevelUpGold);
				KochavaManager.CheckKochava_GetCash("Level up reward", resultData.LevelUpCash);
				PurchaseRefresh();
			}
		
			// Levelling up refills the fatigue meter, which is why the level-up popup shows "Max"
			// for coins.
			if(Mng_Fatigability.Instance != null){
				Mng_Fatigability.Instance.FullChargedFatigability();
			}
			
			resultData.IsLevelUp = true;
		}
		
		// Get score text
		StageRecord sr = StageManager.GetStageRecord(MissionLevel, EpisodeIndex, StageIndex);
		resultData.HighScore = sr.GetBestScore();
		resultData.DefaultScoreLevel = sr.ScoreLevel;
		resultData.DefaultClearHiddenMission = sr.ClearHiddenMission;
		resultData.stageInfo = StageManager.GetStageInfo(MissionLevel, EpisodeIndex, StageIndex);
		
		// Game complete.
		sr.AddPlayResult(resultData.IsClear, resultData.TotalScore, resultData.GetGold + resultData.GetBonusGold, resultData.stageInfo);
		StageManager.SetStageRecord(sr);

		// Save RealScore in DescendingOrder
		Mng_Score.instance.records.BestScore = resultData.TotalScore;
		Mng_Score.instance.records.BestCombo = Mng_Score.instance.BestCombo.get();
		Mng_Score.instance.records.BestDanger = (int)(Mng_Score.instance.DangerScore / CVLevel.DangerScore);
		Mng_Score.instance.records.BestGetGold = resultData.GetGold + resultData.GetBonusGold;
		
		// Elapsed play time is measured from the timer's start mark to now.
		Mng_Score.instance.records.AvgPlayTime = Time.time-Mng_Timer.StartTime;
		Mng_Score.instance.records.CountGetGold = (uint)(resultData.GetGold + resultData.GetBonusGold);

		
		PlayerRecord record = RecordManager.GetRecord();

		// Server의 Record에 플레이 결과를 Apply	
		if(Mng_Server.Instance != null){
			record.ApplyGameResult(Mng_Score.instance.records);
			RecordManager.SetRecord(record);
			
			if(Mng_GCAchievement.Instance != null){
				Mng_GCAchievement.Instance.IncreaseValue(AchievementType.CountIceEnemies, Mng_Score.instance.CountIceEnemies.get());
				Mng_GCAchievement.Instance.IncreaseValue(AchievementType.CountShaker, Mng_Score.instance.CountShaker.get());
				Mng_GCAchievement.Instance.RenewMaxValue(AchievementType.MaxCombo, Mng_Score.instance.BestCombo.get());
				Mng_GCAchievement.Instance.IncreaseValue(AchievementType.CountKillStarFruit, Mng_Score.instance.CountKillStarFruit.get());
				Mng_GCAchievement.Instance.IncreaseValue(AchievementType.CountKillBoss, Mng_Score.instance.CountKillBoss.get());
				Mng_GCAchievement.Instance.IncreaseValue(AchievementType.CountKillEnemies, Mng_Score.instance.CountKillEnemies.get());
				Mng_GCAchievement.Instance.IncreaseValue(AchievementType.CountFever, Mng_Score.instance.CountFever.get());
				Mng_GCAchievement.Instance.SaveAchievement();
			}
			
			// Kill counts per fruit, drop ship, boss and star fruit are passed to AddValue, while
			// single-game bests such as combos go through CompleteValue.
			if(Mng_DailyMission.Instance != null){
				// A에 포함된 미션
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_Apple, (int)Mng_Score.instance.records.KillCount_Apple);
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_BigApple, (int)Mng_Score.instance.records.KillCount_AppleHard);
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_Pear, (int)Mng_Score.instance.records.KillCount_Pear);
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_Orange, (int)Mng_Score.instance.records.KillCount_Orange);
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_Strawberry, (int)Mng_Score.instance.records.KillCount_Strawberry);
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_Pineapple, (int)Mng_Score.instance.records.KillCount_Pineapple);
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_Watermelon, (int)Mng_Score.instance.records.KillCount_Watermelon);
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_Banana, (int)Mng_Score.instance.records.KillCount_Banana);
				
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_AppleShip, (int)Mng_Score.instance.records.KillCount_DropShip_Apple);
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_OrangeShip, (int)Mng_Score.instance.records.KillCount_DropShip_Orange);
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_StrawberryShip, (int)Mng_Score.instance.records.KillCount_DropShip_Strawberry);
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_PineappleShip, (int)Mng_Score.instance.records.KillCount_DropShip_Pineapple);
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_WatermelonShip, (int)Mng_Score.instance.records.KillCount_DropShip_Watermelon);
				
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_AppleBoss, (int)Mng_Score.instance.records.KillCount_Boss_Apple);
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_OrangeBoss, (int)Mng_Score.instance.records.KillCount_Boss_Orange);
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_StrawberryBoss, (int)Mng_Score.instance.records.KillCount_Boss_Strawberry);
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_PineappleBoss, (int)Mng_Score.instance.records.KillCount_Boss_Pineapple);
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_WatermelonBoss, (int)Mng_Score.instance.records.KillCount_Boss_Watermelon);
				
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_BigAppleBoss, (int)Mng_Score.instance.records.KillCount_Boss_AppleHard);
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_PearBoss, (int)Mng_Score.instance.records.KillCount_Boss_Pear);
				
				
				Mng_DailyMission.Instance.AddValue(MissionKind.A_1_EnemiesKill_StarFruits, (int)Mng_Score.instance.records.KillCount_StarFruit);
				
				Mng_DailyMission.Instance.CompleteValue(MissionKind.A_2_OneGameCombo, Mng_Score.instance.BestCombo.get());
				Mng_DailyMission.Instance.CompleteValue(MissionKind.A_2_OneShotCombo, Mng_Score.instance.BestComboInOneShot.get());
			}
			GameData.SaveGameData();
		}
		
		// Show Popup
		ShowResultPopup(resultData);
	}
	
	/// <summary>
	/// Builds the visible result screen from the settled GameResultData and starts the counting
	/// coroutine. The level-up panel is hidden here, which RenewResultInCoroutine relies on when it
	/// waits for that panel to close.
	/// </summary>
	public void ShowResultPopup(GameResultData resultData) {
		GO_LevelUp.SetActive(false);
		GO_ResultDefault.SetActive(true);
		
		// SATI
		int TmpSlected = Mng_Controller.SelectedSATIType.get();
		// Loads the SATI prefab whose name ends in the selected type number, parents it under the
		// anchor and gives it this popup's layer so the popup's camera renders it.
		SkeletonSATI obj_SATI = (SkeletonSATI) Instantiate(Resources.Load("Prefabs/40_Play/SATIs/SATI" + TmpSlected, typeof(SkeletonSATI)), Tf_SATI.position, Quaternion.identity);
		obj_SATI.transform.parent = Tf_SATI;
		obj_SATI.transform.localPosition = new Vector3(0, 0, -2);
		obj_SATI.transform.localScale = Vector3.one;
		obj_SATI.Idle();
		
		obj_SATI.gameObject.layer = gameObject.layer;
		
		// Each popup pet slot gets the AI pet whose SlotIndex matches it; pets with a negative
		// slot index are skipped.
		AIPet[] TmpPet	= SATIController.instance.aiPets;
		if(TmpPet != null && TmpPet.Length > 0){
			for(int i = 0; i < pet.Length; i++){
				for(int j = 0; j < TmpPet.Length; j++){
					int PetSlotIndex = TmpPet[j].SlotIndex;
					if(PetSlotIndex >= 0 && i == PetSlotIndex){
						Pet savePet = TmpPet[j].pet;
						pet[i].CreatePet(PetSlotIndex, savePet.Type.get(), -1);
					}
				}
			}
		}
		
		// Hide All
		GO_ResultClear.SetActive(false);
		GO_ResultFail.SetActive(false);
		GO_ResultSurvival.SetActive(false);
		GO_ResultPetParty.SetActive(false);
		
		// Show Title
		string txtTitle = string.Empty;
		// Survival and PetParty always show as cleared, use their own title and panel, and move
		// the high-score animation to the survival anchor.
		if(Mng_Wave.playType == PlayType.Survival) {
			resultData.IsClear = true;
			txtTitle = Localization.instance.Get("Result_SurvivalTitle" + GameManager.EpisodeIndex.get());
			GO_ResultSurvival.SetActive(true);
			
			animHighScore.transform.parent = Tf_BestScoreSurvival;
			animHighScore.transform.localPosition = Vector3.zero;
			animHighScore.transform.localScale = Vector3.one;
		}else if(Mng_Wave.playType == PlayType.PetParty) {
			resultData.IsClear = true;
			txtTitle = string.Format(Localization.instance.Get("Format_StagePetParty"), (GameManager.EpisodeIndex.get()+1).ToString());
			GO_ResultPetParty.SetActive(true);
			
			animHighScore.transform.parent = Tf_BestScoreSurvival;
			animHighScore.transform.localPosition = Vector3.zero;
			animHighScore.transform.localScale = Vector3.one;
		} else {
			// A normal mission uses the mission anchor and an "episode-stage" title, both shown
			// one-based.
			animHighScore.transform.parent = Tf_BestScoreMissionClear;
			animHighScore.transform.localPosition = Vector3.zero;
			animHighScore.transform.localScale = Vector3.one;
			txtTitle = string.Format(Localization.instance.Get("Format_StageNormal"), (GameManager.EpisodeIndex.get()+1).ToString(), (GameManager.StageIndex.get()+1).ToString());
			// Show State
			if(resultData.IsClear == true) {
				// Anim Congratulate
				Instantiate(Resources.Load("Prefabs/40_Play/UI/Congratulate"), new Vector3(0.0f, Screen.height * 0.6f, 0), Quaternion.identity);
				
				// Show //
				GO_ResultClear.SetActive(true);
				
				string animName = string.Empty;
				// The star animation follows the score level 0 to 3; any other value leaves the
				// name empty. Its Spine events call Event for the star sounds.
				switch(Mng_Score.instance.ScoreLevel.get()) {
				case 0:
					animName = "star_00";
					break;
				case 1:
					animName = "star_01";
					break;
				case 2:
					animName = "star_02";
					break;
				case 3:
					animName = "star_03";
					break;
				}
				skeletonClear.state.ClearTracks();
				skeletonClear.state.SetAnimation(0, animName, false);
				
				
			} else {
				// Set Active
				GO_ResultFail.SetActive(true);
				// The fail animation plays its start clip once and then loops the idle clip.
				skeletonFail.state.ClearTracks();
				skeletonFail.state.SetAnimation(0, "stage_failed_start", false);
				skeletonFail.state.AddAnimation(0, "stage_failed_idle", true, 0);
			}
		}
		// View Title
		for(int i=0; i<Lbl_StageInfo.Length; i++){
			Lbl_StageInfo[i].Text = txtTitle;
		}
		
		// Rank Popup에서 활성화하는 GameObject 이므로 result popup에서는 기본 setting
		if(GO_ResultClear.activeInHierarchy || GO_ResultFail.activeInHierarchy || GO_ResultSurvival.activeInHierarchy || GO_ResultPetParty.activeInHierarchy){
			GO_Rank.SetActive(true);
			

			int TmpMissionLevel	= GameManager.MissionLevel.get();
			int TmpEpisodeIndex	= GameManager.EpisodeIndex.get();
			int TmpStageIndex		= GameManager.StageIndex.get();
			
			// When Facebook is used and the player is logged in, the login items are hidden. If
			// this score beats the previous best, the cached local ranking JSON is parsed into
			// Rankers and stored again, and the server request is told not to fetch the local
			// ranking.
			if(Setting.IsUsedFacebook)
			{
				// Login 상태면
				if(Android_Facebook.Instance != null && Android_Facebook.Instance.FB_IsLogin()){
					// facebook friends
					// FacebookItems 를 꺼주어야 한다.
					if(FacebookItems.activeInHierarchy){
						FacebookItems.SetActive(false);
					}
					
					if(Mng_Ranking.Instance != null){
						bool isGetLocalRanking = true;
						
						// 시간절약문제. 고정값으로 변경
							if(resultData.TotalScore > resultData.HighScore){
								isGetLocalRanking = false;
								
								// Local Rank
								if(Mng_Ranking.Instance != null 
									&& Mng_Ranking.Instance.CheckedLocalData(TmpMissionLevel, TmpEpisodeIndex, TmpStageIndex)){

									int TmpIndex = Mng_Ranking.Instance.GetLocalRankingIndex(TmpMissionLevel, TmpEpisodeIndex, TmpStageIndex);
									if(TmpIndex >= 0){
										// rankInfo 
										string rankInfo		= (string)Mng_Ranking.Instance.localRanking[TmpIndex].RankInfoJSON;
										// The JSON holds a "LocalRank" array whose entries carry
										// "Rank", "Score", "Name" and "ID".
										Hashtable hash		= Procurios.Public.JSON.JsonDecode(rankInfo) as Hashtable;
										List<Ranker> TmpList	= new List<Ranker>();
										
										ArrayList arr		= (ArrayList)hash["LocalRank"];
										if(arr != null && arr.Count > 0){
											for(int i=0; i < arr.Count; i++){
												Hashtable JSONData	= (Hashtable)arr[i];
												if(JSONData != null){
													Ranker rankervo	= new Ranker();
													rankervo.Rank	= Convert.ToInt32(JSONData["Rank"]);
													rankervo.Score	= Convert.ToInt32(JSONData["Score"]);
													rankervo.nickName	= JSONData["Name"].ToString();
													rankervo.userId	= JSONData["ID"].ToString();
													TmpList.Add(rankervo);
												}
											}
										}
										
										// Local Rank list갱신
										Mng_Ranking.Instance.PutInLocalRankList(TmpMissionLevel, TmpEpisodeIndex, TmpStageIndex, TmpList);
									}
								}
							}
						
						if(Mng_Server.Instance != null){
							// isGetLocalRanking stays true unless the local list was refreshed
							// just above.
							Mng_Server.Instance.GetRankAndScore(TmpMissionLevel, TmpEpisodeIndex, TmpStageIndex, ScList_Rank, isGetLocalRanking);
						}
					}
				}
				else{
					// 로그인 안되었을 때 활성화 상태가 아니면
					if(FacebookItems.activeInHierarchy == false){
						// Login popup
						FacebookItems.SetActive(true);
						
						// Handle Boolean & active
						if(GameData.userinfo.IsGetFBReward()){
							Go_FacebookReward.SetActive(false);
						}else{
							Go_FacebookReward.SetActive(true);
						}
						if(Go_FacebookReward.activeInHierarchy){
							SpriteText lbl			= Go_FacebookReward.GetComponentInChildren<SpriteText>();
							if(lbl != null){
								lbl.Text			= string.Format("+{0}", 10);
							}
						}
					}
				}
			}else{
				// FacebookItems 를 꺼주어야 한다.
				FacebookItems.SetActive(false);

				
				StageRecord sr = StageManager.GetStageRecord(TmpMissionLevel, TmpEpisodeIndex, TmpStageIndex);
				
				List<RankerInfo> listRecord = sr.GetLocalRankList();
				if(Mng_Ranking.Instance != null){
					for(int i = 0; i < listRecord.Count; i++) {
						Mng_Ranking.Instance.RankBotInfo(i, listRecord[i].Name, listRecord[i].Score, ScList_Rank);
					}
				}
			}
		}else{
			GO_Rank.SetActive(false);
		}
		StartCoroutine(RenewResultInCoroutine(resultData));
	}
	
	/// <summary>
	/// Called for each Spine event of the clear animation; the running count picks ScoreLevel0, 1
	/// or 2, and later events play nothing.
	/// </summary>
	public void Event (Spine.AnimationState state, int trackIndex, Spine.Event e) {
		switch(TmpEventCount) {
		case 0:
			Mng_Audios.instance.OneShotAudio("Sounds/40_Play/UI/ScoreLevel0", false);
			break;
		case 1:
			Mng_Audios.instance.OneShotAudio("Sounds/40_Play/UI/ScoreLevel1", false);
			break;
		case 2:
			Mng_Audios.instance.OneShotAudio("Sounds/40_Play/UI/ScoreLevel2", false);
			break;
		}
		++TmpEventCount;
	}
		
	/// <summary>
	/// Plays the result back in order: score (clear only), high-score badge, gold, experience with
	/// an optional level-up popup, then on a clear the star missions, the first three-star reward
	/// and boss cubes. It ends by setting the back-button target and releasing the buttons. The
	/// back button is blocked during each counting phase and unblocked while a popup needs input.
	/// </summary>
	IEnumerator RenewResultInCoroutine(GameResultData resultData) {
		float TmpScore = 0, TmpExp = 0, TmpGold = 0;
		
		animHighScore.gameObject.SetActive(false);
		
		for(int i = 0; i < Lbl_Score.Length; i++){
			Lbl_Score[i].Text = "0";
		}
		for(int i = 0; i < Lbl_Exp.Length; i++){
			Lbl_Exp[i].Text = "0";
		}
		for(int i = 0; i < Lbl_Gold.Length; i++){
			Lbl_Gold[i].Text = "0";
		}

		// Each speed is twice its target per second, so every counter takes about half a second of
		// game time whatever its size. A score of 10,000 counts at 20,000 per second.
		float SpeedScore = resultData.TotalScore / 1.0f * 2;
		float SpeedExp = resultData.GetTotalExp / 1.0f * 2;
		float SpeedGold = resultData.GetGold / 1.0f * 2;
		
		if(BackButtonManager.Instance != null){
			BackButtonManager.Instance.SetBlockState(true);
		}
		
		// Show Score
		if(resultData.IsClear) {
			if(SpeedScore > 0) {
				float AudioTimeDelta = 0;
				
				while(true) {
					TmpScore += SpeedScore * Time.deltaTime;
					// Clamping makes the value exactly equal the target, which the equality check
					// below needs to leave the loop.
					if(TmpScore >= resultData.TotalScore) {
						TmpScore = resultData.TotalScore;
					}
					
					for(int i = 0; i < Lbl_Score.Length; i++){
						Lbl_Score[i].Text = TmpScore.ToString("N0");
					}

					if(TmpScore == resultData.TotalScore) {
						break;
					}
					
					// Advances by twenty times the frame time, so a tick sound plays about every
					// 0.05 seconds while counting.
					AudioTimeDelta += Time.deltaTime * 20;
					if(AudioTimeDelta >= 1) {
						AudioTimeDelta = 0.0f;
						Mng_Audios.instance.OneShotAudio("Sounds/40_Play/UI/ScoreUp", true);
					}
					
					yield return new WaitForFixedUpdate();
				}
				
				Mng_Audios.instance.OneShotAudio("Sounds/40_Play/UI/ScoreEnd", false);

				yield return new WaitForSeconds(0.5f);
			}
			
			// ShowHighScore
			if(resultData.TotalScore > resultData.HighScore) {
				Mng_Audios.instance.OneShotAudio("Sounds/40_Play/UI/HighScore", false);

				animHighScore.gameObject.SetActive(true);
				animHighScore.state.ClearTracks();	
				animHighScore.state.SetAnimation(0, "high_score", false);
			}
		}
		
		// Show Gold
		if(SpeedGold > 0) {
			float AudioTimeDelta = 0;
			
			while(true) {	
				TmpGold += SpeedGold * Time.deltaTime;
				if(TmpGold >= resultData.GetGold) {
					TmpGold = resultData.GetGold;
				}
				
				for(int i = 0; i < Lbl_Gold.Length; i++){
					Lbl_Gold[i].Text = TmpGold.ToString("N0");
				}
				Lbl_WalletGold.Text = (resultData.DefaultGold + TmpGold).ToString("N0");
				
				if(TmpGold == resultData.GetGold) {
					break;
				}

				AudioTimeDelta += Time.deltaTime * 20;
				if(AudioTimeDelta >= 1) {
					AudioTimeDelta = 0.0f;
					Mng_Audios.instance.OneShotAudio("Sounds/40_Play/UI/GoldUp", true);
				}
				
				yield return new WaitForFixedUpdate();
			}
			Lbl_WalletGold.Text = GameData.userinfo.Gold.get().ToString("N0");
			
			yield return new WaitForSeconds(0.2f);

			for(int i = 0; i < Lbl_Gold.Length; i++){
				Lbl_Gold[i].Text = (resultData.GetGold + resultData.GetBonusGold).ToString("N0");
			}
			// The "(+N)" bonus labels show only when there was bonus gold.
			for(int i = 0; i < Lbl_BonusGold.Length; i++){
				if(resultData.GetBonusGold > 0) {
					Lbl_BonusGold[i].gameObject.SetActive(true);
					Lbl_BonusGold[i].Text = "(+" + resultData.GetBonusGold.ToString("N0") + ")";
				} else {
					Lbl_BonusGold[i].gameObject.SetActive(false);
				}
			}
			
			Mng_Audios.instance.OneShotAudio("Sounds/40_Play/UI/GoldEnd", false);
			
			yield return new WaitForSeconds(0.5f);
		}
		
		// Show Exp
		if(SpeedExp > 0) {
			float AudioTimeDelta = 0;
			
			while(true) {	
				TmpExp += SpeedExp * Time.deltaTime;
				if(TmpExp >= resultData.GetTotalExp) {
					TmpExp = resultData.GetTotalExp;
				}
				
				for(int i = 0; i < Lbl_Exp.Length; i++){
					Lbl_Exp[i].Text = TmpExp.ToString("N0");
				}
				Prg_Userlevel.SetValue(GameData.GetExpPercent(resultData.DefaultLevel, resultData.DefaultExp + (int)TmpExp));
				
				if(TmpExp == resultData.GetTotalExp) {
					break;
				}

				AudioTimeDelta += Time.deltaTime * 20;
				if(AudioTimeDelta >= 1) {
					AudioTimeDelta = 0.0f;
					Mng_Audios.instance.OneShotAudio("Sounds/40_Play/UI/ExpUp", true);
				}
				
				yield return new WaitForFixedUpdate();
			}
			
			Mng_Audios.instance.OneShotAudio("Sounds/40_Play/UI/ExpEnd", false);
			
			yield return new WaitForSeconds(0.5f);
			
			// Show LevelUp
			if(resultData.IsLevelUp) {
				if(BackButtonManager.Instance != null){
					BackButtonManager.Instance.SetBlockState(false);
				}
				
				ShowLevelUpPopup(resultData);
				// Change
				Lbl_UserLevel.Text = (GameData.userinfo.Level.get() + 1).ToString();
				Prg_Userlevel.SetValue(GameData.GetExpPercent(GameData.userinfo.Level.get(), GameData.userinfo.Exp.get()));
			}
			
			// Waits until the level-up panel is closed; without a level-up it is already hidden,
			// so this exits at once.
			while(true) {
				if(GO_LevelUp.activeSelf == false) {
					break;
				}

				yield return new WaitForFixedUpdate();
			}
			
			if(BackButtonManager.Instance != null){
				BackButtonManager.Instance.SetBlockState(true);
			}
		}	// End(SpeedExp > 0)
		
		// 스테이지 완클했을때 팝업 처리
		if(resultData.IsClear){
			StageRecord record = StageManager.GetStageRecord(GameManager.MissionLevel.get(), GameManager.EpisodeIndex.get(), GameManager.StageIndex.get());
			
			if(Mng_DailyMission.Instance != null){
				if(record.ScoreLevel == 2){
					Mng_DailyMission.Instance.AddValue(MissionKind.A_1_GameClear_Star2, 1);
				}else if(record.ScoreLevel == 3){
					Mng_DailyMission.Instance.AddValue(MissionKind.A_1_GameClear_Star3, 1);
				}
			}
			
			if(resultData.DefaultScoreLevel < 3 && record.ScoreLevel >= 3){
				if(BackButtonManager.Instance != null){
					BackButtonManager.Instance.SetBlockState(false);
				}
				
				// Grants 1 cash, refreshes the wallet labels and waits until the reward popup is
				// destroyed, which Unity reports as null.
				Popup_3StarReward popup3Capsule = Instantiate(Resources.Load("Prefabs/40_Play/UI/Popup_3StarReward", typeof(Popup_3StarReward)), Vector3.zero, Quaternion.identity) as Popup_3StarReward;
				if(popup3Capsule != null){
					int rewardCash = 1;
					if(Mng_Wallet.Instance != null){
						Mng_Wallet.Instance.GetCash(rewardCash);
					}
					KochavaManager.CheckKochava_GetCash("3 Star reward", rewardCash);
					PurchaseRefresh();
					popup3Capsule.Init(rewardCash);
					
					while(true) {
						if(popup3Capsule == null) {
							break;
						}
						yield return new WaitForFixedUpdate();
					}
				}
				
				if(BackButtonManager.Instance != null){
					BackButtonManager.Instance.SetBlockState(true);
				}
			}
			
			// Cube
			if(Mng_Cube.Instance != null){
				if(BackButtonManager.Instance != null){
					BackButtonManager.Instance.SetBlockState(false);
				}
				while(true){
					if(Mng_Cube.Instance.IsAvailableOpenCube()){
						bool OpenComplite	= true;
						for(int i = 0; i < Mng_Score.instance.listCube.Count; i++) {
							if(Mng_Score.instance.listCube[i].Order == CubeOpenOrder.Second) {
								CV.CUBE TmpCube = CV.CUBE.BRONZE;
								switch (Mng_Score.instance.listCube[i].Class) {
									case 0:
									TmpCube = CV.CUBE.BRONZE;
									break;
									case 1:
									TmpCube = CV.CUBE.SILVER;
									break;
									case 2:
									TmpCube = CV.CUBE.GOLD;
									break;
								}
								Mng_Cube.Instance.Create(TmpCube);
								KochavaManager.CheckKochava_GetCube("Boss Drop", TmpCube.ToString ());
								Mng_Score.instance.listCube.RemoveAt(i);
								OpenComplite = false;
								break;
							}
						}
						if(OpenComplite){
							break;
						}
					}
					yield return new WaitForFixedUpdate();
				}
				if(BackButtonManager.Instance != null){
					BackButtonManager.Instance.SetBlockState(true);
				}
			}
		}	// End(if(resultData.IsClear))
		
		// Counts finished result screens for ad pacing.
		Setting.GoAdvertiseCount++;
				
		// A clear makes the back button go to the next stage and releases the buttons; a failure
		// records whether it was a boss stage, sends the back button to main and opens the
		// power-play message box.
		if(resultData.IsClear){
			if(BackButtonManager.Instance != null){
				BackButtonManager.Instance.AddStack(new BackState(gameObject, "GoToNextStage"));
			}
			OnAnimPopupResult	= false;
			
			Setting.IsFailedBossStage = false;
			Setting.IsStageFailed = false;

			// Ad Clear
			if(FusePoweredManager.Instance != null){
				FusePoweredManager.Instance.InitializeAd("StageClear");
			}
			
			
		}else{
			if(resultData.stageInfo.playType == PlayType.Boss) {
				Setting.IsFailedBossStage = true;
			} else {
				Setting.IsFailedBossStage = false;
			}
			
			Setting.IsStageFailed = true;
			OnAnimPopupResult	= true;
			
			if(BackButtonManager.Instance != null){
				BackButtonManager.Instance.AddStack(new BackState(gameObject, "GoToMain"));
			}
			if(Mng_MessageBox.instance != null){
				Mng_MessageBox.instance.CreateMessageBox_PowerPlaying(new Vector3(0, 0, -85), Mng_Wave.playType);
			}
		}
		
		// Stops the touch speed-up and restores normal time so the next screen does not run at
		// 1.7x.
		OnStopTouchBoost	= true;
		OnSpeedBoost		= false;
		Time.timeScale		= 1.0f;
		
		
		if(BackButtonManager.Instance != null){
			BackButtonManager.Instance.SetBlockState(false);
		}
		
		// EveryPlay
		if(EveryPlayManager.Instance != null){
			EveryPlayManager.Instance.StopRecording();
		}
		
		// Reports the stage outcome with item use and play time.
		int MissionLevel = GameManager.MissionLevel.get();
		int EpisodeIndex = GameManager.EpisodeIndex.get();
		int StageIndex = GameManager.StageIndex.get();
		KochavaManager.CheckKochava_CompleteStage(MissionLevel, 
													EpisodeIndex, 
													StageIndex, 
													resultData.IsClear, 
													Mng_Score.instance.ScoreLevel.get(), 
													resultData.TotalScore,
													Mng_Timer.PlayTime.ToString("N0"),
													Mng_Controller.instance.CountFirePowerShot,
													Mng_Controller.instance.ItemUsingCount_Bomb.get(),
													Mng_Controller.instance.ItemUsingCount_Revival.get(),
													Mng_Controller.instance.ItemUsingCount_Starting.get());
	}
	
	/// <summary>
	/// Swaps the result panel for the level-up panel and pushes a back-stack entry, so the back
	/// button closes it through ConfirmHideLevelUpPopup. It fills the reward labels and plays the
	/// level-up music when BGM is on.
	/// </summary>
	public void ShowLevelUpPopup(GameResultData resultData) {
		GO_LevelUp.SetActive(true);
		GO_ResultDefault.SetActive(false);
		
		if(BackButtonManager.Instance != null){
			BackButtonManager.Instance.AddStack(new BackState(gameObject, "ConfirmHideLevelUpPopup"));
		}
		
		Lbl_CoinSlot.Text = Mng_Text.CombineString("+", resultData.LevelUpCoinSlot.ToString("N0"));
		Lbl_Cash.Text = Mng_Text.CombineString("+", resultData.LevelUpCash.ToString("N0"));
		Lbl_Coin.Text = "Max";
	

		KochavaManager.CheckKochava_UserLevelup();

		if(Setting.isBGM == true && AS_LevelUp != null) {
			AS_LevelUp.Play();
		}
		
		StartCoroutine(ShowLevelUpPopupInCoroutine());
	}
	/// <summary>
	/// Level animation names are two digits: a displayed level of 7 uses "07" and 12 uses "12". The
	/// effect sound plays 0.5 s in, and the rest of the clip is waited out. Then the bling loops
	/// and the lights fade in from zero alpha over 0.5 s, and the back button is released only
	/// after that.
	/// </summary>
	private IEnumerator ShowLevelUpPopupInCoroutine() {
		if(BackButtonManager.Instance != null){
			BackButtonManager.Instance.SetBlockState(true);
		}
	
		animBling.gameObject.SetActive(false);
		GO_Lights.SetActive(false);
		
		animLevelUp.state.ClearTracks();
		string animName = string.Empty;
		int Level = GameData.userinfo.Level.get() + 1;
		if(Level < 10) {
			animName = "0";
		}
		animName += Level.ToString();
		animLevelUp.state.SetAnimation(0, animName, false);

		yield return new WaitForSeconds(0.5f);

		Mng_Audios.instance.OneShotAudio("Sounds/40_Play/UI/LevelUpEffect", false);

		yield return new WaitForSeconds(animLevelUp.state.GetCurrent(0).EndTime - 0.5f);
		
		animBling.gameObject.SetActive(true);
		animBling.state.ClearTracks();
		animBling.state.SetAnimation(0, "twinkle", true);
		
		GO_Lights.SetActive(true);
		for(int i=0; i < PS_Lights.Length; i++){
			PS_Lights[i].SetColor(new Color(255, 255, 255, 0));
			RenderingEffect.instance.FadeIn(PS_Lights[i], 0.5f, 1);
		}
		
		if(BackButtonManager.Instance != null){
			BackButtonManager.Instance.SetBlockState(false);
		}
	}
	
	/// <summary>
	/// Turns the lights at 20 degrees per second while they are shown, and until the sequence ends
	/// raises time scale to 1.7 on the first touch.
	/// </summary>
	void FixedUpdate () {
		if(GO_Lights.activeSelf == true) {
			GO_Lights.transform.Rotate(Vector3.forward * 20 * Time.deltaTime);
		}
		
		if(OnStopTouchBoost) { return; }
		if(OnSpeedBoost == false) {
			bool TmpNoTouch = false;
			
			if(Input.touchCount > 0) {
				TmpNoTouch = true;
			}
			
			if(TmpNoTouch == true) {
				OnSpeedBoost	= true;
				Time.timeScale	= 1.7f;
			}
		}
	}
	
	/// <summary>
	/// Opens the battery purchase box, but only after the result sequence has released the buttons.
	/// </summary>
	private void GoBattery(){
		if(OnAnimPopupResult){ return; }
			FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
			if(Mng_MessageBox.instance != null){
				Mng_MessageBox.instance.CreateMessageBox_BuyBattery(new Vector3(0, 0, -85));
			}
	}
	
	/// <summary>
	/// Redraws the fatigue counter into the wallet coin label.
	/// </summary>
	public void BatteryCountRefresh(){
		if(Mng_Fatigability.Instance != null){
			Mng_Fatigability.Instance.CountRefresh(Lbl_WalletCoin);
		}
	}
	
	/// <summary>
	/// Plays up to three score-level sounds, one per star above zero, the first after 2.1 s and the
	/// rest 0.25 s apart.
	/// </summary>
	private IEnumerator ScoreLevelAudioInCoroutine() {
		int ScoreLevel = Mng_Score.instance.ScoreLevel.get();

		if(ScoreLevel > 0) {
			yield return new WaitForSeconds(2.1f);
			Mng_Audios.instance.OneShotAudio("Sounds/40_Play/UI/ScoreLevel0", false);
		}
		if(ScoreLevel > 1) {
			yield return new WaitForSeconds(0.25f);
			Mng_Audios.instance.OneShotAudio("Sounds/40_Play/UI/ScoreLevel1", false);
		}
		if(ScoreLevel > 2) {
			yield return new WaitForSeconds(0.25f);
			Mng_Audios.instance.OneShotAudio("Sounds/40_Play/UI/ScoreLevel2", false);
		}
	}
	
	/// <summary>
	/// Does nothing while the back button is blocked; when this popup's entry is on the back stack
	/// it goes through the back-button manager, otherwise it hides the popup directly.
	/// </summary>
	private void HideLevelUpPopup() {
		if(BackButtonManager.Instance != null && BackButtonManager.Instance.Block == true){ return; }
		if(BackButtonManager.Instance != null && BackButtonManager.Instance.IsMyStack(gameObject, "ConfirmHideLevelUpPopup")){
			BackButtonManager.Instance.Click_BtnBack();
		}else{
			ConfirmHideLevelUpPopup();
		}
	}
	private void ConfirmHideLevelUpPopup(){
		GO_LevelUp.SetActive(false);
		GO_ResultDefault.SetActive(true);
	}
	
	/// <summary>
	/// Uses the same back-stack routing as the level-up popup, with the "GoToMain" entry pushed on
	/// failure.
	/// </summary>
	void Click_GoToMain() {
		if(OnAnimPopupResult){ return; }
		if(BackButtonManager.Instance.Block == true){ return; }
		if(BackButtonManager.Instance != null && BackButtonManager.Instance.IsMyStack(gameObject, "GoToMain")){
			BackButtonManager.Instance.Click_BtnBack();
		}else{
			GoToMain();
		}
	}
	/// <summary>
	/// Passes MainSceneState 3 after a new frontier clear and 1 otherwise, then loads the next
	/// scene.
	/// </summary>
	void GoToMain(){
		Mng_Audios.instance.OneShotAudio("Sounds/UI/button_click", false);
		
		if(IsNewRoundClear == true) {
			Setting.MainSceneState = 3;
		} else {
			Setting.MainSceneState = 1;
		}
		
		StartCoroutine(SceneChange());
	}

	void Click_ReGame() {
		if(OnAnimPopupResult){ return; }
		if(BackButtonManager.Instance.Block == true){ return; }
		Mng_Audios.instance.OneShotAudio("Sounds/UI/button_click", false);
		CallBackReGame();
	}

	/// <summary>
	/// Opens the ready box for the same mission, episode and stage, so the player can replay it.
	/// </summary>
	public void CallBackReGame() {
		int MissionLevel = GameManager.MissionLevel.get();
		int EpisodeIndex = GameManager.EpisodeIndex.get();
		int StageIndex = GameManager.StageIndex.get();
		
		if(Mng_MessageBox.instance != null){
			Mng_MessageBox.instance.CreateMessageBox_Ready(new Vector3(0, 0, -60), MissionLevel, EpisodeIndex, StageIndex, new Vector3(0, 0, 0));
		}
	}

	/// <summary>
	/// Routes through the back stack when its "GoToNextStage" entry (pushed on a clear) is present.
	/// </summary>
	private void Click_GoToNextStage() {
		if(OnAnimPopupResult){ return; }
		if(BackButtonManager.Instance != null && BackButtonManager.Instance.Block == true){ return; }
		
		if(BackButtonManager.Instance != null && BackButtonManager.Instance.IsMyStack(gameObject, "GoToNextStage")){
			BackButtonManager.Instance.Click_BtnBack();
		}else{
			GoToNextStage();
		}
	}
	private void GoToNextStage() {
		Mng_Audios.instance.OneShotAudio("Sounds/UI/button_click", false);
		
		if(IsNewRoundClear == true) {
			Setting.MainSceneState = 3;
			StartCoroutine(SceneChange());
		} else {
			Setting.MainSceneState = 1;
			StartCoroutine(SceneChange());
		}
	}
	
	/// <summary>
	/// Both open the select message box, with selection 2 for seeds and 3 for gem seeds;
	/// SelectPopUp checks the animation flag again.
	/// </summary>
	private void GoSeed() {
		if(OnAnimPopupResult){ return; }
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		
		SelectPopUp(2);
	}
	private void GoGemSeed() {
		if(OnAnimPopupResult){ return; }
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		
		SelectPopUp(3);
	}
	private void SelectPopUp(int selectpopup){
		if(OnAnimPopupResult){ return; }
		if(Mng_MessageBox.instance != null){
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0, 0, -95), selectpopup);
		}
	}
	
	/// <summary>
	/// Blocks the back button and loads the next scene. After a clear, stage index 29 stores the
	/// cartoon number for episodes 0 to 2, saves and loads scene 5. The first stage of episode 0
	/// moves FirstForceGameStart from 1 to 2. Any other case loads scene 4.
	/// </summary>
	IEnumerator SceneChange() {
		if(BackButtonManager.Instance != null){
			BackButtonManager.Instance.SetBlockState(true);
		}
	
		Setting.isCartoonFirst = false;
		Setting.NextSceneFlag = 1;
		if(PlayerPrefs.GetInt("IsClear",0) == 1){
			bool IsShowCartoon = false;
			if(GameManager.StageIndex.get() == 29){
				IsShowCartoon = true;
				if(GameManager.EpisodeIndex.get() == 0){
					PlayerPrefs.SetInt("Cartoon",3);
				}
				if(GameManager.EpisodeIndex.get() == 1){
					PlayerPrefs.SetInt("Cartoon",5);
				}
				if(GameManager.EpisodeIndex.get() == 2){
					PlayerPrefs.SetInt("Cartoon",7);
				}
				GameData.SaveGameData();
			}else if(GameManager.StageIndex.get() == 0 && GameManager.EpisodeIndex.get() == 0 && PlayerPrefs.GetInt("FirstForceGameStart", 0) == 1){
				PlayerPrefs.SetInt("FirstForceGameStart",2);
			}
			
			if(IsShowCartoon){
				yield return Application.LoadLevelAsync(5);
			}else{
				yield return Application.LoadLevelAsync(4);
			}
		}else{
			yield return Application.LoadLevelAsync(4);
		}
	}
	
	//
	private void OpenShare() {
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		
		// Click Btn_Share and toggle Go_ShareObj
		bool TmpActive = Go_ShareObj.activeInHierarchy;
		Go_ShareObj.SetActive(!TmpActive);
	}
	
	/// <summary>
	/// Opens the recording share dialog when that manager exists and then claims the share reward
	/// through GameData.
	/// </summary>
	private void EveryPlayShare() {
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		
		if(EveryPlayManager.Instance != null){
			EveryPlayManager.Instance.ShowSharingModal();
		}
		
		GameData.GetShareReward(Go_ShareReward);
	}
	
	/// <summary>
	/// Splits the stage index into a group and a position within it, both one-based: index 23 gives
	/// group 3, stage 4, and episode index 0 shows as 1. Only modes 0 and 1 have a mode name; other
	/// values leave it empty.
	/// </summary>
	private void Click_Share() {
		if(OnAnimPopupResult){ return; }
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		
		int MissionLevel = GameManager.MissionLevel.get();
		int EpisodeIndex = GameManager.EpisodeIndex.get();
		int StageIndex = GameManager.StageIndex.get();
		
		int tmpMissionClear			= StageIndex /10;
		int tmpMissionStageIndex	= StageIndex %10;
		
		string tmpMissionLevel = string.Empty;
		switch(MissionLevel){
		case 0:
			tmpMissionLevel = Localization.instance.Get("ResultNormalMode");
			break;
		case 1:
			tmpMissionLevel = Localization.instance.Get("ResultHardMode");
			break;
		}
		
		EpisodeIndex++;
		tmpMissionStageIndex++;
		tmpMissionClear++;
		int tmpScore = (int)Mng_Score.instance.GetTotalScore();
		
		string TxtMsg = string.Format(Localization.instance.Get("FacebookScoreShareMsg"), tmpMissionLevel, EpisodeIndex, tmpMissionClear, tmpMissionStageIndex, tmpScore);
		Capture(TxtMsg);
		
		// Get Reward
		GameData.GetShareReward(Go_ShareReward);
	}
	/// <summary>
	/// Renders only the UIDefault layer with a temporary orthographic camera. Its size is half the
	/// screen height, so one world unit matches one pixel. The frame is read into a texture and the
	/// camera and render texture are destroyed. The message and the store link are then shared with
	/// the image through the Android manager.
	/// </summary>
	void Capture(string msg) {
		int width = Screen.width;
		int height = Screen.height;
		
		// Setup a camera
		GameObject goCam = new GameObject();
		Camera cmrShareImage = goCam.AddComponent<Camera>();

		goCam.transform.position = new Vector3(0.0f, 0.0f, 0.0f-240.0f);
		cmrShareImage.cullingMask = (1 << LayerMask.NameToLayer("UIDefault"));
		cmrShareImage.orthographic = true;
		cmrShareImage.orthographicSize = Screen.height * 0.5f;
		
		// Render Texture
		RenderTexture rt = new RenderTexture(width, height, 24);
		cmrShareImage.targetTexture = rt;
		Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
		cmrShareImage.Render();	// Render the camera's view.
		
		// Read screen contents into the texture
		RenderTexture.active = rt;
		screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		RenderTexture.active = null;	// Deactivate RenderTexture
		
		// Remove objects
		Destroy(rt);
		Destroy(goCam);
		
		// Set sharing link
		string tmpDesc = Mng_Text.CombineString(msg, PluginIDManager.Instance.GetAppStoreLink());

		if(Manager_Android.instance != null){
			Manager_Android.instance.ShareImage(string.Empty, tmpDesc, screenShot);
		}
		KochavaManager.CheckKochava_ShareStage();
	}
	
	private void FacebookLogin() {
		if(OnAnimPopupResult){ return; }
		if(Android_Facebook.Instance != null){
			Android_Facebook.Instance.FB_LogIn();
		}
	}
	
	/// <summary>
	/// Called after a Facebook login: grants the login reward once, hides the login items and asks
	/// the server for ranks without the local ranking.
	/// </summary>
	public void RenewFacebookUI(){
		
		if(!GameData.userinfo.IsGetFBReward()){
			GameData.userinfo.GetFBReward();
		}
		
		// Login Item
		FacebookItems.SetActive(false);
		
		// Set something
		Mng_Server.Instance.GetRankAndScore(GameManager.MissionLevel.get(), 
											GameManager.EpisodeIndex.get(), 
											GameManager.StageIndex.get(), 
											ScList_Rank, 
											false);
	}
	
	/// <summary>
	/// Redraws the gold and cash labels from the stored wallet values after any reward changes
	/// them.
	/// </summary>
	public void PurchaseRefresh(){
		Lbl_WalletGold.Text = GameData.userinfo.Gold.get().ToString("N0");
		Lbl_WalletCash.Text = GameData.userinfo.Cash.get().ToString("N0");
	}
}
