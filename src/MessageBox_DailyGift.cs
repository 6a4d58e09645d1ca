/*
 * Shows the daily attendance gift box: stamps for days already collected, the amounts for the
 * numbered reward days, a furniture-or-cube slot and a weekday item. Init picks the furniture and
 * the item up front. When IsNew is true, a full-screen action button sends a tap to Gift, which
 * plays the stamp animation once and then calls GetReward. GetReward grants the reward for the
 * current count, saves, and opens the mini result box. AutoDie waits for that mini box to be
 * destroyed before closing this one. The value 100 marks "none" for both FurnitureNum and
 * CubeLevel, as the checks against 100 show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MessageBox_DailyGift : MessageBoxParent
{
	public SpriteText Fnt_Day1_Cash;
	public SpriteText Fnt_Day3_Cash;
	public SpriteText Fnt_Day4_Elec;
	public SpriteText Fnt_Day6_Item;

	public GameObject [] Go_Stamps;
	public GameObject [] Go_Furniture_Cube;

	public PackedSprite Ps_Item;
	public UIButton Btn_Action;
	public GameObject Go_ExitBtn;

	/// <summary>
	/// Set on the first tap so repeated taps on the full-screen button can't restart the animation
	/// or grant twice; nothing here resets it, so one instance grants at most once.
	/// </summary>
	bool GiftFlag = false;
	/// <summary>
	/// Weekday item choice 0..2 set in SetItem; it picks both the sprite frame shown and which item
	/// counter GetReward adds to.
	/// </summary>
	SInt ItemNumber = new SInt();
	/// <summary>
	/// Furniture number chosen by SetFurniture, or 100 when no furniture is offered; GetReward
	/// passes it to the mini box even when slot 4 isn't the one claimed.
	/// </summary>
	SInt FurnitureNum = new SInt();
	SInt CubeLevel = new SInt(); // 출첵해서 받는 것은 0,1만 적용.

	/// <summary>
	/// Fills labels, stamps and reward slots from saved data; IsNew decides whether a tap claims
	/// today's gift or the box is view-only with its exit button.
	/// </summary>
	public void Init(bool IsNew)
	{
		// 여기는 데일리 실행연수만큼 보여주기 해줌. 클릭할때마다 다음 스탬프가 하나씩 추가됨.
		// 보상처리는 바로 할 필요 없음.
		Fnt_Day1_Cash.Text = string.Format("x{0}", CV.DailyItemCount[0]);
		Fnt_Day3_Cash.Text = string.Format("x{0}", CV.DailyItemCount[2]);
		Fnt_Day4_Elec.Text = string.Format("x{0}", CV.DailyItemCount[3]);
		Fnt_Day6_Item.Text = string.Format("x{0}", CV.DailyItemCount[5]);
		Go_ExitBtn.SetActive(true);
		// Starts at 100 so a box closed without claiming is not treated as a cube grant in
		// DieListener.
		CubeLevel.set(100);

		// Shows the first DailyGiftCount stamps: with count 3, stamps 0..2 are on and the rest
		// off, and stamp 3 is the one AnimationCoroutine drops in next.
		int count = GameData.userinfo.DailyGiftCount.get();
		for(int i = 0; i < Go_Stamps.Length; i++)
		{
			if(i < count)
				Go_Stamps[i].SetActive(true);
			else
				Go_Stamps[i].SetActive(false);
		}

		// Chosen before any tap so the furniture and item on screen are the same ones GetReward
		// later grants.
		SetFurniture();
		SetItem();

		// Clears any handler left from an earlier Init; without IsNew, tapping the action button
		// does nothing.
		Btn_Action.scriptWithMethodToInvoke = null;
		Btn_Action.methodToInvoke = string.Empty;

		if(IsNew)
		{
			// Back navigation stays blocked until GetReward releases it, and the exit button is
			// hidden, so the box can't be left mid-claim.
			if(BackButtonManager.Instance != null) BackButtonManager.Instance.SetBlockState(true);
			Go_ExitBtn.SetActive(false);
			Btn_Action.scriptWithMethodToInvoke = this;
			Btn_Action.methodToInvoke = "Gift";
			// Includes inactive children. The item whose Day equals count is today's slot: its
			// animation starts, and the action button is stretched to screen size and pulled
			// forward to z -5 so any tap lands on it.
			UI_DailyGiftItem [] DailyItems = this.GetComponentsInChildren<UI_DailyGiftItem>(true);

			if(DailyItems != null)
			{
				for(int i = 0; i < DailyItems.Length; i++)
				{
					int day = (int)DailyItems[i].Day;

					if(day == count)
					{
						DailyItems[i].StartAnimation(); //메시지 박스가 켜질 때 콜함수
						Vector3 pos = Vector3.zero;
						pos.z -= 5f;
						Btn_Action.transform.localPosition = pos;
						Btn_Action.width = Screen.width;
						Btn_Action.height = Screen.height;
						break;
					}
				}
			}
		}

		Show(this, MessageBoxParent.BoxSize.None);

		Anim_Show();
	}

	/// <summary>
	/// Collects unowned furniture numbers 0..10, excluding 2, among entries with Index 1 and picks
	/// one at random; nothing is offered until GetTV is positive, or once 10 or more such entries
	/// are owned.
	/// </summary>
	void SetFurniture()
	{
		List<int> NoHaveFur = new List<int>();

		if(GameData.tutorial.GetTV > 0)
		{
			List<FURNITURE> furs = new List<FURNITURE>();
			for(int i = 0; i < GameData.furniture.Count; i++)
			{
				if(GameData.furniture[i].Index == 1) //가구만 찾음
				{
					// Number 2 is skipped here and in both candidate paths below, so it is never
					// offered.
					if(GameData.furniture[i].Number != 2)
					{
						furs.Add(GameData.furniture[i]);
					}
				}
			}
			
			// Example: owning numbers 0, 1 and 3 leaves candidates 4..10, seven entries. With
			// nothing owned, one random draw stands in for the scan over the same range.
			if(furs.Count < 10)
			{
				if(furs.Count > 0)
				{
					for(int i = 0; i < 11; i++)
					{
						if(i != 2)
						{
							bool Is = true;
							for(int j = 0; j < furs.Count; j++)
							{
								if(furs[j].Number == i) Is = false;
							}
							if(Is)
								NoHaveFur.Add(i);
						}
					}
				}
				else
				{
					int num = 0;
					while(true)
					{
						// The integer Range excludes its upper bound, giving 0..10; the loop
						// redraws until the result isn't 2.
						num = UnityEngine.Random.Range(0, 11);
						if(num != 2) break;
					}
					NoHaveFur.Add(num);
				}
			}
		}

		// An empty list means not yet unlocked, 10 or more owned, or every candidate number
		// already held, and it falls back to 100.
		if(NoHaveFur.Count > 0)
		{
			int Ran = UnityEngine.Random.Range(0, NoHaveFur.Count);
			FurnitureNum.set(NoHaveFur[Ran]);
		}
		else
			FurnitureNum.set(100);

		IsShowFurniutre();
	}

	/// <summary>
	/// Cube[0] is shown when a furniture number was chosen, Cube[1] when the slot fell back to 100.
	/// </summary>
	void IsShowFurniutre()
	{
		if(FurnitureNumber() != 100)
		{
			Go_Furniture_Cube[0].SetActive(true);
			Go_Furniture_Cube[1].SetActive(false);
		}
		else
		{
			Go_Furniture_Cube[0].SetActive(false);
			Go_Furniture_Cube[1].SetActive(true);
		}
	}

	void SetItem()
	{
		// The weekday comes from server time. Items run 0, 1, 2 from Sunday to Tuesday, repeat
		// from Wednesday to Friday, and Saturday is random.
		System.DateTime DATE = GameData.GetCurrentServerTime();

		switch(DATE.DayOfWeek)
		{
		case System.DayOfWeek.Sunday:
			Ps_Item.PlayAnim(0);
			ItemNumber.set(0);
			break;
		case System.DayOfWeek.Monday:
			Ps_Item.PlayAnim(1);
			ItemNumber.set(1);
			break;
		case System.DayOfWeek.Tuesday:
			Ps_Item.PlayAnim(2);
			ItemNumber.set(2);
			break;
		case System.DayOfWeek.Wednesday:
			Ps_Item.PlayAnim(0);
			ItemNumber.set(0);
			break;
		case System.DayOfWeek.Thursday:
			Ps_Item.PlayAnim(1);
			ItemNumber.set(1);
			break;
		case System.DayOfWeek.Friday:
			Ps_Item.PlayAnim(2);
			ItemNumber.set(2);
			break;
		case System.DayOfWeek.Saturday:
			// Range(0, 3) yields 0..2, matching the three item cases in GetReward.
			int ran = UnityEngine.Random.Range(0, 3);
			Ps_Item.PlayAnim(ran);
			ItemNumber.set(ran);
			break;
		}
	}

	public int FurnitureNumber()
	{
		return FurnitureNum.get();
	}
	
	public int GetItemNumber()
	{
		return ItemNumber.get();
	}

	public int GetCubeLevel()
	{
		return CubeLevel.get();
	}

	/// <summary>
	/// Reached by name through the action button's methodToInvoke, which Init sets only when IsNew.
	/// </summary>
	void Gift()
	{
		if(GiftFlag) return;
		GiftFlag = true;
		StartCoroutine(AnimationCoroutine());
	}

	/// <summary>
	/// The stamp at index count is animated only if it exists and is still inactive; otherwise the
	/// reward is granted at once. With the animation, the reward follows about 0.4 s after the tap.
	/// </summary>
	IEnumerator AnimationCoroutine()
	{
		GameObject obj = null;

		int count = GameData.userinfo.DailyGiftCount.get();
		if(count < Go_Stamps.Length && Go_Stamps[count].activeInHierarchy == false)
		{
			obj = Go_Stamps[count];
			obj.SetActive(true);
			obj.transform.localScale = Vector3.one * 3f;

			FrequencyFunction.OneShotAudio("Sounds/UI/Main/Stamp");
			iTween.ScaleTo(obj, iTween.Hash(
				"scale", Vector3.one,
				"easeType", iTween.EaseType.easeOutBounce,
				"time", 0.3f));

			yield return new WaitForSeconds(0.2f);

			ShakeCamera sc = FindObjectOfType(typeof(ShakeCamera)) as ShakeCamera;
			if(sc != null)
			{
				sc.SetOption(4f, 20.0f);
				sc.StartShake(0.2f);
			}

			yield return new WaitForSeconds(0.2f);
		}
		
		// count is read before the grant and not advanced here, so it serves as both the stamp
		// index and the reward slot.
		GetReward(count);
	}

	/// <summary>
	/// giftNumber picks one of seven slots 0..6. An out-of-range number skips the grant and the
	/// save but still opens the mini box with Value 0 and releases back navigation.
	/// </summary>
	void GetReward(int giftNumber)
	{
		// Reset so that only slot 1 (level 0) or slot 4 without furniture (level 1) record a cube.
		CubeLevel.set(100);

		int Value = 0;
		int Furniture = FurnitureNumber();
		int Item = GetItemNumber();

		if(giftNumber < CV.DailyItemCount.Length)
		{
			Value = CV.DailyItemCount[giftNumber];

			switch(giftNumber)
			{
			case 0: //cash
				if(Mng_Wallet.Instance != null) Mng_Wallet.Instance.GetCash(CV.DailyItemCount[0], true);
				KochavaManager.CheckKochava_GetCash("Daily Gift", CV.DailyItemCount[0]);
				break;
			case 1: //cube
				// No counter changes for this slot; only CubeLevel is set, which DieListener reads
				// and GetCubeLevel exposes.
				CubeLevel.set(0);
				break;
			case 2: //cash
				if(Mng_Wallet.Instance != null) Mng_Wallet.Instance.GetCash(CV.DailyItemCount[2], true);
				KochavaManager.CheckKochava_GetCash("Daily Gift", CV.DailyItemCount[2]);
				break;
			case 3: //power
				if(Mng_Fatigability.Instance != null) Mng_Fatigability.Instance.ChargedFatigability(CV.DailyItemCount[3]);
				KochavaManager.CheckKochava_GetBattery("Daily Gift", CV.DailyItemCount[3]);
				break;
			case 4: //furniture
				// When SetFurniture found nothing to offer, a level-1 cube is recorded instead of
				// adding a furniture entry.
				if(Furniture != 100)
				{
					GameData.furniture.Add(new FURNITURE(Furniture, 1, 1));
				}
				else
					CubeLevel.set(1);
				break;
			case 5: //item
				switch(Item)
				{
				case 0:
					GameData.items.RandomItemCupon.Add(CV.DailyItemCount[5]);
					break;
				case 1:
					GameData.items.BoomItemCount.Add(CV.DailyItemCount[5]);
					break;
				case 2:
					GameData.items.RevivalItemCount.Add(CV.DailyItemCount[5]);
					break;
				}
				break;
			case 6: //cupon
				// Slot 6 always adds one coupon, whatever the count table holds.
				GameData.items.RareCapsuleCupon.Add(1);
				break;
			}

			FADebug.Log("Reward Number : " + giftNumber + " _ Value : " + Value);
			// Saved only when a reward slot was handled.
			GameData.SaveGameData();
		}

		if(Mng_MessageBox.instance != null)
		{
			// The mini box receives the same slot, amount, furniture and item values so it can
			// show what was granted.
			Mng_MessageBox.instance.CreateMiniBox_DailyGift(new Vector3(0f, 0f, -210f), giftNumber, Value, Furniture, Item);
		}

		// Releases the back-button block set in Init.
		if(BackButtonManager.Instance != null) BackButtonManager.Instance.SetBlockState(false);
	}

	public void AutoDie()
	{
		StartCoroutine(DieDelay());
	}

	/// <summary>
	/// Checks once per fixed step until the MiniBox_DailyGift object is destroyed, where Unity's ==
	/// null turns true. It then removes this box from the back stack and closes it.
	/// </summary>
	IEnumerator DieDelay()
	{
		MiniBox_DailyGift md = FindObjectOfType(typeof(MiniBox_DailyGift)) as MiniBox_DailyGift;
		GameObject go = md.gameObject;

		while(true)
		{
			if(go == null) break;
			yield return new WaitForFixedUpdate();
		}

		if(BackButtonManager.Instance != null) BackButtonManager.Instance.RemoveFinalStack(this.gameObject);
		Off();
	}

	/// <summary>
	/// A cube level of 0 or 1 means a cube was recorded, and in that case the next stacked popup is
	/// not shown from here. The wallet display is refreshed either way.
	/// </summary>
	public override void DieListener()
	{
		int CubeLevel = GetCubeLevel();

		if(CubeLevel != 0 && CubeLevel != 1)
		{
			if(Mng_MessageBoxStack.Instance != null)
			{
				Mng_MessageBoxStack.Instance.ShowNextPopup(true);
			}
		}

		if(Mng_Wallet.Instance != null) Mng_Wallet.Instance.RenewGoldCash(null, null);

		if(Mng_UIMoving.Instance != null)
		{
			Mng_UIMoving.Instance.UIMove_ScaleDown(this.gameObject, true, Go_BackgroundImage);
		}
	}
}
