/*
 * Keeps one static Achievement record of counters and 0/1 clear flags, stores it in PlayerPrefs
 * under "SaveAchievement" as JSON passed through Encryptor, and reports progress through
 * GameCenterManager. IncreaseValue adds to counters and sends each unfinished goal the part of the
 * increment it still needs. RenewMaxValue keeps the best combo and reports combo goals. The Check
 * methods recount collection state from GameData and BookManager and send a single report when a
 * goal is met. Reports go out only while GameCenterManager.isAuthenticated() is true, and a set
 * flag stops further reports for that achievement.
 */
using UnityEngine;
using System;
using System.Collections;
using Procurios.Public;
using System.Text;

public class Mng_GCAchievement : MonoBehaviour {
	/// <summary>
	/// Cached scene instance; filled lazily by the Instance getter.
	/// </summary>
	private static Mng_GCAchievement s_Instance = null;
	public static Mng_GCAchievement Instance
	{
		get
		{
			if(s_Instance == null)
			{
				// Searched only while the cache is null, so the first copy found stays cached;
				// with no copy in the scene this returns null.
				s_Instance = FindObjectOfType(typeof(Mng_GCAchievement)) as Mng_GCAchievement;
			}
			return s_Instance;
		}
	}
	/// <summary>
	/// Static, so every copy of the manager and every caller share this one record, and it outlives
	/// copies destroyed in Start.
	/// </summary>
	public static Achievement achievement = new Achievement();

	// Use this for initialization
	void Start () {

		// Runs before duplicate removal and on every copy's Start, so each new copy reloads the
		// shared record from PlayerPrefs; counts not yet written by SaveAchievement are replaced
		// by the stored values.
		LoadAchievement ();

		// 크기 조정
		ResolutionController rc = FindObjectOfType(typeof(ResolutionController)) as ResolutionController;
		if(rc != null) {
			// Reparenting keeps the world scale by adjusting localScale, so it is reset to one to
			// take on the controller's scale.
			this.transform.parent = rc.transform;
			this.transform.localScale = Vector3.one;
		}

		{
			// Destroys every other copy so only this one keeps running; the shared static record
			// is unaffected.
			Mng_GCAchievement[] objs = FindObjectsOfType (typeof(Mng_GCAchievement)) as Mng_GCAchievement[];
			if (objs != null) {
				if (objs.Length > 1) {
					for (int i = 0; i < objs.Length; ++i) {
						if (objs [i] != this) {
							GameObject.Destroy (objs[i].gameObject) ;
						}
					}
				}
			}
		}
	}

	public void AchievementReset()
	{
		// Zeroes every field and then writes the zeros over the stored data at once.
		achievement.Reset ();
		SaveAchievement ();
	}

	private void LoadAchievement()
	{
		string SaveDataStr = PlayerPrefs.GetString("SaveAchievement", string.Empty);
		string JsonString = Encryptor.GetDecryptString (SaveDataStr, false);
		// With no stored string, or an empty decrypted one, the in-memory record keeps its current
		// values.
		if(string.IsNullOrEmpty(JsonString) == false)
		{
			Hashtable ParseJson = JSON.JsonDecode(JsonString) as Hashtable;
			if(ParseJson != null)
			{
				// Convert.ToInt32 turns a missing key (null) into 0, so a save without one of
				// these keys loads that field as 0; it also converts whatever numeric type the
				// JSON decoder produced.
				achievement.BronzeCubeOpenCount			= Convert.ToInt32(ParseJson["BronzeCubeOpenCount"]);
				achievement.SilverCubeOpenCount			= Convert.ToInt32(ParseJson["SilverCubeOpenCount"]);
				achievement.IsClear_CountCubeGold		= Convert.ToInt32(ParseJson["IsClear_CountCubeGold"]);
				achievement.CountCubeGold				= Convert.ToInt32(ParseJson["CountCubeGold"]);
				achievement.IsAllFruit					= Convert.ToInt32(ParseJson["IsAllFruit"]);
				achievement.IsAllMiniSATI				= Convert.ToInt32(ParseJson["IsAllMiniSATI"]);
				achievement.IsAllJuice					= Convert.ToInt32(ParseJson["IsAllJuice"]);
				achievement.IsCat						= Convert.ToInt32(ParseJson["IsCat"]);
				achievement.IsEp0Clear					= Convert.ToInt32(ParseJson["IsEp0Clear"]);
				achievement.IsEp1Clear					= Convert.ToInt32(ParseJson["IsEp1Clear"]);
				achievement.IsEp2Clear					= Convert.ToInt32(ParseJson["IsEp2Clear"]);
				achievement.IsAntiqueFurniture			= Convert.ToInt32(ParseJson["IsAntiqueFurniture"]);
				achievement.IsProvenceFurniutre			= Convert.ToInt32(ParseJson["IsProvenceFurniutre"]);
				achievement.IsModernFurniture			= Convert.ToInt32(ParseJson["IsModernFurniture"]);
				achievement.IsClear_CountIceEnemies		= Convert.ToInt32(ParseJson["IsClear_CountIceEnemies"]);
				achievement.CountIceEnemies				= Convert.ToInt32(ParseJson["CountIceEnemies"]);
				achievement.IsClear_CountShaker			= Convert.ToInt32(ParseJson["IsClear_CountShaker"]);
				achievement.CountShaker					= Convert.ToInt32(ParseJson["CountShaker"]);
				achievement.IsClear_MaxCombo0			= Convert.ToInt32(ParseJson["IsClear_MaxCombo0"]);
				achievement.IsClear_MaxCombo1			= Convert.ToInt32(ParseJson["IsClear_MaxCombo1"]);
				achievement.MaxCombo					= Convert.ToInt32(ParseJson["MaxCombo"]);
				achievement.IsClear_CountKillStarFruit	= Convert.ToInt32(ParseJson["IsClear_CountKillStarFruit"]);
				achievement.CountKillStarFruit			= Convert.ToInt32(ParseJson["CountKillStarFruit"]);
				achievement.IsClear_CountKillBoss		= Convert.ToInt32(ParseJson["IsClear_CountKillBoss"]);
				achievement.CountKillBoss				= Convert.ToInt32(ParseJson["CountKillBoss"]);
				achievement.IsClear_CountKillEnemies0	= Convert.ToInt32(ParseJson["IsClear_CountKillEnemies0"]);
				achievement.IsClear_CountKillEnemies1	= Convert.ToInt32(ParseJson["IsClear_CountKillEnemies1"]);
				achievement.IsClear_CountKillEnemies2	= Convert.ToInt32(ParseJson["IsClear_CountKillEnemies2"]);
				achievement.CountKillEnemies			= Convert.ToInt32(ParseJson["CountKillEnemies"]);
				achievement.IsClear_CountFever			= Convert.ToInt32(ParseJson["IsClear_CountFever"]);
				achievement.CountFever					= Convert.ToInt32(ParseJson["CountFever"]);
			}
		}
	}

	// 저장
	public void SaveAchievement()
	{
		Hashtable hashValue = new Hashtable();

		// Each key here must match the key read in LoadAchievement, or that field loads as 0.
		hashValue["BronzeCubeOpenCount"]		= achievement.BronzeCubeOpenCount;
		hashValue["SilverCubeOpenCount"]		= achievement.SilverCubeOpenCount;
		hashValue["IsClear_CountCubeGold"]		= achievement.IsClear_CountCubeGold;
		hashValue["CountCubeGold"]				= achievement.CountCubeGold;
		hashValue["IsAllFruit"]					= achievement.IsAllFruit;
		hashValue["IsAllMiniSATI"]				= achievement.IsAllMiniSATI;
		hashValue["IsAllJuice"]					= achievement.IsAllJuice;
		hashValue["IsCat"]						= achievement.IsCat;
		hashValue["IsEp0Clear"]					= achievement.IsEp0Clear;
		hashValue["IsEp1Clear"]					= achievement.IsEp1Clear;
		hashValue["IsEp2Clear"]					= achievement.IsEp2Clear;
		hashValue["IsAntiqueFurniture"]			= achievement.IsAntiqueFurniture;
		hashValue["IsProvenceFurniutre"]		= achievement.IsProvenceFurniutre;
		hashValue["IsModernFurniture"]			= achievement.IsModernFurniture;
		hashValue["IsClear_CountIceEnemies"]	= achievement.IsClear_CountIceEnemies;
		hashValue["CountIceEnemies"]			= achievement.CountIceEnemies;
		hashValue["IsClear_CountShaker"]		= achievement.IsClear_CountShaker;
		hashValue["CountShaker"]				= achievement.CountShaker;
		hashValue["IsClear_MaxCombo0"]			= achievement.IsClear_MaxCombo0;
		hashValue["IsClear_MaxCombo1"]			= achievement.IsClear_MaxCombo1;
		hashValue["MaxCombo"]					= achievement.MaxCombo;
		hashValue["IsClear_CountKillStarFruit"]	= achievement.IsClear_CountKillStarFruit;
		hashValue["CountKillStarFruit"]			= achievement.CountKillStarFruit;
		hashValue["IsClear_CountKillBoss"]		= achievement.IsClear_CountKillBoss;
		hashValue["CountKillBoss"]				= achievement.CountKillBoss;
		hashValue["IsClear_CountKillEnemies0"]	= achievement.IsClear_CountKillEnemies0;
		hashValue["IsClear_CountKillEnemies1"]	= achievement.IsClear_CountKillEnemies1;
		hashValue["IsClear_CountKillEnemies2"]	= achievement.IsClear_CountKillEnemies2;
		hashValue["CountKillEnemies"]			= achievement.CountKillEnemies;
		hashValue["IsClear_CountFever"]			= achievement.IsClear_CountFever;
		hashValue["CountFever"]					= achievement.CountFever;

		string JsonString = JSON.JsonEncode(hashValue);
		string SaveDataStr = Encryptor.GetEncryptString(JsonString, false);
		PlayerPrefs.SetString("SaveAchievement", SaveDataStr);
	}

	// 카운팅 계열
	public void IncreaseValue(AchievementType aType, int TmpCount)
	{
		// Zero or negative amounts are ignored, so counters never go down here.
		if (TmpCount <= 0)
			return;

		int Goal = 0;
		float Percent = 0;
		string PID = string.Empty;
		// Read once, so every branch of this call sees the same authentication state.
		bool bGameCenterAuth = GameCenterManager.isAuthenticated();

		switch (aType) {
		case AchievementType.CountIceEnemies:	// 빙결시킨 적군 수
			{
				// The counter grows even without authentication; only the report and the clear
				// flag depend on it.
				achievement.CountIceEnemies+=TmpCount;
				if(bGameCenterAuth == true && achievement.IsClear_CountIceEnemies == 0) {
					PID = PluginIDManager.Instance.GetGameCenterProductID (GameCenterProductID.Iced);
					Goal = 1000;
					if (achievement.CountIceEnemies >= Goal) {
						// The report is cut to the remainder that reaches the goal: with 990
						// stored and 25 added, the counter is 1015, so 1000 - (1015 - 25) = 10 is
						// sent and the flag is set.
						TmpCount = Goal - (achievement.CountIceEnemies - TmpCount);
						achievement.IsClear_CountIceEnemies = 1;
					}
					// Sends either the whole increment or the remainder computed above.
					SendData_ForAndroid(PID, TmpCount);
				}
			}
			break;
		case AchievementType.CountKillStarFruit:// 밤하늘의 별
			{
				achievement.CountKillStarFruit+=TmpCount;
				if(bGameCenterAuth == true && achievement.IsClear_CountKillStarFruit == 0) {
					PID = PluginIDManager.Instance.GetGameCenterProductID (GameCenterProductID.Starry_Night);
					Goal = 100;
					if (achievement.CountKillStarFruit >= Goal) {
						TmpCount = Goal - (achievement.CountKillStarFruit - TmpCount);
						achievement.IsClear_CountKillStarFruit = 1;
					}
					SendData_ForAndroid(PID, TmpCount);
				}
			}
			break;
		case AchievementType.CountKillBoss:		// 보스몬스터 처치
			{
				achievement.CountKillBoss+=TmpCount;
				if(bGameCenterAuth == true && achievement.IsClear_CountKillBoss == 0) {
					PID = PluginIDManager.Instance.GetGameCenterProductID (GameCenterProductID.Bossy);
					Goal = 100;
					if (achievement.CountKillBoss >= Goal) {
						TmpCount = Goal - (achievement.CountKillBoss - TmpCount);
						achievement.IsClear_CountKillBoss = 1;
					}
					SendData_ForAndroid(PID, TmpCount);
				}
			}
			break;
		case AchievementType.CountKillEnemies:	// 적군을 처치
			{
				achievement.CountKillEnemies+=TmpCount;
				// Three tiers (1000, 5000, 10000) share one counter. Each tier computes its own
				// increment from TmpCount.
				if(bGameCenterAuth == true) {
					if(achievement.IsClear_CountKillEnemies0 == 0) {
						PID = PluginIDManager.Instance.GetGameCenterProductID (GameCenterProductID.Medal_of_Service);
						Goal = 1000;
						// Each tier works from the same TmpCount: going from 4990 to 5010 by 20,
						// the 5000 tier sends 5000 - 4990 = 10 and is flagged, while the 10000
						// tier sends the full 20.
						int SendCount = TmpCount;
						if (achievement.CountKillEnemies >= Goal) {
							SendCount = Goal - (achievement.CountKillEnemies - TmpCount);
							achievement.IsClear_CountKillEnemies0 = 1;
						}
						SendData_ForAndroid(PID, SendCount);
					}
					if(achievement.IsClear_CountKillEnemies1 == 0) {
						PID = PluginIDManager.Instance.GetGameCenterProductID (GameCenterProductID.Medal_of_Honor);
						Goal = 5000;
						int SendCount = TmpCount;
						if (achievement.CountKillEnemies >= Goal) {
							SendCount = Goal - (achievement.CountKillEnemies - TmpCount);
							achievement.IsClear_CountKillEnemies1 = 1;
						}
						SendData_ForAndroid(PID, SendCount);
					}
					if(achievement.IsClear_CountKillEnemies2 == 0) {
						PID = PluginIDManager.Instance.GetGameCenterProductID (GameCenterProductID.Medal_of_Valor);
						Goal = 10000;
						int SendCount = TmpCount;
						if (achievement.CountKillEnemies >= Goal) {
							SendCount = Goal - (achievement.CountKillEnemies - TmpCount);
							achievement.IsClear_CountKillEnemies2 = 1;
						}
						SendData_ForAndroid(PID, SendCount);
					}
				}
			}
			break;
		// Same pattern as the single-goal counters above, with a goal of 100.
		case AchievementType.CountCubeGold: {	// 황금상자를 연 횟수
				achievement.CountCubeGold+=TmpCount;
				if(bGameCenterAuth == true && achievement.IsClear_CountCubeGold == 0) {
					PID = PluginIDManager.Instance.GetGameCenterProductID (GameCenterProductID.Cubist);
					Goal = 100;
					if (achievement.CountCubeGold >= Goal) {
						TmpCount = Goal - (achievement.CountCubeGold - TmpCount);
						achievement.IsClear_CountCubeGold = 1;
					}
					SendData_ForAndroid(PID, TmpCount);
				}
			}
			break;
		}
	}

	// 최대값 갱신하는 계열
	public void RenewMaxValue(AchievementType aType, int TmpValue)
	{
		int Goal = 0;
		string PID = string.Empty;
		switch (aType) {
		case AchievementType.MaxCombo: {		// 콤보최고기록
				// The stored maximum only grows; an equal value rewrites the same number.
				if(TmpValue >= achievement.MaxCombo){
					achievement.MaxCombo = TmpValue;
				}

				// Nothing here calls SaveAchievement, so the new maximum and flags reach
				// PlayerPrefs only when a later save runs.
				if(GameCenterManager.isAuthenticated() == true) {
					if(achievement.IsClear_MaxCombo0 == 0) {
						Goal = 100;
						// The goal is checked against this call's value, not the stored MaxCombo,
						// so a record stored while unauthenticated is reported only when a later
						// value reaches the goal again.
						if (TmpValue >= Goal) {
							PID = PluginIDManager.Instance.GetGameCenterProductID(GameCenterProductID.Combination_Lock);
							// A reached threshold is reported with an increment of 0, then flagged
							// so it is sent once.
							SendData_ForAndroid(PID, 0);
							achievement.IsClear_MaxCombo0 = 1;
						}
					}
					if(achievement.IsClear_MaxCombo1 == 0) {
						Goal = 250;
						if (TmpValue >= Goal) {
							PID = PluginIDManager.Instance.GetGameCenterProductID(GameCenterProductID.Combination_Circuit);
							SendData_ForAndroid(PID, 0);
							achievement.IsClear_MaxCombo1 = 1;
						}
					}
				}
			}
			break;
		}
	}

	public void CheckClearEpisode()
	{
		// PC에서 테스트 시엔 사용하지 않는다.
		if(GameCenterManager.isAuthenticated() == false)
			return;

		// Any positive Setting.MissionLevel skips the episode check entirely.
		if (Setting.MissionLevel > 0) {
			return;
		}

		int clearep = GameData.userinfo.ClearEpisode.get ();
		int clearround = GameData.userinfo.ClearRound.get ();

		string PID = string.Empty;
		bool bChange = false;

		{
			// 에피소드0
			if(achievement.IsEp0Clear == 0) {
				// An episode counts as cleared once a later episode is reached, or once round 29
				// of it is cleared; for example clearep 1 with clearround 29 meets both this test
				// and the episode-1 test.
				if(clearep >= 1 || (clearep == 0 && clearround == 29)) {
					PID = PluginIDManager.Instance.GetGameCenterProductID (GameCenterProductID.Island_Escape);
					SendData_ForAndroid(PID, 0);
					achievement.IsEp0Clear = 1;
					bChange = true;
				}
			}
			// 에피소드1 클리어
			if(achievement.IsEp1Clear == 0) {
				if(clearep >= 2 || (clearep == 1 && clearround == 29)) {
					PID = PluginIDManager.Instance.GetGameCenterProductID (GameCenterProductID.Go_with_the_Floe);
					SendData_ForAndroid(PID, 0);
					achievement.IsEp1Clear = 1;
					bChange = true;
				}
			}
			// 에피소드2 클리어
			if(achievement.IsEp2Clear == 0) {
				if(clearep >= 3 || (clearep == 2 && clearround == 29)) {
					PID = PluginIDManager.Instance.GetGameCenterProductID (GameCenterProductID.Work_of_Art);
					SendData_ForAndroid(PID, 0);
					achievement.IsEp2Clear = 1;
					bChange = true;
				}
			}
		}

		// Saves once, and only when at least one flag changed in this call.
		if(bChange == true)
		{
			SaveAchievement();
		}
	}

	public void CheckFurniture()
	{
		// PC에서 테스트 시엔 사용하지 않는다.
		if(GameCenterManager.isAuthenticated() == false)
			return;

		string PID = string.Empty;

		// The recount is skipped only when all three furniture flags are already set.
		if(achievement.IsAntiqueFurniture < 1 || achievement.IsProvenceFurniutre < 1 || achievement.IsModernFurniture < 1)
		{
			int AntiqueFurniture = 0;
			int ProvenceFurniutre = 0;
			int ModernFurniture = 0;
			for (int index = 0; index < GameData.furniture.Count; index++)
			{
				FURNITURE TmpFur = GameData.furniture[index];
				// Entries with Number 2 or 3 are left out; Number 2 entries are the ones
				// CheckAllCat counts.
				if (TmpFur.Number == 2 || TmpFur.Number == 3)
					continue;

				// Index selects the group: 1, 2 and 3 each feed their own count, and any other
				// Index is ignored.
				if(TmpFur.Index == 1) {
					AntiqueFurniture++;
					continue;
				}
				if(TmpFur.Index == 2) {
					ProvenceFurniutre++;
					continue;
				}
				if(TmpFur.Index == 3) {
					ModernFurniture++;
					continue;
				}
			}

			// A group is complete at nine entries; each completed group is flagged, reported and
			// saved on its own.
			if(AntiqueFurniture >= 9) {
				achievement.IsAntiqueFurniture = 1;
				PID = PluginIDManager.Instance.GetGameCenterProductID (GameCenterProductID.Antique_Collector);
				SendData_ForAndroid(PID, 0);
				SaveAchievement();
			}
			if(ProvenceFurniutre >= 9) {
				achievement.IsProvenceFurniutre = 1;
				PID = PluginIDManager.Instance.GetGameCenterProductID (GameCenterProductID.Bonjour);
				SendData_ForAndroid(PID, 0);
				SaveAchievement();
			}
			if(ModernFurniture >= 9) {
				achievement.IsModernFurniture = 1;
				PID = PluginIDManager.Instance.GetGameCenterProductID (GameCenterProductID.Mod_Squad);
				SendData_ForAndroid(PID, 0);
				SaveAchievement();
			}
		}
	}
	public void CheckAllCat()
	{
		// PC에서 테스트 시엔 사용하지 않는다.
		if(GameCenterManager.isAuthenticated() == false)
			return;			

		if(achievement.IsCat < 1)
		{
			int naviCount = 0;
			for (int index = 0; index < GameData.furniture.Count; index++)
			{
				FURNITURE TmpFur = GameData.furniture[index];
				// Only entries with Number 2 count toward this achievement.
				if (TmpFur.Number != 2)
					continue;

				naviCount++;
			}

			// The goal is the number of rows in CV.CatRewardInfo, so the threshold follows that
			// table's size.
			if(naviCount >= CV.CatRewardInfo.GetLength(0))
			{
				achievement.IsCat = 1;
				string PID = PluginIDManager.Instance.GetGameCenterProductID (GameCenterProductID.Cat_Crazy);
				SendData_ForAndroid (PID, 0);
				SaveAchievement();
			}
		} else {
			FADebug.Log ("Already Complete : All Cat");
		}
	}

	public void CheckAllJuice()
	{
		if(GameCenterManager.isAuthenticated() == false)
			return;

		if(achievement.IsAllJuice < 1)
		{
			bool bEnd = false;
			// 과일주스 Max레벨을 해금했는가?
			int JuiceMaxLevel = 6;
			if(
				GameData.userinfo.KillAppleCount.get() >= CV.GetJuiceMaxCountForLevel(JuiceType.Apple, JuiceMaxLevel) &&
				GameData.userinfo.KillOrangeCount.get() >= CV.GetJuiceMaxCountForLevel(JuiceType.Orange, JuiceMaxLevel) &&
				GameData.userinfo.KillPineappleCount.get() >= CV.GetJuiceMaxCountForLevel(JuiceType.Pineapple, JuiceMaxLevel) &&
				GameData.userinfo.KillStrawberryCount.get() >= CV.GetJuiceMaxCountForLevel(JuiceType.Strawberry, JuiceMaxLevel) &&
				GameData.userinfo.KillWatermelonCount.get() >= CV.GetJuiceMaxCountForLevel(JuiceType.Watermelon, JuiceMaxLevel) &&
				GameData.userinfo.KillBananaCount.get() >= CV.GetJuiceMaxCountForLevel(JuiceType.Banana, JuiceMaxLevel) &&
				GameData.userinfo.KillBigAppleCount.get() >= CV.GetJuiceMaxCountForLevel(JuiceType.BigApple, JuiceMaxLevel) &&
				GameData.userinfo.KillPearCount.get() >= CV.GetJuiceMaxCountForLevel(JuiceType.Pear, JuiceMaxLevel))
			{
				bEnd = true;
			}

			if (bEnd == true) {
				achievement.IsAllJuice = 1;
				string PID = PluginIDManager.Instance.GetGameCenterProductID (GameCenterProductID.Juice_Box_Hero);
				SendData_ForAndroid (PID, 0);
				SaveAchievement();
			}
		} else {
			FADebug.Log ("Already Complete : All Juice");
		}
	}

	public void CheckAllMiniSATI()
	{
		// PC에서 테스트 시엔 사용하지 않는다.
		if(GameCenterManager.isAuthenticated() == false)
			return;			

		if(achievement.IsAllMiniSATI < 1)
		{
			bool bEnd = true;
			// All MINISATI entries from index 0 through 43 must be in the collection; the first
			// missing one ends the scan.
			for (int index = 0; index < 44; index++)
			{
				if(BookManager.IsExistPetInCollect("MINISATI", index) == false)
				{
					bEnd = false;
					break;
				}
			}

			if (bEnd == true) {
				achievement.IsAllMiniSATI = 1;
				string PID = PluginIDManager.Instance.GetGameCenterProductID (GameCenterProductID.Mini_Master);
				SendData_ForAndroid (PID, 0);
				SaveAchievement();
			}
		} else {
			FADebug.Log ("Already Complete : All MiniSATI");
		}
	}

	public void CheckAllFruits()
	{
		// PC에서 테스트 시엔 사용하지 않는다.
		if(GameCenterManager.isAuthenticated() == false)
			return;			

		if(achievement.IsAllFruit < 1)
		{
			bool bEnd = true;

			// These are the entries looked up in the "Enemies" collection; each one must be
			// present.
			int []EnemyList = new int [] {0, 10, 11, 12
				, 20, 21, 22, 30, 31, 32, 40, 41, 42, 50, 51, 52, 60, 61, 62, 70, 71, 72, 80
				, 90, 100, 110, 120, 130, 140, 1000, 1001, 1002, 1010, 1011, 1012, 1020, 1021, 1022
				, 1030, 1031, 1032, 1040, 1041, 1042, 1050, 1051, 1052, 1060, 1061, 1062};

			// Stops at the first entry not yet collected, leaving the flag unset.
			for (int index = 0; index < EnemyList.Length; index++)
			{
				if(BookManager.IsExistPetInCollect("Enemies", EnemyList[index]) == false)
				{
					bEnd = false;
					break;
				}
			}

			if (bEnd == true) {
				achievement.IsAllFruit = 1;
				string PID = PluginIDManager.Instance.GetGameCenterProductID (GameCenterProductID.Spotter);
				SendData_ForAndroid (PID, 0);
				SaveAchievement();
			}
		} else {
			FADebug.Log ("Already Complete : All Fruits");
		}
	}

	// 이OS
	private void SendData(string id, float percent)
	{
        if (percent > 1.0f)
            percent = 1.0f;

        KochavaManager.CheckKochava_CompleteAchievement(id);
        GameCenterManager.UpdateAchievement ( id, percent*100.0f);
	}

	// 안드로이드
	private void SendData_ForAndroid(string id, int increaseCount)
	{
        // Passes the increment through unchanged; the one-shot checks above pass 0.
        GameCenterManager.UpdateAchivement_ForAndroid ( id , increaseCount );
	}

}

/// <summary>
/// Plain data record: the Is/IsClear fields hold 0 or 1, and the others hold running counts or the
/// best combo; the save keys repeat these field names.
/// </summary>
public class Achievement
{
	public int BronzeCubeOpenCount = 0;
	public int SilverCubeOpenCount = 0;
	public int IsClear_CountCubeGold = 0;
	public int CountCubeGold = 0;
	public int IsAllFruit = 0;
	public int IsAllMiniSATI = 0;
	public int IsAllJuice = 0;
	public int IsCat = 0;
	public int IsEp0Clear = 0;
	public int IsEp1Clear = 0;
	public int IsEp2Clear = 0;
	public int IsAntiqueFurniture = 0;
	public int IsProvenceFurniutre = 0;
	public int IsModernFurniture = 0;
	public int IsClear_CountIceEnemies = 0;
	public int CountIceEnemies = 0;
	public int IsClear_CountShaker = 0;
	public int CountShaker = 0;
	public int IsClear_MaxCombo0 = 0;
	public int IsClear_MaxCombo1 = 0;
	public int MaxCombo = 0;
	public int IsClear_CountKillStarFruit = 0;
	public int CountKillStarFruit = 0;
	public int IsClear_CountKillBoss = 0;
	public int CountKillBoss = 0;
	public int IsClear_CountKillEnemies0 = 0;
	public int IsClear_CountKillEnemies1 = 0;
	public int IsClear_CountKillEnemies2 = 0;
	public int CountKillEnemies = 0;
	public int IsClear_CountFever = 0;
	public int CountFever = 0;

	/// <summary>
	/// Only clears memory; AchievementReset calls SaveAchievement afterwards so the zeros are also
	/// stored.
	/// </summary>
	public void Reset()
	{
		BronzeCubeOpenCount = 0;
		SilverCubeOpenCount = 0;
		IsClear_CountCubeGold = 0;
		CountCubeGold = 0;
		IsAllFruit = 0;
		IsAllMiniSATI = 0;
		IsAllJuice = 0;
		IsCat = 0;
		IsEp0Clear = 0;
		IsEp1Clear = 0;
		IsEp2Clear = 0;
		IsAntiqueFurniture = 0;
		IsProvenceFurniutre = 0;
		IsModernFurniture = 0;
		IsClear_CountIceEnemies = 0;
		CountIceEnemies = 0;
		IsClear_CountShaker = 0;
		CountShaker = 0;
		IsClear_MaxCombo0 = 0;
		IsClear_MaxCombo1 = 0;
		MaxCombo = 0;
		IsClear_CountKillStarFruit = 0;
		CountKillStarFruit = 0;
		IsClear_CountKillBoss = 0;
		CountKillBoss = 0;
		IsClear_CountKillEnemies0 = 0;
		IsClear_CountKillEnemies1 = 0;
		IsClear_CountKillEnemies2 = 0;
		CountKillEnemies = 0;
		IsClear_CountFever = 0;
		CountFever = 0;
	}
}
