using UnityEngine;

/// <summary>
/// Gold and experience a stage gives, and what a star fruit drops. A stage's number is
/// episode * 30 + stage; hard mode pays half again.
/// </summary>
public static class CVGoldExp
{
	const int StagesPerEpisode = 30;

	/// <summary>
	/// Share of the experience kept when the stage is failed.
	/// </summary>
	public static readonly float	FailRate				= 0.3f;

	/// <summary>
	/// Experience bonus (added to the x1 multiplier) by the score level reached (0..3).
	/// </summary>
	public static readonly float[]	ExpBonus_ScoreLevel		= { 0f, 0.1f, 0.2f, 0.3f };

	/// <summary>
	/// Bonus at a full earth shield, scaled by the health left.
	/// </summary>
	public static readonly float	ExpBonus_Shield			= 0.2f;

	/// <summary>
	/// Bonus per combo of the best combo (a 50 combo adds 0.1).
	/// </summary>
	public static readonly float	ExpBonus_BestCombo		= 0.002f;

	/// <summary>
	/// Level-up rewards by the level left (0-based); the last entry serves higher levels.
	/// </summary>
	public static readonly int[]	ExpUserLevelUpRewardGold	= LevelTable(500, 100, 50);
	public static readonly int[]	ExpUserLevelUpRewardCash	= LevelTable(1, 0.1f, 50);

	public static float GetRewardExp(int MissionLevel, int EpisodeIndex, int StageIndex)
	{
		float exp = 20f + 2f * StageNumber(EpisodeIndex, StageIndex);
		if (MissionLevel > 0)
		{
			exp *= 1.5f;
		}
		return exp;
	}

	public static float GetRewardGold(SInt MissionLevel, SInt EpisodeIndex, SInt StageIndex)
	{
		float gold = 100f + 10f * StageNumber(EpisodeIndex.get(), StageIndex.get());
		if (MissionLevel.get() > 0)
		{
			gold *= 1.5f;
		}
		return gold;
	}

	/// <summary>
	/// Random box a star fruit drops: gold (A) 5%, silver (B) 25%, bronze (C) the rest; hard mode
	/// makes A and B 5% likelier each.
	/// </summary>
	public static EatingItemType GetItemType(int MissionLevel, int EpisodeIndex, int StageIndex)
	{
		int rateA = 5;
		int rateB = 25;
		if (MissionLevel > 0)
		{
			rateA += 5;
			rateB += 5;
		}

		int rand = Random.Range(0, 100);
		if (rand < rateA)
		{
			return EatingItemType.RandomBoxA;
		}
		if (rand < rateA + rateB)
		{
			return EatingItemType.RandomBoxB;
		}
		return EatingItemType.RandomBoxC;
	}

	static int StageNumber(int EpisodeIndex, int StageIndex)
	{
		return Mathf.Max(0, EpisodeIndex * StagesPerEpisode + StageIndex);
	}

	static int[] LevelTable(int first, float step, int count)
	{
		int[] table = new int[count];
		for (int i = 0; i < count; i++)
		{
			table[i] = first + (int)(step * i);
		}
		return table;
	}
}
