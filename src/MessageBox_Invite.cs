using UnityEngine;

/// <summary>
/// 친구 초대. One box with two views: InviteInit shows how many friends were invited out of the
/// goal (the lobby's invite alert shows until InviteGoal); InviteReward welcomes friends who
/// joined: they are counted (daily mission too) and each pays RewardCashPerFriend gems.
/// </summary>
public class MessageBox_Invite : MessageBoxParent
{
	public const int InviteGoal = 10;
	public const int RewardCashPerFriend = 1;

	public GameObject Go_Invite;
	public GameObject Go_Reward;
	public SpriteText Fnt_InviteCount;
	public SpriteText Fnt_RewardCount;

	public void InviteInit()
	{
		Go_Invite.SetActive(true);
		Go_Reward.SetActive(false);

		RefreshCount();

		Show(this, BoxSize.Short);
		Anim_Show();
	}

	// 초대 버튼: 페이스북 초대의 답(초대한 친구 수)이 보상 창을 연다
	void Invite()
	{
		Android_Facebook.Instance.FB_Invite();
	}

	public void InviteReward(int newCount)
	{
		Go_Invite.SetActive(false);
		Go_Reward.SetActive(true);

		if (newCount > 0)
		{
			GameData.userinfo.InviteCount.Add(newCount);

			if (Mng_DailyMission.Instance != null)
			{
				Mng_DailyMission.Instance.AddValue(MissionKind.B_5_InvitedFriend, newCount);
			}

			int cash = newCount * RewardCashPerFriend;
			if (Mng_Wallet.Instance != null)
			{
				Mng_Wallet.Instance.GetCash(cash, true);
				Mng_Wallet.Instance.RenewGoldCash(null, null);
			}
			else
			{
				GameData.userinfo.Cash.Add(cash);
			}

			GameData.SaveGameData();

			Fnt_RewardCount.Text = string.Format(Localization.instance.Get("CuponRewardMsg_GemSeed"), cash);
		}

		RefreshCount();

		if (Mng_LoaduserInfo.Instance != null)
		{
			Mng_LoaduserInfo.Instance.ShowInviteFriendsIcon();
		}

		Show(this, BoxSize.Short);
		Anim_Show();
	}

	void RefreshCount()
	{
		Fnt_InviteCount.Text = string.Format("{0}/{1}", Mathf.Min(GameData.userinfo.InviteCount.get(), InviteGoal), InviteGoal);
	}

	public override void DieListener()
	{
		if (Mng_UIMoving.Instance != null)
		{
			Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
