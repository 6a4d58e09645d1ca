using UnityEngine;

/// <summary>
/// Prizes of the three-capsule popup after a stage: amounts of each prize kind and the odds of
/// which capsule class (0 basic, 1 safe, 2 risky) the player's pick turns out to be.
/// </summary>
public static class CV3Capsule
{
	// 캐시 (min..max, both reachable)
	public static readonly int		Cash_A_Min					= 1;
	public static readonly int		Cash_A_Max					= 3;
	public static readonly int		Cash_B_Min					= 3;
	public static readonly int		Cash_B_Max					= 5;
	public static readonly int		Cash_C_Min					= 5;
	public static readonly int		Cash_C_Max					= 10;

	// 코인
	public static readonly int		Coin_A_Min					= 1;
	public static readonly int		Coin_A_Max					= 2;
	public static readonly int		Coin_B_Min					= 2;
	public static readonly int		Coin_B_Max					= 4;

	// 골드: the stage's gold reward (CVGoldExp.GetRewardGold) times the default rate times the
	// rate of the prize.
	public static readonly float	Gold_DefaultRate			= 1.0f;
	public static readonly float	Gold_A_Rate					= 0.5f;
	public static readonly float	Gold_B_Rate					= 1.0f;
	public static readonly float	Gold_C_Rate					= 2.0f;

	// 아이템 개수
	public static readonly int		Item_A						= 1;
	public static readonly int		Item_B						= 2;

	/// <summary>
	/// Gold worth one gem when prizes are compared.
	/// </summary>
	public static readonly int		GoldValuePer1Cash			= 100;

	/// <summary>
	/// Retry price = cheapest remaining prize * bad weight + dearest * good weight (in gems).
	/// </summary>
	public static readonly float	WeightedValueOfBadCapsule	= 0.5f;
	public static readonly float	WeightedValueOfGoodCapsule	= 0.5f;

	/// <summary>
	/// Class of the first pick: basic 50%, safe 35%, risky 15%. In hard mode the risky capsule
	/// comes 5% more often, taken from the basic one.
	/// </summary>
	public static int GetClassSelectedCapsule_First(int MissionLevel, int EpisodeIndex, int StageIndex)
	{
		int basic = 50;
		int safe = 35;

		if (MissionLevel > 0)
		{
			basic -= 5;
		}

		int rand = Random.Range(0, 100);
		if (rand < basic)
		{
			return 0;
		}
		if (rand < basic + safe)
		{
			return 1;
		}
		return 2;
	}

	/// <summary>
	/// Second pick: 0 gives the lowest class left (70%), 1 the highest.
	/// </summary>
	public static int GetClassSelectedCapsule_Second(int MissionLevel, int EpisodeIndex, int StageIndex)
	{
		return (Random.Range(0, 100) < 70) ? 0 : 1;
	}
}
