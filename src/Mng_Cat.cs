using UnityEngine;

/// <summary>
/// 홈(6)의 고양이. The home's cat goes out on a trip (GameData.SetCatRuturnTime) and comes back
/// after it with a reward: about once a second the return time is checked, and a cat that is back
/// raises the cat badge and Setting.CatRewardFlag, so the home menu's cat (Mng_BtnFunction.GoCat
/// → Mng_Reward.GetCatReward) gives its reward (MessageBox_CatReward), which sends it out again.
/// </summary>
public class Mng_Cat : MonoBehaviour
{
	static Mng_Cat _instance;
	public static Mng_Cat Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(Mng_Cat)) as Mng_Cat;
			}
			return _instance;
		}
	}

	/// <summary>
	/// The cat is back and its reward waits (or its reward box is open).
	/// </summary>
	[HideInInspector]
	public bool ReadyReward = false;

	/// <summary>
	/// Starts at 1 so the first check runs at the first physics step.
	/// </summary>
	float DeltaTime = 1f;

	void Start()
	{
		// 고양이가 있으면 여행 중이어야 한다 (처음이거나 시계가 돌아갔으면 지금부터).
		if (GameData.tutorial.GetCat > 0 && GameData.AvailableCatIndex() >= 0)
		{
			GameData.CheckAvailableCatTimer();
		}
	}

	void FixedUpdate()
	{
		if (ReadyReward)
			return;

		if (GameData.tutorial.GetCat <= 0 || GameData.AvailableCatIndex() < 0)
			return;

		DeltaTime += Time.deltaTime;
		if (DeltaTime < 1f)
			return;
		DeltaTime = 0f;

		// 남은 시간이 0 이상이면 돌아온 것.
		if (GameData.GetRaminTimeOfCat() >= 0)
		{
			SetReadyRewardState(true);
		}
	}

	/// <summary>
	/// Sends the cat (catIndex, the cat furniture shown) on a new trip; a reward it brought back
	/// and was not taken is gone.
	/// </summary>
	public void SetCatReturnTime(int catIndex)
	{
		// 보상을 받고 다시 나가는 것이면 고양이 방문 미션.
		if (ReadyReward && Mng_DailyMission.Instance != null)
		{
			Mng_DailyMission.Instance.AddValue(MissionKind.B_1_GoCat, 1);
		}

		GameData.SetCatRuturnTime(catIndex);

		DeltaTime = 0f;
		SetReadyRewardState(false);
	}

	/// <summary>
	/// true: the cat is back with its reward (badge on); false: the cat is away or its reward box
	/// closed, and the return is watched again.
	/// </summary>
	public void SetReadyRewardState(bool state)
	{
		ReadyReward = state;
		Setting.CatRewardFlag = state;

		if (Mng_CheckNotification.Instance != null)
		{
			if (state)
			{
				Mng_CheckNotification.Instance.Notification(1);
			}
			else
			{
				Mng_CheckNotification.Instance.UnNotification(1);
			}
		}
	}
}
