using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Procurios.Public;

/// <summary>
/// 스테이지 데이터와 기록. Stage data per mission level (0 normal, 1 hard), episode (0..2) and stage
/// (0..29, and 30 for the episode's survival banner), and the player's stage records.
/// The stage data is a table: enemy kinds open one after another along the map (the same order in
/// both modes), their level follows CVEnemiesLevel, every fifth stage is a boss stage (as CheckStage
/// draws it) and the star lines rise with the level.
/// The records are kept in PlayerPrefs "StageRecord" (JSON, encoded by Encryptor) and read anew on
/// each call, so a reset of the prefs is seen at once.
/// </summary>
public static class StageManager
{
	public const int StageCountOfEpisode = 30;
	public const int SurvivalStageIndex = 30;

	const string SaveKey = "StageRecord";

	// 일반 과일이 처음 나오는 스테이지 (에피소드*30 + 스테이지)
	static readonly EnemiesType[] FruitKinds = {
		EnemiesType.Apple, EnemiesType.Orange, EnemiesType.Strawberry, EnemiesType.Pineapple,
		EnemiesType.Watermelon, EnemiesType.Pear, EnemiesType.Banana, EnemiesType.AppleHard,
		EnemiesType.Kiwano };
	static readonly int[] FruitOpenStage = { 0, 3, 8, 13, 18, 23, 30, 38, 48 };

	// 한 스테이지에는 사과와 가장 최근에 나온 과일 네 종류까지 (모두 다섯)
	const int FruitKindsOfStage = 5;

	// 드랍쉽: 가장 최근에 나온 한 종류가 5 스테이지마다 (스테이지 2, 7, 12 ...)
	static readonly EnemiesType[] DropShipKinds = {
		EnemiesType.DropShipApple, EnemiesType.DropShipOrange, EnemiesType.DropShipStrawberry,
		EnemiesType.DropShipPineapple, EnemiesType.DropShipWatermelon };
	static readonly int[] DropShipOpenStage = { 6, 11, 16, 21, 26 };

	// 보스: 에피소드 x 막(스테이지/5). 첫 에피소드의 스테이지 4는 튜토리얼이라 보스가 없다.
	static readonly EnemiesType[,] BossKinds = {
		{ EnemiesType.BossApple, EnemiesType.BossApple, EnemiesType.BossOrange, EnemiesType.BossStrawberry, EnemiesType.BossPineapple, EnemiesType.BossWatermelon },
		{ EnemiesType.BossApple, EnemiesType.BossOrange, EnemiesType.BossStrawberry, EnemiesType.BossPineapple, EnemiesType.BossWatermelon, EnemiesType.BossPear },
		{ EnemiesType.BossPear, EnemiesType.BossOrange, EnemiesType.BossStrawberry, EnemiesType.BossPineapple, EnemiesType.BossWatermelon, EnemiesType.BossAppleHard } };

	// 별 기준 점수: 기본 + 레벨당 증가, 보스 스테이지는 1.5배
	const int ScoreLimitBase = 200;
	const int ScoreLimitPerLevel = 20;

	#region Stage data

	public static StageInfo GetStageInfo(int missionLevel, int episode, int stage)
	{
		StageInfo info = new StageInfo(missionLevel, episode, stage);
		info.playType = GetPlayType(missionLevel, episode, stage);
		info.NeedCoin = 1;

		int level = CVEnemiesLevel.GetLevelOfEnemies(missionLevel, episode, stage);
		int progress = GetProgress(episode, stage);

		// 일반 과일: 사과와, 열린 종류 중 최근 것들
		int opened = 0;
		for (int i = 0; i < FruitKinds.Length; i++)
		{
			if (progress >= FruitOpenStage[i])
			{
				opened = i + 1;
			}
		}
		info.SetLevel(FruitKinds[0], level);
		for (int i = Mathf.Max(1, opened - (FruitKindsOfStage - 1)); i < opened; i++)
		{
			info.SetLevel(FruitKinds[i], level);
		}

		if (info.playType != PlayType.Survival)
		{
			// 드랍쉽
			if (stage % 5 == 2)
			{
				for (int i = DropShipKinds.Length - 1; i >= 0; i--)
				{
					if (progress >= DropShipOpenStage[i])
					{
						info.SetLevel(DropShipKinds[i], level);
						break;
					}
				}
			}

			// 보스
			if (info.playType == PlayType.Boss)
			{
				int act = Mathf.Clamp(stage / 5, 0, BossKinds.GetLength(1) - 1);
				info.SetLevel(BossKinds[ClampEpisode(episode), act], level);
			}
		}

		int scoreBase = ScoreLimitBase + ScoreLimitPerLevel * level;
		if (info.playType == PlayType.Boss)
		{
			scoreBase = scoreBase * 3 / 2;
		}
		info.ScoreLimit0 = scoreBase;
		info.ScoreLimit1 = scoreBase * 2;
		info.ScoreLimit2 = scoreBase * 3;
		info.ScoreLimit3 = scoreBase * 4;

		return info;
	}

	/// <summary>
	/// Stage 30 of an episode is its survival stage; every fifth stage (4, 9, 14...) is a boss
	/// stage, except stage 4 of the first episode; the rest are normal stages.
	/// </summary>
	public static PlayType GetPlayType(int missionLevel, int episode, int stage)
	{
		if (stage >= SurvivalStageIndex)
		{
			return PlayType.Survival;
		}

		if ((stage + 1) % 5 == 0 && !(episode == 0 && stage == 4))
		{
			return PlayType.Boss;
		}

		return PlayType.Normal;
	}

	// 맵 위의 진행 위치: 서바이벌은 에피소드의 마지막 스테이지와 같다
	static int GetProgress(int episode, int stage)
	{
		return ClampEpisode(episode) * StageCountOfEpisode + Mathf.Clamp(stage, 0, StageCountOfEpisode - 1);
	}

	static int ClampEpisode(int episode)
	{
		return Mathf.Clamp(episode, 0, (int)EpisodeType.Count - 1);
	}

	#endregion

	#region Stage records

	/// <summary>
	/// The record of a stage; a stage without one gives a new empty record (not stored until
	/// SetStageRecord).
	/// </summary>
	public static StageRecord GetStageRecord(int missionLevel, int episode, int stage)
	{
		List<StageRecord> list = LoadRecords();
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].MissionLevel == missionLevel && list[i].EpisodeIndex == episode && list[i].StageIndex == stage)
			{
				return list[i];
			}
		}

		return new StageRecord(missionLevel, episode, stage);
	}

	/// <summary>
	/// Stores the record, replacing the one of the same stage. A new best score goes to the
	/// server's stage ranking (Mng_Server.SendNewRecord, queued until it is sent).
	/// </summary>
	public static void SetStageRecord(StageRecord record)
	{
		if (record == null)
			return;

		List<StageRecord> list = LoadRecords();
		bool replaced = false;
		int previousBest = 0;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].MissionLevel == record.MissionLevel && list[i].EpisodeIndex == record.EpisodeIndex && list[i].StageIndex == record.StageIndex)
			{
				previousBest = list[i].BestScore;
				list[i] = record;
				replaced = true;
				break;
			}
		}

		if (!replaced)
		{
			list.Add(record);
		}

		SaveRecords(list);

		if (record.BestScore > previousBest && Mng_Server.Instance != null)
		{
			Mng_Server.Instance.SendNewRecord(record.MissionLevel, record.EpisodeIndex, record.StageIndex, record.BestScore);
		}
	}

	/// <summary>
	/// Every stored record (stages played at least once).
	/// </summary>
	public static List<StageRecord> GetListStageRecords()
	{
		return LoadRecords();
	}

	/// <summary>
	/// Fills the map's star table: "missionLevel_episode_stage" -> stars of that stage's record.
	/// </summary>
	public static void SetStarScoreLevel(Dictionary<string, int> dic)
	{
		if (dic == null)
			return;

		List<StageRecord> list = LoadRecords();
		for (int i = 0; i < list.Count; i++)
		{
			string key = string.Format("{0}_{1}_{2}", list[i].MissionLevel, list[i].EpisodeIndex, list[i].StageIndex);
			dic[key] = list[i].ScoreLevel;
		}
	}

	static List<StageRecord> LoadRecords()
	{
		List<StageRecord> list = new List<StageRecord>();

		string json = Encryptor.GetDecryptString(PlayerPrefs.GetString(SaveKey, string.Empty), false);
		if (string.IsNullOrEmpty(json))
			return list;

		Hashtable root = JSON.JsonDecode(json) as Hashtable;
		if (root == null)
			return list;

		ArrayList records = root["Records"] as ArrayList;
		if (records == null)
			return list;

		for (int i = 0; i < records.Count; i++)
		{
			Hashtable data = records[i] as Hashtable;
			if (data == null)
				continue;

			StageRecord record = new StageRecord(ToInt(data["M"]), ToInt(data["E"]), ToInt(data["S"]));
			record.PlayCount = ToInt(data["P"]);
			record.ClearCount = ToInt(data["C"]);
			record.BestScore = ToInt(data["B"]);
			record.BestGold = ToInt(data["G"]);
			record.ScoreLevel = ToInt(data["L"]);
			record.ClearHiddenMission = ToInt(data["H"]) > 0;
			list.Add(record);
		}

		return list;
	}

	static void SaveRecords(List<StageRecord> list)
	{
		ArrayList records = new ArrayList();
		for (int i = 0; i < list.Count; i++)
		{
			Hashtable data = new Hashtable();
			data["M"] = list[i].MissionLevel;
			data["E"] = list[i].EpisodeIndex;
			data["S"] = list[i].StageIndex;
			data["P"] = list[i].PlayCount;
			data["C"] = list[i].ClearCount;
			data["B"] = list[i].BestScore;
			data["G"] = list[i].BestGold;
			data["L"] = list[i].ScoreLevel;
			data["H"] = list[i].ClearHiddenMission ? 1 : 0;
			records.Add(data);
		}

		Hashtable root = new Hashtable();
		root["Records"] = records;

		PlayerPrefs.SetString(SaveKey, Encryptor.GetEncryptString(JSON.JsonEncode(root), false));
	}

	static int ToInt(object value)
	{
		if (value == null)
			return 0;

		return Convert.ToInt32(value);
	}

	#endregion
}
