// Stand-in for the game's Kochava analytics wrapper: there is no Kochava SDK here, so every event is dropped and nothing is recorded.
public static class KochavaManager
{
	/// <summary>
	/// Every method here has an empty body and returns void, so any argument, including null or a
	/// negative count, passes without a check or an exception. Callers may call them at any point
	/// in a flow and get nothing back.
	/// </summary>
	public static void CheckKochava_BuyCashItem(string productId, string storeCategory)
	{
	}

	public static void CheckKochava_CompleteAchievement(string id)
	{
	}

	/// <summary>
	/// The stage result comes as separate values, with the play time passed as text rather than a
	/// number. Nothing parses that text, so any format is accepted.
	/// </summary>
	public static void CheckKochava_CompleteStage(int missionLevel, int episode, int stage, bool isClear, int scoreLevel, int totalScore,
		string playTime, int powerShotCount, int bombCount, int revivalCount, int startingCount)
	{
	}

	public static void CheckKochava_GetBattery(string location, int count)
	{
	}

	public static void CheckKochava_GetCash(string location, int count)
	{
	}

	public static void CheckKochava_GetCatReward(string name)
	{
	}

	public static void CheckKochava_GetCube(string location, string cubeLevel)
	{
	}

	public static void CheckKochava_GetGold(string location, int count)
	{
	}

	public static void CheckKochava_GetSATI(string location, int satiType)
	{
	}

	public static void CheckKochava_ShareStage()
	{
	}

	public static void CheckKochava_SpendBattery()
	{
	}

	public static void CheckKochava_SpendCash(string location, int count)
	{
	}

	public static void CheckKochava_SpendGold(string location, int count)
	{
	}

	public static void CheckKochava_StartStage(int missionLevel, int episode, int stage)
	{
	}

	/// <summary>
	/// Events with no arguments, like this one, can fire any number of times, because no state is
	/// kept between calls.
	/// </summary>
	public static void CheckKochava_TutorialComplete()
	{
	}

	public static void CheckKochava_UserLevelup()
	{
	}

	public static void CheckKochava_VirtualCurrencySpend(int cash)
	{
	}
}
