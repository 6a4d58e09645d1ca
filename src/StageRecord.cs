using System.Collections.Generic;

/// <summary>
/// 스테이지 기록. The player's record of one stage (mission level, episode, stage): plays, clears,
/// best score and gold, the stars (ScoreLevel 0..3) and whether its hidden mission was ever
/// cleared. StageManager keeps the records; a stage never played gives an empty record.
/// </summary>
public class StageRecord
{
	/// <summary>
	/// Name of the player's own row in the local ranking (Mng_Ranking, Mng_Server.RenewBot and
	/// LIC_RankInfo look for it).
	/// </summary>
	public const string MyRankerName = "MyBMK";

	/// <summary>
	/// Bots of the local ranking; LIC_RankInfo shows the ids "0".."4" as the resident names.
	/// </summary>
	public const int BotCount = 5;

	public int MissionLevel;
	public int EpisodeIndex;
	public int StageIndex;

	public int PlayCount;
	public int ClearCount;
	public int BestScore;
	public int BestGold;

	// 별 갯수 (0~3): 가장 좋았던 판의 기록
	public int ScoreLevel;

	public bool ClearHiddenMission;

	public StageRecord()
	{
	}

	public StageRecord(int missionLevel, int episodeIndex, int stageIndex)
	{
		MissionLevel = missionLevel;
		EpisodeIndex = episodeIndex;
		StageIndex = stageIndex;
	}

	public int GetBestScore()
	{
		return BestScore;
	}

	/// <summary>
	/// Adds one finished play. Every play counts and may raise the best score and best gold; the
	/// stars are earned only by a clear, from the stage's score limits, and never go down.
	/// </summary>
	public void AddPlayResult(bool IsClear, int Score, int Gold, StageInfo stageInfo)
	{
		PlayCount++;

		if (Score > BestScore)
		{
			BestScore = Score;
		}

		if (Gold > BestGold)
		{
			BestGold = Gold;
		}

		if (IsClear)
		{
			ClearCount++;

			if (stageInfo != null)
			{
				int level = stageInfo.GetScoreLevel(Score);
				if (level > ScoreLevel)
				{
					ScoreLevel = level;
				}
			}
		}
	}

	/// <summary>
	/// Local ranking of the stage (used when no Facebook ranking is available): the five bots,
	/// whose scores follow the stage's star lines, and the player's best as "MyBMK" once the stage
	/// has been played, highest score first. A player tied with a bot is listed above it.
	/// </summary>
	public List<RankerInfo> GetLocalRankList(bool IsIncludeMyRecord = true)
	{
		StageInfo info = StageManager.GetStageInfo(MissionLevel, EpisodeIndex, StageIndex);

		// 봇 0이 가장 높다: 별 3개 기준을 넘는 점수부터 별 1개 기준까지
		int[] botScores = new int[BotCount]
		{
			info.ScoreLimit3 + (info.ScoreLimit3 - info.ScoreLimit2),
			info.ScoreLimit3,
			info.ScoreLimit2,
			info.ScoreLimit1,
			info.ScoreLimit0,
		};

		List<RankerInfo> list = new List<RankerInfo>();
		for (int i = 0; i < BotCount; i++)
		{
			list.Add(new RankerInfo(i.ToString(), botScores[i]));
		}

		if (IsIncludeMyRecord && PlayCount > 0)
		{
			RankerInfo me = new RankerInfo(MyRankerName, BestScore);

			int index = list.Count;
			for (int i = 0; i < list.Count; i++)
			{
				if (BestScore >= list[i].Score)
				{
					index = i;
					break;
				}
			}
			list.Insert(index, me);
		}

		return list;
	}
}
