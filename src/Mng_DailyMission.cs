using UnityEngine;

/// <summary>
/// 일일 미션에 대한 데이터를 갖은 클래스
/// </summary>
public class DailyMission {
	/// <summary>
	/// Kind given to CreateMission; CVDailyMission derives GoalCount from it together with Level.
	/// </summary>
	public MissionKind	mKind;		// 어떤 미션인지
	public MissionReward mReward;	// 어떤 보상을 줄 것인지

	public SInt		Level=new SInt();			// 현재 미션의 레벨
	public SInt		Count=new SInt();			// 현재 수행한 횟수
	public SInt		GoalCount=new SInt();		// 목표 횟수
	public SInt		ClearFlag=new SInt();		// 클리어 유무
	public SInt		GetRewardFlag=new SInt();	// 클리어 했고, 클리어 보상을 받았는지 여부
	public SInt		RewardCount=new SInt();		// 보상갯수

	public DailyMission()
	{
	}

	/// <summary>
	/// mk : Kind, level : 레벨, mR : Reward
	/// </summary>
	public void CreateMission(MissionKind mk, int level, MissionReward mR, int rewardCount)
	{
		mKind = mk;
		Level.set(level);

		Count.set(0);
		ClearFlag.set(0);
		GetRewardFlag.set(0);

		mReward = mR;
		RewardCount.set(rewardCount);

		// GoalCount is derived from kind and level, so it must be set after both are stored.
		GoalCount.set( CVDailyMission.GetMissionStandardValue(mKind, Level.get()) );
	}

	/// <summary>
	/// Marks the mission cleared once Count reaches GoalCount, at most once per mission. Returns
	/// true only on that first clear. The mission is saved on every call, cleared or not.
	/// </summary>
	private bool CheckComplete()
	{
		bool res=false;
		if((Count.get() >= GoalCount.get()) && ClearFlag.get() == 0)
		{
			// Clamp so the shown progress never passes the goal; goal 10 and count 13 is stored as
			// 10.
			Count.set(GoalCount.get());
			ClearFlag.set(1);
			res = true;

			// 배너 표시
			if (Mng_DailyMission.Instance != null) {
				Mng_DailyMission.Instance.CreateBanner (this);
			}
		}

		// 정보를 바로 저장한다.
		if(Mng_DailyMission.Instance != null)
			Mng_DailyMission.Instance.SaveMission();

		return res;
	}

	public void AddValue(int value)
	{
		Count.Add(value);
		CheckComplete();
	}

	/// <summary>
	/// Sets Count outright instead of adding to it. A value below the goal leaves Count at 0, not
	/// at the value passed.
	/// </summary>
	public void CompleteValue(int value)
	{
		Count.set(value);
		bool ret = CheckComplete();

		// 강제로 완료가 되지 않았으면 다시 제로로
		if (!ret) {
			Count.set(0);
		}
	}
}

/// <summary>
/// 모든 미션 클리어 상자의 보상 정보
/// </summary>
public class AllClearRewadInfo {
	public MissionReward	AllClearReward;
	public SInt	 AllClearRewardCount=new SInt();
	/// <summary>
	/// Set once per all-clear box through Setting; the type and index ranges are the ones in these
	/// comments.
	/// </summary>
	public SInt	 BlueprintType=new SInt();	// 난이방식(일반, 실버, 실버, 골드)
	public SInt	 FurnitureType = new SInt();		// 가구타입 (1 앤티크, 2 아르데코, 3 모던)
	public SInt	 FurnitureIndex = new SInt();	// 가구인덱스(1~9)

	public AllClearRewadInfo()
	{
	}

	public void Setting(MissionReward mr, int rewardCount, int blueprintType, int furnitureTpye, int furnitureIndex)
	{
		AllClearReward	=mr;
		AllClearRewardCount.set(rewardCount);
		BlueprintType.set(blueprintType);
		FurnitureType.set(furnitureTpye);
		FurnitureIndex.set(furnitureIndex);
	}

}
