/*
 * Shows an ad-reward popup. Init either shows a remove-ads purchase panel with the product price,
 * or picks a reward and fills in its icon, name and count. GetRewardState chooses the reward from
 * a stored cooldown time, the player's gold and current item stocks. Refresh keeps that choice in
 * RewardState and ShowItemCount so GetReward later pays out the same reward. Show starts a video
 * ad, Callback_EndMotion swaps the buttons to a claim state, and GetReward grants the item and
 * closes the popup unless the reward is a cube. The back button stays blocked from Init until
 * DieListener.
 */
using UnityEngine;
using System;

/// <summary>
/// 광고 보여주기
/// </summary>
public class MessageBox_Advertise : MessageBoxParent
{
	/// <summary>
	/// Go_Advertise
	/// </summary>
	public GameObject Go_Advertise;

	/// <summary>
	/// Ps_Item
	/// </summary>
	public PackedSprite Ps_Item;

	/// <summary>
	/// Fnt_Count
	/// </summary>
	public SpriteText Fnt_Count;

	/// <summary>
	/// Fnt_ItemName
	/// </summary>
	public SpriteText Fnt_ItemName;

	/// <summary>
	/// Fnt_Title
	/// </summary>
	public SpriteText Fnt_Title;

	/// <summary>
	/// Fnt_Note
	/// </summary>
	public SpriteText Fnt_Note;

	/// <summary>
	/// Go_SelectCancelBtns
	/// </summary>
	public GameObject Go_SelectCancelBtns;

	/// <summary>
	/// Go_GetRewardBtn
	/// </summary>
	public GameObject Go_GetRewardBtn;

	/// <summary>
	/// Go_Reward
	/// </summary>
	public GameObject Go_Reward;

	/// <summary>
	/// SelectedReward
	/// </summary>
	private SelectedReward RewardState;

	/// <summary>
	/// ShowItemCount
	/// </summary>
	private SInt ShowItemCount = new SInt();

	/// <summary>
	/// Go_RemoveAd
	/// </summary>
	public GameObject Go_RemoveAd;

	/// <summary>
	/// Fnt_RemoveAdPrice
	/// </summary>
	public SpriteText Fnt_RemoveAdPrice;

	/// <summary>
	/// 메시지박스 초기화
	/// </summary>
	/// <param name="IsShowRemoveAd">제거 버튼 표시 여부</param>
	public void Init(bool IsShowRemoveAd)
	{
		// Blocks back-button handling while the popup is open. DieListener lifts this block, so
		// the two calls must stay paired.
		if (BackButtonManager.Instance != null)
			BackButtonManager.Instance.SetBlockState(true);

		// Setting.GoAdvertiseCount is reset to zero each time the popup opens, in both modes.
		Setting.GoAdvertiseCount = 0;
		// With IsShowRemoveAd the reward panel stays hidden and no reward is picked, so
		// RewardState keeps whatever value it already had.
		if (IsShowRemoveAd)
		{
			Go_Advertise.SetActive(false);
			Go_RemoveAd.SetActive(true);
			// The displayed price comes from the store product info for StoreItemID.TestGem10, the
			// same product that RemoveAdvertise buys.
			Fnt_RemoveAdPrice.Text = StoreKitXFruitAttacks.GetProductInfo(StoreItemID.TestGem10).Price;
		}
		else
		{
			Go_RemoveAd.SetActive(false);
			Go_SelectCancelBtns.SetActive(true);
			// The claim button stays hidden until Callback_EndMotion swaps it in for the
			// select/cancel pair.
			Go_GetRewardBtn.SetActive(false);

			Refresh();
		}
		Show(this, BoxSize.Half);
		Anim_Show();
	}

	/// <summary>
	/// Refresh
	/// </summary>
	private void Refresh()
	{
		Fnt_Title.Text = Localization.instance.Get("UIShowAdvertise");
		Fnt_Note.Text = Localization.instance.Get("UIShowAdvertiseNote");
		// The state picked here is kept for GetReward, which pays out whatever this method
		// displayed.
		RewardState = GetRewardState();

		int rewardLevel = 0;
		int rewardCount = 0;

		// Only per-level rewards read their count from CV.GetLevelOfAdvertise. GemSeed is fixed at
		// one below, and ShakeSpeedUp and None keep zero.
		if (RewardState != SelectedReward.None &&
			RewardState != SelectedReward.GemSeed &&
			RewardState != SelectedReward.ShakeSpeedUp)
		{
			rewardCount = CV.GetLevelOfAdvertise(RewardState, GameData.userinfo.Level.get());
		}

		string itemName = string.Empty;

		switch (RewardState)
		{
			case SelectedReward.GemSeed:
				{
					rewardLevel = 0;
					rewardCount = 1;
					itemName = "UIGemSeed";
					break;
				}
			case SelectedReward.Seed:
				{
					rewardLevel = 1;
					itemName = "UIGoldenSeed";
					break;
				}
			case SelectedReward.BombItems:
				{
					rewardLevel = 2;
					itemName = "UICapsule1";
					break;
				}
			case SelectedReward.RevivalItems:
				{
					rewardLevel = 3;
					itemName = "UICapsule2";
					break;
				}
			case SelectedReward.ChanceItems:
				{
					rewardLevel = 4;
					itemName = "UICapsule0";
					break;
				}
			case SelectedReward.Cube:
				{
					// For cubes the count is a tier, not an amount. Values 0, 1 and 2 pick bronze,
					// silver and gold, with animation frames 5, 6 and 7. Any other value leaves
					// rewardLevel at 0 and sets no name.
					switch (rewardCount)
					{
						case 0:
							rewardLevel = 5;
							itemName = "UIBronzeCube";
							break;
						case 1:
							rewardLevel = 6;
							itemName = "UISilverCube";
							break;
						case 2:
							rewardLevel = 7;
							itemName = "UIGoldenCube";
							break;
					}
					break;
				}
			case SelectedReward.NormalTicket:
				{
					rewardLevel = 8;
					itemName = "UIEnterNormalCapsule";
					break;
				}
			case SelectedReward.ShakeSpeedUp:
				{
					rewardLevel = 9;
					itemName = string.Empty;
					break;
				}
		}

		// With no name key (None or ShakeSpeedUp), the name label keeps its previous text.
		if (string.IsNullOrEmpty(itemName) == false)
			Fnt_ItemName.Text = Localization.instance.Get(itemName);

		// rewardLevel is the animation index for the item icon. None falls through with 0, the
		// same frame as GemSeed.
		Ps_Item.PlayAnim(rewardLevel);

		string countStr = string.Empty;
		// Counts show as "x3" and so on. Zero counts and cube tiers show an empty label.
		if (rewardCount > 0 && RewardState != SelectedReward.Cube)
			countStr = string.Format("x{0}", rewardCount);

		Fnt_Count.Text = countStr;
		// Stored so that GetReward grants exactly the shown count, for example 3 bomb items, or
		// reads it back as the cube tier.
		ShowItemCount.set(rewardCount);
	}

	/// <summary>
	/// 보상 보여주기
	/// </summary>
	private void Show()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		// Starts the video ad for zone FreeRandomItem. Nothing is paid out here; the reward is
		// granted later through GetReward.
		ADCAdManager.ShowVideoAdByZoneKey("FreeRandomItem", false, false);
	}

	/// <summary>
	/// 보상 받지 않음
	/// </summary>
	private void DontShow()
	{
		Off();
	}

	/// <summary>
	/// AdvertiseEnd
	/// </summary>
	public void Callback_EndMotion()
	{
		Fnt_Title.Text = Localization.instance.Get("UIShowAdvertiseComplete");
		Fnt_Note.Text = string.Empty;
		// Moves the reward display to (0, 40, 0) for the completed layout before swapping in the
		// claim button.
		Go_Reward.transform.localPosition = new Vector3(0, 40, 0);
		Go_SelectCancelBtns.SetActive(false);
		Go_GetRewardBtn.SetActive(true);
	}

	/// <summary>
	/// 보상 받기
	/// </summary>
	private void GetReward()
	{
		int cnt = ShowItemCount.get();
		// die decides whether the popup closes after granting. Only the Cube case clears it and
		// keeps the popup open.
		bool die = true;

		switch (RewardState)
		{
			case SelectedReward.GemSeed:
				{
					// GemSeed hands over to Mng_Reward.ShowFreeGemDelay instead of adding items
					// here.
					if (Mng_Reward.Instance != null)
					Mng_Reward.Instance.ShowFreeGemDelay(false);

					break;
				}
			case SelectedReward.Seed:
				{
					if (Mng_Wallet.Instance != null)
					{
						Mng_Wallet.Instance.GetGold(cnt, 0, true);
						Mng_Wallet.Instance.RenewGold(null);
					}
					break;
				}
			case SelectedReward.BombItems:
				{
					GameData.items.BoomItemCount.Add(cnt);
					GameData.SaveGameData();

					break;
				}
			case SelectedReward.RevivalItems:
				{
					GameData.items.RevivalItemCount.Add(cnt);
					GameData.SaveGameData();

					break;
				}
			case SelectedReward.ChanceItems:
				{
					GameData.items.RandomItemCupon.Add(cnt);
					GameData.SaveGameData();

					break;
				}
			case SelectedReward.Cube:
				{
					if (Mng_Cube.Instance != null)
					{
						// cnt is the cube tier set by Refresh. Values other than 0, 1 and 2 create
						// no cube.
						switch (cnt)
						{
							case 0:
								Mng_Cube.Instance.Create(CV.CUBE.BRONZE);
								break;
							case 1:
								Mng_Cube.Instance.Create(CV.CUBE.SILVER);
								break;
							case 2:
								Mng_Cube.Instance.Create(CV.CUBE.GOLD);
								break;
						}
					}

					die = false;
					break;
				}
			case SelectedReward.NormalTicket:
				{
					GameData.items.NormalCapsuleCupon.Add(cnt);
					GameData.SaveGameData();
					// Sets the CuponNoti preference to 1, then refreshes the stage coupons and the
					// mini SATI open check so other screens pick up the new ticket.
					PlayerPrefs.SetInt("CuponNoti", 1);
					if (Mng_Stage.Instance != null)
					Mng_Stage.Instance.NewCuponSetting();

					if (Mng_LoaduserInfo.Instance != null)
						Mng_LoaduserInfo.Instance.CheckMiniSATIOpen();

					break;
				}
			// ShakeSpeedUp grants nothing here. Like None, it only closes the popup.
			case SelectedReward.ShakeSpeedUp:
				{
					break;
				}
		}
		if(die)
			Off();
	}

	/// <summary>
	/// GetRewardState
	/// </summary>
	/// <returns></returns>
	private SelectedReward GetRewardState()
	{
		SelectedReward rState = SelectedReward.None;

		// The cooldown defaults to the current server time. It is replaced by the stored
		// AdcolonyOpenTime when that preference is non-empty.
		DateTime CoolDownTime = GameData.GetCurrentServerTime();
		if (string.IsNullOrEmpty(PlayerPrefs.GetString("AdcolonyOpenTime", string.Empty)) == false)
		{
			CoolDownTime = Mng_Reward.Instance.LoadTimePlayerprefs("AdcolonyOpenTime");
		}
		var timespan = (GameData.GetCurrentServerTime() - CoolDownTime);

		// A negative span means the stored time is still in the future, so a non-gem reward is
		// chosen. Otherwise GemSeed is offered.
		if(timespan.TotalSeconds < 0)
		{
//4.Free Seed
			int currentMainSeedCount = CV.GetLevelOfAdvertise(SelectedReward.Seed, GameData.userinfo.Level.get());			
			// Seed wins when the player's gold is at most 1.5 times the level's seed reward. With
			// a reward of 100, 150 gold gives Seed and 151 gold does not.
			if(currentMainSeedCount*1.5f>= GameData.userinfo.Gold.get())
			{
				rState = SelectedReward.Seed;
			}
			else
			{
				// count runs from 3 to 10, so there are at most eight draws. Values 0–32, 33–65
				// and 66–99 pick bomb, revival or chance capsules. A capsule is taken only if its
				// tutorial flag is above zero and the player holds none of it.
				int count = 3;
				bool isGot = false;
//1.Capsule
				while(count <= 10)
				{
					int random = UnityEngine.Random.Range(0,100);
					if(random < 33)
					{
						if(GameData.tutorial.GetItem_BombCapsule > 0 && GameData.items.BoomItemCount.get() == 0 )
						{
							rState = SelectedReward.BombItems;

							isGot = true;
							break;
						}
					}
					else if(random < 66)
					{
						if(GameData.tutorial.GetItem_RevivalCapsule > 0 && GameData.items.RevivalItemCount.get() == 0)
						{
							rState = SelectedReward.RevivalItems;

							isGot = true;
							break;
						}
					}
					else if(random >= 66)
					{
						if(GameData.tutorial.GetItem_RandomCapsule > 0 && GameData.items.RandomItemCupon.get() == 0)
						{
							rState = SelectedReward.ChanceItems;

							isGot = true;
							break;
						}
					}

					count++;
				}
				// If no draw hit, 61 of the 100 values (0 to 60) give Cube and the rest give
				// NormalTicket.
				if (isGot == false)
				{
//3.Cube or Selective item Ticket
					{
						int random = UnityEngine.Random.Range(0,100);
						if(random <= 60)
						{
							rState = SelectedReward.Cube;
						}
						else
						{
							rState = SelectedReward.NormalTicket;
						}
					}
				}
			}
		}
		else
		{
			rState = SelectedReward.GemSeed;
		}

		return rState;
	}

	/// <summary>
	/// RemoveAdvertise
	/// </summary>
	private void RemoveAdvertise()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		// Only result 2 shows the purchase message and ends the server block. Any other result
		// leaves the popup as it is.
		int result = StoreKitXFruitAttacks.BeginPurchase(StoreItemID.TestGem10);
		if (result == 2)   //ResultSuccess
		{
			if (Mng_MessageBox.instance != null)
				Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0, 0, -120),
					Localization.instance.Get("YouWillBeDead_Purchase"));

			if (Mng_Server.Instance != null)
				Mng_Server.Instance.BlockEnd();
		}
	}

	/// <summary>
	/// RemoveAd_Die
	/// </summary>
	private void RemoveAd_Die()
	{
		// Writes 0 to DontShowRemoveAdvertise before closing.
		PlayerPrefs.SetInt("DontShowRemoveAdvertise", 0);
		Off();
	}

	/// <summary>
	/// Pop Up 꺼질때 처리하는 부분
	/// </summary>
	public override void DieListener()
	{
		// Lets the popup stack show its next queued popup, then releases the back-button block
		// taken in Init.
		if (Mng_MessageBoxStack.Instance != null)
			Mng_MessageBoxStack.Instance.ShowNextPopup(true);

		if (BackButtonManager.Instance != null)
			BackButtonManager.Instance.SetBlockState(false);

		if (Mng_UIMoving.Instance != null)
			Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
	}
}
