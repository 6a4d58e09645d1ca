using System;

/// <summary>
/// The player's own progress (GameData.userinfo): level and exp (0-based), gold (Gold) and gems
/// (Cash), energy (Fatigability) and when it was last charged, the frontier of the normal and
/// hard maps (ClearEpisode/ClearRound: the stage to clear next), upgrades, juice bottles and the
/// fruit kills filling them, purchase flags, daily gift and pet event counters, and the times of
/// the cat's return and of the last share reward.
/// </summary>
public class UserInfo
{
	public const int FBRewardCash = 10;

	public SInt Level = new SInt();
	public SInt Exp = new SInt();
	public SInt Gold = new SInt();
	public SInt Cash = new SInt();

	public SInt Fatigability = new SInt();
	public DateTime FatigabilityLastChargingTime = DateTime.MinValue;

	public SInt ClearEpisode = new SInt();
	public SInt ClearRound = new SInt();
	public SInt ClearHardEpisode = new SInt();
	public SInt ClearHardRound = new SInt();

	public SInt EarthLevel = new SInt();
	public SInt MiniSATIInventoryLevel = new SInt();
	public SInt IsOpenedMiniSATISlot = new SInt();
	public SInt IsCheckUseFusionSystem = new SInt();

	public SInt BottleLevel_Apple = new SInt();
	public SInt BottleLevel_BigApple = new SInt();
	public SInt BottleLevel_Pear = new SInt();
	public SInt BottleLevel_Orange = new SInt();
	public SInt BottleLevel_Banana = new SInt();
	public SInt BottleLevel_Strawberry = new SInt();
	public SInt BottleLevel_Pineapple = new SInt();
	public SInt BottleLevel_Watermelon = new SInt();
	public SInt BottleLevel_Peach = new SInt();

	public SInt KillAppleCount = new SInt();
	public SInt KillBigAppleCount = new SInt();
	public SInt KillPearCount = new SInt();
	public SInt KillOrangeCount = new SInt();
	public SInt KillBananaCount = new SInt();
	public SInt KillStrawberryCount = new SInt();
	public SInt KillPineappleCount = new SInt();
	public SInt KillWatermelonCount = new SInt();
	public SInt KillPeachCount = new SInt();

	public SInt IsPurchaseForAnyItem = new SInt();
	public SInt IsPurchaseGem0 = new SInt();
	public SInt IsPurchaseGem1 = new SInt();
	public SInt IsPurchaseGem2 = new SInt();
	public SInt IsPurchaseGem3 = new SInt();
	public SInt IsPurchaseGem4 = new SInt();
	public SInt IsCheckPurchaseLimitedPackage_gold = new SInt();
	public SInt IsCheckPurchaseLimitedPackage_sati4 = new SInt();
	public SInt IsCheckPurchaseLimitedPackage_sati5 = new SInt();
	public SInt IsCheckPurchaseLimitedPackage_sati6 = new SInt();

	public SInt DailyGiftCount = new SInt();
	public SInt DailyGiftDayChecker = new SInt();
	public SInt IsAppRatingCheck = new SInt();
	public SInt InviteCount = new SInt();
	public SInt PetEventCount = new SInt();
	public SInt GetEventPetFlag = new SInt();

	// 페이스북 로그인 보상을 받았는지 (1 = 받음)
	public SInt IsGetFBRewardFlag = new SInt();

	public DateTime CatReturnTime = DateTime.MinValue;
	public DateTime ShareRewardTime = DateTime.MinValue;

	// 서버에 저장한 횟수: 서버 데이터와 로컬 데이터 중 최신을 가린다.
	public double saveCountToServer = 0;

	/// <summary>
	/// Whether the Facebook login reward was given.
	/// </summary>
	public bool IsGetFBReward()
	{
		return IsGetFBRewardFlag.get() > 0;
	}

	/// <summary>
	/// Gives the Facebook login reward (FBRewardCash gems) once; later calls do nothing.
	/// </summary>
	public void GetFBReward()
	{
		if (IsGetFBReward())
			return;

		IsGetFBRewardFlag.set(1);
		Mng_Wallet.Instance.GetCash(FBRewardCash, true);
		Mng_Wallet.Instance.RenewCash(null);
	}

	/// <summary>
	/// Raises the bottle level of that juice by one (the refrigerator's bottle was filled).
	/// </summary>
	public void BottleLevelUp(JuiceType type)
	{
		SInt bottle = GetBottleLevel(type);
		if (bottle != null)
		{
			bottle.Add(1);
			GameData.SaveGameData();
		}
	}

	SInt GetBottleLevel(JuiceType type)
	{
		switch (type)
		{
		case JuiceType.Apple:		return BottleLevel_Apple;
		case JuiceType.BigApple:	return BottleLevel_BigApple;
		case JuiceType.Pear:		return BottleLevel_Pear;
		case JuiceType.Orange:		return BottleLevel_Orange;
		case JuiceType.Banana:		return BottleLevel_Banana;
		case JuiceType.Strawberry:	return BottleLevel_Strawberry;
		case JuiceType.Pineapple:	return BottleLevel_Pineapple;
		case JuiceType.Watermelon:	return BottleLevel_Watermelon;
		case JuiceType.Peach:		return BottleLevel_Peach;
		}
		return null;
	}
}
