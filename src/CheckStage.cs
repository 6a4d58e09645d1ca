/*
 * Drives one stage button on a stage-select map. Awake sizes the button and finds the named
 * sprites under _BtnState. LoadInformation then reads the saved clear progress and the current
 * mission level, decides whether the stage is locked, open or an event, and passes a state code to
 * StageState, which picks the sprite frames. The chosen behaviour is stored as a method name on
 * the button, so a later press calls one of this component's start methods. UpdateDifficultyLevel
 * and RankSetting can refresh the label and medal afterwards.
 */
using UnityEngine;

public class CheckStage : MonoBehaviour {
	
	public EPISODE myEpisode = EPISODE.NORMAL;
	public STAGE myStage = STAGE.STAY;

	public GameObject _BtnState = null;	// 스테이지 왼쪽아래에 있는 버튼 Sk_LidieBtn1_1은 여기 입력.

	public PackedSprite Ps_Star = null;

	public Transform facebookPicture = null;

	UIButton btn;
	SpriteText st_Number;
	PackedSprite Ps_StageImg;
	PackedSprite Ps_DifficultyLabel;
	PackedSprite Ps_Locker;
	
	PackedSprite Ps_Medal;
	
	SkeletonAnimation Sk_Boss;

	void Awake()
	{

		btn = GetComponent<UIButton>();
		st_Number = GetComponentInChildren<SpriteText>();

		//가로배너
		if((int)myStage < (int)STAGE.E_01_B) {
			// Stages ordered before E_01_B get the horizontal banner size and E_01_B gets the
			// square event size. Later stages keep their prefab size.
			btn.width = 92;
			btn.height = 106;
		}
		// 세로배너(이벤트)
		else if(myStage == STAGE.E_01_B) {
			btn.width = 200;
			btn.height = 200;
		}

		// Only the button's own tint is made fully transparent, so what shows is the sprite set
		// under _BtnState.
		Color v_color = btn.Color;
		v_color.a = 0.0f;
		btn.Color = v_color;

		// Every methodToInvoke string set later is looked up by name on this component, so
		// renaming StartPossible, StartPossibleHARD, OpenHardlevelPopup, StartSurvival or
		// StartImpossible stops the matching button from working.
		btn.scriptWithMethodToInvoke = this;

		// 추가된 컴포넌트들..
		AddedComponents();

	}
	
	void OnBecameVisible()
	{
		if(Mng_Stage.Instance != null)
		{
			// Episodes map to load indices 0, 1 and 2; any other episode loads nothing.
			if(myEpisode == EPISODE.NORMAL)
			{
				Mng_Stage.Instance.EpisodeLoad(0);
			}
			else if(myEpisode == EPISODE._02)
			{
				Mng_Stage.Instance.EpisodeLoad(1);
			}
			else if(myEpisode == EPISODE._03)
			{
				Mng_Stage.Instance.EpisodeLoad(2);
			}
		}
	}
    
	private void AddedComponents() {
		
		// Searches inactive children too and matches exact object names, so a renamed child in the
		// prefab leaves its field null. If two children share a name, the last one found wins.
		PackedSprite[] item = _BtnState.GetComponentsInChildren<PackedSprite>(true);
		
		for(int i = 0 ; i < item.Length ; ++i) {
			if(item[i].name.Equals("Ps_StageImg")) {
				Ps_StageImg = item[i];
			}
			else if(item[i].name.Equals("Ps_DifficultyLabel")) {
				Ps_DifficultyLabel = item[i];
			}
			else if(item[i].name.Equals("Ps_Locker")) {
				Ps_Locker = item[i];
			}
			else if(item[i].name.Equals("Ps_Medal")) {
				Ps_Medal = item[i];
			}
		}

		SkeletonAnimation[] item2 = _BtnState.GetComponentsInChildren<SkeletonAnimation>(true);
		
		for(int i = 0 ; i < item2.Length ; ++i) {
			if(item2[i].name.Equals("Sk_Boss")) {
				Sk_Boss = item2[i];
			}
		}
	}
	
	/// <summary>
	/// STAY only activates _BtnState. The state codes are 0 for locked normal, 1 for locked hard, 2
	/// for open normal, 3 for open hard, 4 for an open event and 6 for a locked event. Stages after
	/// E_01_B other than E_01_B keep 0.
	/// </summary>
	public void LoadInformation(float curDamage) {

		_BtnState.SetActive(true);
		
		if(myStage != STAGE.STAY) {
			
			// A mission level above 0 selects the hard progress counters throughout.
			int curMissionLevel = Setting.MissionLevel;
			int state = 0;
			
			// ranking setting;
			RankSetting(curMissionLevel);

			//가로형 배너
			if((int)myStage < (int)STAGE.E_01_B) {

				if(btn != null) {
					if(ClearCheck(curMissionLevel) == true) {

						//가로형 스테이지 숫자
						int stageNumber = (int)myStage % 10;
						st_Number.Text = (stageNumber + 1).ToString();

						if(curMissionLevel > 0) {
							btn.methodToInvoke = "StartPossibleHARD";	// StartPossibleHARD;
							state = 3;
						}
						else {
							btn.methodToInvoke = "StartPossible";	// StartPossible;
							state = 2;
						}

						int episodeData = 0;
						int roundData = 0;

						if(curMissionLevel > 0) {
							episodeData = GameData.userinfo.ClearHardEpisode.get();
							roundData = GameData.userinfo.ClearHardRound.get();
						} else {
							episodeData = GameData.userinfo.ClearEpisode.get();
							roundData = GameData.userinfo.ClearRound.get();
						}

						// The star is hidden only on the stage matching the saved clear round and
						// episode exactly. Every other cleared stage plays its star score frame.
						if((int)myStage == roundData &&
						   (int)myEpisode == episodeData
						   ) {
							Ps_Star.gameObject.SetActive(false);	
						}
						else {
							Ps_Star.gameObject.SetActive(true);

							int starLevel = Mng_Stage.Instance.GetStarScoreLevel(curMissionLevel, (int)myEpisode, (int)myStage);

							Ps_Star.PlayAnim(starLevel);
						}
					} else {
						st_Number.Text = string.Empty;
						btn.methodToInvoke = "StartImpossible";
						
						if(curMissionLevel > 0) {
							state = 1;
						}
						else {
							state = 0;
						}
						
						Ps_Star.gameObject.SetActive(false);
					}
				}

			}
			//세로형 이벤트 배너
			else {
				if(Ps_Star != null) {
					Ps_Star.gameObject.SetActive(false);
				}

				if(myStage == STAGE.E_01_B) {

					// The event opens only once a later episode is cleared; with ClearEpisode 2,
					// episodes 0 and 1 open.
					if((int)myEpisode < GameData.userinfo.ClearEpisode.get()) {
						btn.methodToInvoke = "StartSurvival";
						state = 4;
					} else {
						state = 6;
						btn.methodToInvoke = string.Empty;
					}
				}
			}

			PlayType ptype = PlayType.Normal;
				
			// Ordinals 4, 9, 14 and so on count as boss stages, but _05 in episode 0 is forced
			// back to Normal.
			if(((int)myStage+1) % 5 == 0) {
				ptype = PlayType.Boss;
			}

			if(myStage == STAGE._05 && (int)myEpisode == 0) {
				ptype = PlayType.Normal;
			}

			StageState(curMissionLevel, curDamage, state, ptype);
			
		}
	}
	
	/// <summary>
	/// Does nothing unless both Ps_StageImg and Ps_DifficultyLabel were found. Image frame 0 is the
	/// normal look and frame 1 the hard look. The locker shows only for states 0 and 1.
	/// </summary>
	private void StageState(int curMissionLevel, float curDamage, int state, PlayType pType) {

		if(Ps_StageImg != null && Ps_DifficultyLabel != null) {
			if(state == 0) {
				Ps_StageImg.PlayAnim(0);
				Ps_DifficultyLabel.PlayAnim(0);
				
				if(Ps_Locker != null) {
					Ps_Locker.gameObject.SetActive(true);
				}
			}
			else if(state == 1) {
				Ps_StageImg.PlayAnim(1);
				Ps_DifficultyLabel.PlayAnim(0);

				if(Ps_Locker != null) {
					Ps_Locker.gameObject.SetActive(true);
				}
			}
			else if(state == 2) {
				Ps_StageImg.PlayAnim(0);

				if(Ps_Locker != null) {
					Ps_Locker.gameObject.SetActive(false);
				}
			}
			else if(state == 3) {
				Ps_StageImg.PlayAnim(1);

				if(Ps_Locker != null) {
					Ps_Locker.gameObject.SetActive(false);
				}
			}
			else if(state == 4) {
				if(Sk_Boss != null) {
					Sk_Boss.gameObject.SetActive(true);
				}
				if(Ps_Locker != null) {
					Ps_Locker.gameObject.SetActive(false);
				}
			}
			else if(state == 5) {
				if(Sk_Boss != null) {
					Sk_Boss.gameObject.SetActive(false);
				}
			}

			else if(state == 6) {
				if(Sk_Boss != null) {
					Sk_Boss.gameObject.SetActive(false);
				}
			}

			//Promotion 및 돌발이벤트의 경우는 난이도 표현하지 않음.
			if(state == 0 || state == 1) {

			}
			else {
            // Difficulty type t plays label frame t + 1, leaving frame 0 to locked stages. A type
            // above 2 swaps the start method for the hard-level popup; in hard mode this needs
            // ClearEpisode above 0.
            if(pType != PlayType.Survival && pType != PlayType.PetParty) {
					int type = GameData.GetDifficultyLevel(curDamage, curMissionLevel, (int)myEpisode, (int)myStage);
					
					if(type >= 0) {
						Ps_DifficultyLabel.PlayAnim(type + 1);
					}
					
					if(type > 2) {
						bool isHard = false;
						
						if(curMissionLevel > 0) {
							if(GameData.userinfo.ClearEpisode.get() > 0) {
								isHard = true;
							}
						}
						
						if(isHard == true || curMissionLevel == 0) {
							btn.methodToInvoke = "OpenHardlevelPopup";
						}
					}
				} else {
					Ps_StageImg.gameObject.SetActive(false);
					Ps_DifficultyLabel.gameObject.SetActive(false);
				}
			}

			// 보스 신청.
			if(pType == PlayType.Boss) {
				// Runs after the state frames, so a boss stage ends on image frame 2 with its
				// label stretched to 1.24 times its width.
				Ps_StageImg.PlayAnim(2);
				Ps_DifficultyLabel.transform.localScale = new Vector3(1.24f, 1.0f, 1.0f);
			}
			else {
				
			}
		}
	}

	/// <summary>
	/// myClearInfo uses the same packing as info, episode times 100 plus stage. Episode 1 stage 7
	/// gives 107, so it counts as reached when myClearInfo is at least 107. The label resets to
	/// frame 0 first. Unlike StageState, a type above 2 redirects to the popup without checking
	/// ClearEpisode; otherwise the start method is restored.
	/// </summary>
	public void UpdateDifficultyLevel(float curDamage, int myClearInfo) {
		if(Ps_DifficultyLabel != null) {

			Ps_DifficultyLabel.PlayAnim(0);

			int info = (int)myEpisode*100 + (int)myStage;
			if(info <= myClearInfo) {
				int type = GameData.GetDifficultyLevel(curDamage, Setting.MissionLevel, (int)myEpisode, (int)myStage);

				if(type >= 0) {
					Ps_DifficultyLabel.PlayAnim(type + 1);
				}

				if(type > 2) {
					if(btn != null) {
						btn.methodToInvoke = "OpenHardlevelPopup";
					}
				} else {
					if(btn != null) {
						if(Setting. MissionLevel > 0) {
							btn.methodToInvoke = "StartPossibleHARD";
						}
						else {
							btn.methodToInvoke = "StartPossible";
						}
					}
				}
			}


		}
	}
	
	public void RankSetting(int missionLevel) {
		
		int rankData = Mng_Ranking.Instance.CheckAndReturnMyRank(missionLevel, (int)myEpisode, (int)myStage);
		
		MedalState(rankData);
	}
	
	public void MedalState(int rank) {
		if(Ps_Medal != null) {
			// Ranks 1, 2 and 3 play frames 2, 1 and 0, in reverse order. Zero, negative or higher
			// ranks hide the medal.
			if(rank > 3 || rank <= 0) {
				Ps_Medal.gameObject.SetActive(false);
			}
			else {
				Ps_Medal.gameObject.SetActive(true);
				
				switch(rank) {
				case 1:
					Ps_Medal.PlayAnim(2);
					break;
				case 2:
					Ps_Medal.PlayAnim(1);
					break;
				case 3:
					Ps_Medal.PlayAnim(0);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// A stage counts as cleared if it is in the saved episode at or before the saved round, or in
	/// any earlier episode. With episode 1 and round 6 saved, stage 4 of episode 1 passes, stage 8
	/// fails, all of episode 0 passes and episode 2 fails.
	/// </summary>
	private bool ClearCheck(int missionLevel) {
		bool result = false;

		if(missionLevel > 0) {
			if((int)myStage <= GameData.userinfo.ClearHardRound.get() &&
				(int)myEpisode == GameData.userinfo.ClearHardEpisode.get()) {
				result = true;
			}
			else if((int)myEpisode < GameData.userinfo.ClearHardEpisode.get()) {
				result = true;
			}
		} else {
			if((int)myStage <= GameData.userinfo.ClearRound.get() &&
				(int)myEpisode == GameData.userinfo.ClearEpisode.get()) {
				result = true;
			}
			else if((int)myEpisode < GameData.userinfo.ClearEpisode.get()) {
				result = true;
			}
		}


		return result;
	}

	public void StartPossible() {
		// 딜레이 부여로 인한 버튼중첩누름 방지.	
		if(Mng_BtnFunction.Instance.ModeChangeWaitDelayFlag) return;
		
		// CreateMessageBox_Ready gets 0 here, where StartPossibleHARD passes 1.
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		// 이미지를 눌렀읆때.
		
		// 해당 라운드를 표시해주고 OK, 게임시작 버튼을 나오게 시킴.
		if(Mng_MessageBox.instance != null) Mng_MessageBox.instance.CreateMessageBox_Ready(new Vector3(0,0,-50.0f), 0, (int)myEpisode, (int)myStage,transform.position);
	}
	void StartPossibleHARD() {

		// 딜레이 부여로 인한 버튼중첩누름 방지.	
		if(Mng_BtnFunction.Instance.ModeChangeWaitDelayFlag) return;

		// The ready box opens only when a later episode is cleared. Otherwise ClearMsg gets the
		// episode number plus one in both placeholders.
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		
		// 이미지를 눌렀을때.
		if(GameData.userinfo.ClearEpisode.get() > (int)myEpisode) {
			// 해당 라운드를 표시해주고 OK, 게임시작 버튼을 나오게 시킴.
			if(Mng_MessageBox.instance != null) Mng_MessageBox.instance.CreateMessageBox_Ready(new Vector3(0,0,-50.0f), 1, (int)myEpisode, (int)myStage,transform.position);
		}
		else {
			// 클리어 하면 오픈됩니다(2-8)
			if(Mng_MessageBox.instance != null)Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0,0,-100.0f), string.Format(Localization.instance.Get("ClearMsg"), (int)myEpisode+1, (int)myEpisode+1));
		}
	}

	void OpenHardlevelPopup() {

		// 딜레이 부여로 인한 버튼중첩누름 방지.	
		if(Mng_BtnFunction.Instance.ModeChangeWaitDelayFlag) return;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		if(Mng_MessageBox.instance != null) Mng_MessageBox.instance.CreateMessageBox_IsHardLevel(new Vector3(0,0,-50.0f), Setting.MissionLevel, (int)myEpisode, (int)myStage,transform.position);
	}

	/// <summary>
	/// Set on locked horizontal stages, so pressing them does nothing.
	/// </summary>
	void StartImpossible() {
		
	}

	void StartMiniSATIParty(){
		FADebug.Log("MiniSATiParty");
	}

	void StartMiniSATIPartyLock() {
		FADebug.Log("MinisatipartyLock");
	}


	public void StartSurvival() {
		// Unlike StartPossible, this skips the mode change delay check.
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		// 이미지를 눌렀읆때.
		// 해당 라운드를 표시해주고 OK, 게임시작 버튼을 나오게 시킴.
		if(Mng_MessageBox.instance != null) Mng_MessageBox.instance.CreateMessageBox_Ready(new Vector3(0,0,-50.0f), 0, (int)myEpisode, (int)myStage,transform.position);
	}

	void SurvivalLock() {
		// 클리어 하면 오픈됩니다(2-8)
		if(Mng_MessageBox.instance != null)Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0,0,-90.0f), Localization.instance.Get("ImpossibleStartMsg_Episode"));
	}

	public void FBPictureLocation(GameObject realObj) {
		// realObj takes facebookPicture's local position with z forced to -10.5, and
		// facebookPicture must be assigned.
		Vector3 dummy = facebookPicture.localPosition;
		dummy.z = -10.5f;

		realObj.transform.localPosition = dummy;
	}
}
