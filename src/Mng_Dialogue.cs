/*
 * Decides whether a stage's story dialogue still needs to be shown, plays it one page at a time,
 * and then starts the game. IsThereDialogue compares the requested episode and stage against the
 * player's cleared progress for the mode. If the stage has not been cleared yet, it builds an
 * ordered list of PlayDialouge pages: first the line for the stage's boss, then any lines written
 * for that exact episode and stage. DialogueInCoroutine shows the pages through one reused popup
 * and waits for the player on each page. It then calls GameStart, which starts the GameManager and
 * destroys this manager, so each instance runs once.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Mng_Dialogue : MonoBehaviour {
	private Popup_Dialogue popup = null; 

	/// <summary>
	/// MissionLevel 0 reads the normal progress fields and 1 reads the Hard ones. Any other value
	/// leaves both at 0, so nothing counts as cleared and the dialogue plays.
	/// </summary>
	public void IsThereDialogue(StageInfo stageInfo, int MissionLevel, int EpisodeIndex, int StageIndex) {
		List<PlayDialouge> listDialouge = new List<PlayDialouge>();

		bool ReadDialogue = false;
		int ClearEp = 0, ClearRound = 0;
		switch (MissionLevel) {
			case 0:
				ClearEp = GameData.userinfo.ClearEpisode.get();
				ClearRound = GameData.userinfo.ClearRound.get();
				break;
			case 1:
				ClearEp = GameData.userinfo.ClearHardEpisode.get();
				ClearRound = GameData.userinfo.ClearHardRound.get();
				break;
		}

		// Example with ClearEp = 1 and ClearRound = 5: episode 0 is skipped, episode 1 stage 3 is
		// skipped, and episode 1 stage 5 or any stage of episode 2 plays dialogue.
		if (EpisodeIndex < ClearEp) { // 무조건 스킵
			ReadDialogue = true;
		} else if (EpisodeIndex == ClearEp && StageIndex < ClearRound) {
			ReadDialogue = true;
		}

		if (!ReadDialogue) {
			// Apple matches none of the Boss_ cases below, so a stage whose boss levels are all
			// negative adds no boss line.
			DictionaryEnemyType BossType = DictionaryEnemyType.Apple;
			// Only the first boss field with a non-negative level, in this fixed order, decides
			// the boss line, even if a stage has more than one.
			if (stageInfo.Level_BossApple >= 0) {
				BossType = BookManager.GetDictionaryEnemyType(EnemiesType.BossApple, EpisodeIndex, StageIndex);
			} else if (stageInfo.Level_BossOrange >= 0) {
				BossType = BookManager.GetDictionaryEnemyType(EnemiesType.BossOrange, EpisodeIndex, StageIndex);
			} else if (stageInfo.Level_BossStrawberry >= 0) {
				BossType = BookManager.GetDictionaryEnemyType(EnemiesType.BossStrawberry, EpisodeIndex, StageIndex);
			} else if (stageInfo.Level_BossPineapple >= 0) {
				BossType = BookManager.GetDictionaryEnemyType(EnemiesType.BossPineapple, EpisodeIndex, StageIndex);
			} else if (stageInfo.Level_BossWatermelon >= 0) {
				BossType = BookManager.GetDictionaryEnemyType(EnemiesType.BossWatermelon, EpisodeIndex, StageIndex);
			} else if (stageInfo.Level_BossAppleHard >= 0) {
				BossType = BookManager.GetDictionaryEnemyType(EnemiesType.BossAppleHard, EpisodeIndex, StageIndex);
			} else if (stageInfo.Level_BossPear >= 0) {
				BossType = BookManager.GetDictionaryEnemyType(EnemiesType.BossPear, EpisodeIndex, StageIndex);
			}

			switch (BossType) {
				case DictionaryEnemyType.Boss_Apple:	// <! 방해왕
					listDialouge.Add(new PlayDialouge(DialogueFace.BossApple0, "DialogueBossApple0"));
					break;
				case DictionaryEnemyType.Boss_BossApple:	// <! 문지기
					listDialouge.Add(new PlayDialouge(DialogueFace.BossApple1, "DialogueBossApple1"));
					break;
				case DictionaryEnemyType.Boss_CaptainApple:	// <! 망루캡틴
					listDialouge.Add(new PlayDialouge(DialogueFace.BossApple2, "DialogueBossApple2"));
					break;
				case DictionaryEnemyType.Boss_Orange:	// <! 방해왕
					listDialouge.Add(new PlayDialouge(DialogueFace.BossOrange0, "DialogueBossOrange0"));
					break;
				case DictionaryEnemyType.Boss_BaseballOrange:	// <! 문지기
					listDialouge.Add(new PlayDialouge(DialogueFace.BossOrange1, "DialogueBossOrange1"));
					break;
				case DictionaryEnemyType.Boss_FootballOrange:	// <! 망루캡틴
					listDialouge.Add(new PlayDialouge(DialogueFace.BossOrange2, "DialogueBossOrange2"));
					break;
				case DictionaryEnemyType.Boss_Strawberry:	// <! 방해왕
					listDialouge.Add(new PlayDialouge(DialogueFace.BossStrawberry0, "DialogueBossStrawberry0"));
					break;
				case DictionaryEnemyType.Boss_SnowBoarderStrawberry:	// <! 문지기
					listDialouge.Add(new PlayDialouge(DialogueFace.BossStrawberry1, "DialogueBossStrawberry1"));
					break;
				case DictionaryEnemyType.Boss_PilotStrawberry:	// <! 망루캡틴
					listDialouge.Add(new PlayDialouge(DialogueFace.BossStrawberry2, "DialogueBossStrawberry2"));
					break;
				case DictionaryEnemyType.Boss_Pineapple:	// <! 방해왕
					listDialouge.Add(new PlayDialouge(DialogueFace.BossPineapple0, "DialogueBossPineapple0"));
					break;
				case DictionaryEnemyType.Boss_DJPineapple:	// <! 문지기
					listDialouge.Add(new PlayDialouge(DialogueFace.BossPineapple1, "DialogueBossPineapple1"));
					break;
				case DictionaryEnemyType.Boss_ReggaePineapple:	// <! 망루캡틴
					listDialouge.Add(new PlayDialouge(DialogueFace.BossPineapple2, "DialogueBossPineapple2"));
					break;
				case DictionaryEnemyType.Boss_Watermelon:	// <! 방해왕
					listDialouge.Add(new PlayDialouge(DialogueFace.BossWatermelon0, "DialogueBossWatermelon0"));
					break;
				case DictionaryEnemyType.Boss_PainterWatermelon:	// <! 문지기
					listDialouge.Add(new PlayDialouge(DialogueFace.BossWatermelon1, "DialogueBossWatermelon1"));
					break;
				case DictionaryEnemyType.Boss_ChefWatermelon:	// <! 망루캡틴
					listDialouge.Add(new PlayDialouge(DialogueFace.BossWatermelon2, "DialogueBossWatermelon2"));
					break;
				case DictionaryEnemyType.Boss_BigApple:	// <! 방해왕
					listDialouge.Add(new PlayDialouge(DialogueFace.BossAppleHard0, "DialogueBossAppleHard0"));
					break;
				case DictionaryEnemyType.Boss_GeneralBigApple:	// <! 문지기
					listDialouge.Add(new PlayDialouge(DialogueFace.BossAppleHard1, "DialogueBossAppleHard1"));
					break;
				case DictionaryEnemyType.Boss_CommanderBigApple:	// <! 망루캡틴
					listDialouge.Add(new PlayDialouge(DialogueFace.BossAppleHard2, "DialogueBossAppleHard2"));
					break;
				case DictionaryEnemyType.Boss_Pear:	// <! 방해왕
					listDialouge.Add(new PlayDialouge(DialogueFace.BossPear0, "DialogueBossPear0"));
					break;
				case DictionaryEnemyType.Boss_MinerPear:	// <! 문지기
					listDialouge.Add(new PlayDialouge(DialogueFace.BossPear1, "DialogueBossPear1"));
					break;
				case DictionaryEnemyType.Boss_FarmerPear:	// <! 망루캡틴
					listDialouge.Add(new PlayDialouge(DialogueFace.BossPear2, "DialogueBossPear2"));
					break;
			}

			// Stage-specific pages are added after the boss line, so the boss line is always shown
			// first. They depend only on EpisodeIndex and StageIndex, so both mission levels get
			// the same pages here. The third constructor argument is the image index, and the
			// two-argument form stores -1.
			switch (EpisodeIndex) {
				case 0 :
					switch (StageIndex) {
						case	7 : // Pincer
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ0, "Dialogue_0_0_7_0", 8));
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ1, "Dialogue_0_0_7_1", 8));
							break;
						case	10 :	// 큰화분
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ1, "Dialogue_0_0_10_0", 0));
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ1, "Dialogue_0_0_10_1", 0));
							break;
						case	13 :	// 방해왕
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ1, "Dialogue_0_0_13_2"));
							break;
						case	14 :	// 보급형태블릿
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ2, "Dialogue_0_0_14_0"));
							break;
						case	20 :
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ1, "Dialogue_0_0_20_0"));
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ1, "Dialogue_0_0_20_1", 1));
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ2, "Dialogue_0_0_20_2", 1));
							break;
					}
					break;
				case 1 :
					switch (StageIndex) {
						case	0 : // 보스왜오렌지
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ0, "Dialogue_0_1_0_1", 2));
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ1, "Dialogue_0_1_0_2", 2));
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ1, "Dialogue_0_1_0_3", 2));
							break;
						case	10 :
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ1, "Dialogue_0_1_10_2"));
							listDialouge.Add(new PlayDialouge(DialogueFace.Captain, "Dialogue_0_1_10_4", 3));
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ1, "Dialogue_0_1_10_7"));
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ2, "Dialogue_0_1_10_9"));
							break;
						case	20 :	// 보스지구바라기
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ0, "Dialogue_0_1_20_0"));
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ1, "Dialogue_0_1_20_1", 4));
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ1, "Dialogue_0_1_20_2", 4));
							break;
					}					
					break;
				case 2:
					switch (StageIndex) {
						case	0 : // 보스날카로운
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ0, "Dialogue_0_2_0_0"));
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ1, "Dialogue_0_2_0_1", 5));
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ2, "Dialogue_0_2_0_2", 5));
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ2, "Dialogue_0_2_0_3", 5));
							break;
						case	10 :
							listDialouge.Add(new PlayDialouge(DialogueFace.SpaceMan, "Dialogue_0_2_10_3"));
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ1, "Dialogue_0_2_10_7", 6));
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ1, "Dialogue_0_2_10_8"));
							listDialouge.Add(new PlayDialouge(DialogueFace.DJ2, "Dialogue_0_2_10_10"));
							break;
					}
					break;
			}
		}

		// Runs even when the list is empty; the coroutine then skips its loop and goes straight to
		// GameStart.
		StartCoroutine(DialogueInCoroutine(listDialouge));
	}

	/// <summary>
	/// Consumes the list from the front, one page per pass, so the caller's list is empty when this
	/// finishes.
	/// </summary>
	IEnumerator DialogueInCoroutine(List<PlayDialouge> listDialogue) {
		Popup_Dialogue popupDialogue = null;

		while (listDialogue.Count > 0) {
			popupDialogue = GetPopupDialogue();
			// If no popup can be obtained, the current page is dropped without being shown, and
			// the loop moves on.
			if (popupDialogue != null) {
				bool FinalPage = false;
				// The last remaining page is flagged as final so the popup can present it
				// differently.
				if (listDialogue.Count <= 1) {
					FinalPage = true;
				}

				// The text is localized here from the stored key. The wait loop that follows only
				// ends once the popup reports Finished, checked once per fixed update.
				popupDialogue.Renew(listDialogue[0].dialogueFace, Localization.instance.Get(listDialogue[0].strKey), listDialogue[0].imageIndex, FinalPage); 
				while (true) {
					if (popupDialogue.Finished) {
						break;
					}
					yield return new WaitForFixedUpdate();
				}
			}
			listDialogue.RemoveAt(0);
		}

		// Only one popup ever exists, so destroying the last reference removes it. This happens
		// before GameStart destroys this object.
		if (popupDialogue != null) {
			Destroy(popupDialogue.gameObject);
		}
		GameStart();
	}

	/// <summary>
	/// Lazily creates the popup from the Resources prefab on first use and caches it in the field,
	/// so every later call returns the same instance.
	/// </summary>
	public Popup_Dialogue GetPopupDialogue() {
		if (popup == null) {
			popup = (Popup_Dialogue)Instantiate(Resources.Load("Prefabs/40_Play/UI/Popup_Dialogue", typeof(Popup_Dialogue)), Vector3.zero, Quaternion.identity);
		}

		return popup;
	}
	
	/// <summary>
	/// StartGame is skipped when no GameManager exists, but this object is destroyed either way.
	/// </summary>
	void GameStart() {
		if (GameManager.instance != null) {
			GameManager.instance.StartGame();
		}

		Destroy(gameObject);
	}
}

/// <summary>
/// One dialogue page: the face to display, the localization key of its text, and an image index,
/// where -1 means the short constructor was used.
/// </summary>
public class PlayDialouge {
	public DialogueFace dialogueFace;
	public string strKey;
	public int imageIndex;

	public PlayDialouge(DialogueFace d, string s, int i) {
		dialogueFace = d;
		strKey = s;
		imageIndex = i;
	}
	
	public PlayDialouge(DialogueFace d, string s) {
		dialogueFace = d;
		strKey = s;
		imageIndex = -1;
	}
}
