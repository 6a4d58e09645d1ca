/*
 * Shows a half-size popup that presents one power-up page at a time, chosen directly by Create or
 * by a weighted roll in RandomCreate. Refresh is the hub: it records the page in CurrentPage,
 * shows the matching entry of Items, and fills the shared price, level and note widgets and the
 * action button's target method. Init must run before each Refresh because it blanks those
 * widgets, so each page only turns on what it uses. The upgrade and purchase handlers named by the
 * button spend through manager singletons, notify any Popup_Result via PurchaseRefresh, then reset
 * and redraw the same page. Left and Right step through pages.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;


public class MessageBox_PowerPlaying : MessageBoxParent
{
	/// <summary>
	/// Matched to pages by position: Refresh activates only the entry whose index equals the
	/// PowerUp value.
	/// </summary>
	public List< GameObject > Items;
	
	public SpriteText Fnt_ItemNote;
	public PackedSprite Ps_SeedIcon;
	public SpriteText Fnt_Price;
	public GameObject Go_ItemCount;

	public SpriteText Fnt_Level;

	public UIButton Btn_Action;

	public GameObject Spine_SATI;
	public GameObject Spine_Pet;
	public SkeletonAnimation Sk_SATIEffect;

	/// <summary>
	/// Set after the first Init, so the slot is chosen once per instance and later Init calls keep
	/// any slot Refresh switched to.
	/// </summary>
	private bool IsSettingIndex;
	/// <summary>
	/// Which of the two selected-pet slots, 0 or 1, the pet page shows and PetUpgrade acts on.
	/// </summary>
	private SInt SlotIndex = new SInt();
	/// <summary>
	/// Int value of the PowerUp last passed to Refresh; Left and Right step from it.
	/// </summary>
	private SInt CurrentPage = new SInt();

	public MessageBox_PowerPlaying()
	{

	}

	public void Init()
	{
		// Shows and animates the box only while its background does not exist yet, so the repeated
		// Init calls from the handlers just reset the widgets.
		if (Go_BackgroundImage == null)
		{
			Show( this, MessageBoxParent.BoxSize.Half );
			Anim_Show();
		}

		// Picks the slot whose pet can still level up. Slot A at level 4 or more gives 1, but slot
		// B at level 4 or more sets it back to 0. So both maxed gives 0, only A maxed gives 1, and
		// an empty slot leaves the value unchanged.
		if (IsSettingIndex == false)
		{
			int iIndexSwap = 0;
			
			int iIndexSlotA = GameData.GetSelectedPetIndex( 0 );
			int iIndexSlotB = GameData.GetSelectedPetIndex( 1 );
			if (iIndexSlotA > -1 && iIndexSlotA < GameData.pets.Count)
			{
				if (GameData.pets[iIndexSlotA].Level.get() >= 4)
					iIndexSwap = 1;
			}
			if (iIndexSlotB > -1 && iIndexSlotB < GameData.pets.Count)
			{
				if (GameData.pets[iIndexSlotB].Level.get() >= 4)
					iIndexSwap = 0;
			}

			SlotIndex.set( iIndexSwap );
		}
		IsSettingIndex = true;
		
		// Clears every optional widget and the button's target, so the next Refresh starts from a
		// blank page.
		Ps_SeedIcon.gameObject.SetActive( false );
		Go_ItemCount.SetActive( false );
		Fnt_Price.Text = string.Empty;

		Fnt_Level.Text = string.Empty;
		Btn_Action.scriptWithMethodToInvoke = this;
		Btn_Action.methodToInvoke = string.Empty;
		Sk_SATIEffect.gameObject.SetActive( false );
	}

	public void Create( PowerUp power )
	{
		Refresh( power );
	}

	public void RandomCreate( PlayType pType )
	{
		float[] fProbTable = null;		
		int IndexSpecialCase = -1;

		// Each play type picks its weight table. Boss, OceanHero and SafeReturn also name a SATI
		// type whose dedicated page loses its weight if the player already owns one.
		switch (pType)
		{
			case PlayType.Normal:
				fProbTable = CV.PowerUpValue_Normal;
				break;
			case PlayType.Boss:
				fProbTable = CV.PowerUpValue_Boss;
				IndexSpecialCase = 2;
				break;
			case PlayType.OceanHero:
				fProbTable = CV.PowerUpValue_OceanHero;
				IndexSpecialCase = 4;
				break;	
			case PlayType.SafeReturn:
				fProbTable = CV.PowerUpValue_SafeReturn;
				IndexSpecialCase = 5;
				break;
			default:
				fProbTable = CV.PowerUpValue_Normal;
				break;
		}

		// The weights are shared out on a copy, so the CV tables stay as they are.
		fProbTable = (float[])fProbTable.Clone();

		int iSelectIndex = 0;
		// Each DividedProbability call below zeroes one slot and shares its weight over the slots
		// still above zero. The removals therefore chain, and a slot zeroed earlier never regains
		// weight.
		if (fProbTable.Length > 0)
		{
			int SATIType = GameData.GetSelectedSATIType();
			for (int i=0; i<GameData.satis.Count; i++)
			{
				SATI TargetSATI = GameData.satis[i];
				if (TargetSATI.Type.get() == SATIType)
				{
					// A SATI at level 29 or more shows as max level in Refresh, so slot 0 is
					// dropped. The loop stops at the first SATI of the selected type.
					if (TargetSATI.Level.get() >= 29)
					{
						fProbTable = DividedProbability(fProbTable, 0);
					}
					break;
				}
			}

			// The same level-29 limit applies to Earth, which drops slot 1.
			if (GameData.userinfo.EarthLevel.get() >= 29)
			{
				fProbTable = DividedProbability(fProbTable, 1);
			}
			
			// Owning at least one bomb or one revival item drops slot 2 or slot 3 respectively.
			if (GameData.items.BoomItemCount.get() > 0)
			{
				fProbTable = DividedProbability(fProbTable, 2);
			}

			if (GameData.items.RevivalItemCount.get() > 0)
			{
				fProbTable = DividedProbability(fProbTable, 3);
			}

			// Slot 4 is dropped both when the current slot's pet is at level 4 or more and when
			// that slot has no pet.
			int iCurrentPetIndex = GameData.GetSelectedPetIndex( SlotIndex.get() );
			if (iCurrentPetIndex >= 0 )
			{			
				if (GameData.pets[iCurrentPetIndex].Level.get() >= 4)
				{
					fProbTable = DividedProbability(fProbTable, 4);
				}
			}
			else
			{
				fProbTable = DividedProbability(fProbTable, 4);
			}

			if (GameData.satis.Count >= 6)
			{
				fProbTable = DividedProbability(fProbTable, 6);
			}	

			if (GameData.userinfo.IsOpenedMiniSATISlot.get() > 0)
			{
				fProbTable = DividedProbability(fProbTable, 9);	
			}

			// IndexSpecialCase stays -1 for Normal and the default, so this block runs only for
			// the three special play types.
			if (IndexSpecialCase > 0)
			{
				bool IsExistSATI = false;
				for (int i=0; i<GameData.satis.Count; i++)
				{
					if (GameData.satis[i].Type.get() == IndexSpecialCase)
					{
						IsExistSATI = true;
						break;
					}
				}

				if (IsExistSATI == true)
				{
					PowerUp TargetType = PowerUp.None;
					switch (IndexSpecialCase)
					{
					case 2:
						TargetType = PowerUp.SATI03;
						break;
					case 4:
						TargetType = PowerUp.SATI05;
						break;
					case 5:
						TargetType = PowerUp.SATI06;
						break;
					}
					if (TargetType != PowerUp.None)
					{
						fProbTable = DividedProbability(fProbTable, (int)TargetType);
					}	
				}
			}

			// Picks by cumulative weight. With [50,30,20] and a roll of 65, the running total is
			// 50, then 80, so index 1 is chosen. If the roll exceeds the table's total,
			// iSelectIndex keeps 0.
			float fRand = Random.Range(0f, 100f);
			float fTotalprob = 0f;
			for(int i=0; i<fProbTable.Length; ++i)
			{
				fTotalprob += fProbTable[i];
				if(fRand <= fTotalprob)
				{
					iSelectIndex = i;
					break;
				}
			}
		}

		// The table index is cast straight to PowerUp, so table positions line up with enum
		// values.
		Refresh((PowerUp)iSelectIndex);
	}


	/// <summary>
	/// Sets Prob[TargetIndex] to zero and shares its weight equally among the other slots that
	/// still have weight. The result is written into the array passed in, which is returned (RandomCreate
	/// passes a copy of the CV table). Example: [10,20,30,40] with target 1 becomes
	/// [16.67,0,36.67,46.67].
	/// </summary>
	float[] DividedProbability(float[] Prob, int TargetIndex)
	{
		if (Prob.Length > 0 && TargetIndex < Prob.Length)
		{
			List<int> OtherProb = new List<int>();
			for (int i=0; i<Prob.Length; i++)
			{
				// Only slots already above zero get a share, so slots zeroed by earlier calls stay
				// zero.
				if (Prob[i] > 0f && i != TargetIndex)
				{
					OtherProb.Add(i);
				}
			}

			float fDividedValue = Prob[TargetIndex]/OtherProb.Count;

			Prob[TargetIndex] = 0f;

			for (int i=0; i<OtherProb.Count; i++)
			{
				Prob[OtherProb[i]] += fDividedValue;
			}
		}

		return Prob;
	}

	void Refresh( PowerUp power )
	{
		// Stored so Left and Right know where to step from.
		CurrentPage.set( (int)power );

		for (int i=0; i<Items.Count; i++)
		{
			if (i == (int)power)
				Items[i].SetActive( true );
			else
				Items[i].SetActive( false );
		}
	
		switch (power)
		{
		// Shows the selected SATI's level plus one. Below level 29 it also shows the upgrade price
		// for its list index i. At 29 or more only the max-level label appears, while the button
		// still targets SATIUpgrade.
		case PowerUp.UpgradeSATI:
		{	
			int TargetType = GameData.GetSelectedSATIType();
			for (int i=0; i<GameData.satis.Count; i++)
			{
				SATI TargetSATI = GameData.satis[i];
				if (TargetSATI.Type.get() == TargetType)
				{
					Mng_CharacterSetting.Instance.View_SATISetting( Spine_SATI );
					Fnt_Level.Text = string.Format( Localization.instance.Get("ShowLevel"), TargetSATI.Level.get()+1 );
					if (TargetSATI.Level.get() < 29)
					{
						Ps_SeedIcon.gameObject.SetActive( true );
						Ps_SeedIcon.PlayAnim( 0 );
						Fnt_Price.Text = Mng_Price.SATIPrice(i);
						Btn_Action.Text = Localization.instance.Get("BtnUpgrade");
					}
					else
					{
						Btn_Action.Text = Localization.instance.Get("BtnMaxLevel");
					}
					break;
				}
			}			

			Btn_Action.methodToInvoke = "SATIUpgrade";
			Fnt_ItemNote.Text = Localization.instance.Get("PowerPlaying_UpgradeSATI");
		}
			break;

		// Same pattern as the SATI page, with the level-29 limit applied to the Earth level.
		case PowerUp.Earth:
			Fnt_Level.Text = string.Format( Localization.instance.Get("ShowLevel"), GameData.userinfo.EarthLevel.get()+1 );
			if (GameData.userinfo.EarthLevel.get() < 29)
			{
				Ps_SeedIcon.gameObject.SetActive( true );
				Ps_SeedIcon.PlayAnim( 0 );
				Fnt_Price.Text = Mng_Price.EarthPrice( GameData.userinfo.EarthLevel.get() );
				Btn_Action.Text = Localization.instance.Get("BtnUpgrade");
			}
			else
			{
				Btn_Action.Text = Localization.instance.Get("BtnMaxLevel");
			}

			Btn_Action.methodToInvoke = "EarthUpgrade";
			Fnt_ItemNote.Text = Localization.instance.Get("PowerPlaying_Earth");
			break;

		// The fixed price text matches the cash check in BuyBombItem (3), and the revival page
		// likewise matches BuyRevivalItem (5). These pages play icon frame 1, where the upgrade
		// pages play frame 0.
		case PowerUp.Item_Bomb:
			Ps_SeedIcon.gameObject.SetActive( true );
			Ps_SeedIcon.PlayAnim( 1 );
			Fnt_Price.Text = 3.ToString();
			Go_ItemCount.SetActive( true );
			Go_ItemCount.GetComponentInChildren<SpriteText>().Text = GameData.items.BoomItemCount.get().ToString();

			Btn_Action.Text = Localization.instance.Get("UIOrBuyItNow");

			Btn_Action.methodToInvoke = "BuyBombItem";
			Fnt_ItemNote.Text = Localization.instance.Get("PowerPlaying_Item_Bomb");
			break;
			
		case PowerUp.Item_Revival:
			Ps_SeedIcon.gameObject.SetActive( true );
			Ps_SeedIcon.PlayAnim( 1 );
			Fnt_Price.Text = 5.ToString();
			Go_ItemCount.SetActive( true );
			Go_ItemCount.GetComponentInChildren<SpriteText>().Text = GameData.items.RevivalItemCount.get().ToString();
			
			Btn_Action.Text = Localization.instance.Get("UIOrBuyItNow");
			
			Btn_Action.methodToInvoke = "BuyRevivalItem";
			Fnt_ItemNote.Text = Localization.instance.Get("PowerPlaying_Item_Revival");
			break;

		case PowerUp.UpgradePet:
		{
			// If this slot's pet is maxed and the other slot holds a pet below level 4, the slot
			// flips and the page redraws. The recursion ends because the new slot's pet is below
			// level 4.
			int iTargetIndex = GameData.GetSelectedPetIndex( SlotIndex.get() );
			if (iTargetIndex >= 0)
			{
				Pet CurPet = GameData.pets[iTargetIndex];
				if (CurPet.Level.get() >= 4)
				{
					int iOtherIndex = 0;
					if (SlotIndex.get() == 0)
						iOtherIndex = 1;

					int iOtherSlotIndex = GameData.GetSelectedPetIndex( iOtherIndex );
					if (iOtherSlotIndex >= 0 && iOtherSlotIndex < GameData.pets.Count)
					{
						if (GameData.pets[iOtherSlotIndex].Level.get() < 4)
						{
							SlotIndex.set( iOtherIndex );
							Refresh( PowerUp.UpgradePet );
							return;
						}
					}
				}
				// A maxed pet reaches this point only when the other slot has no upgradable pet;
				// it then gets the max-level label.
				Mng_CharacterSetting.Instance.View_MiniSATISetting( SlotIndex.get(), Spine_Pet );
				Fnt_Level.Text = string.Format( Localization.instance.Get("ShowLevel"), CurPet.Level.get()+1 );
				if (CurPet.Level.get() < 4)
				{
					Ps_SeedIcon.gameObject.SetActive( true );
					Ps_SeedIcon.PlayAnim( 0 );
					Fnt_Price.Text = Mng_Price.MiniSATIPrice(iTargetIndex, CurPet.GetClass());
					Btn_Action.Text = Localization.instance.Get("BtnUpgrade");
				}
				else
				{
					Btn_Action.Text = Localization.instance.Get("BtnMaxLevel");
				}

				Btn_Action.methodToInvoke = "PetUpgrade";
				Fnt_ItemNote.Text = Localization.instance.Get("PowerPlaying_UpgradePet");
			}
			else
			{	// 미니 사티가 없음
				// Tries the other slot; if it holds a pet, the slot flips and the page redraws
				// with it.
				int iOtherIndex = 0;
				if (SlotIndex.get() > 0)
					iOtherIndex = 0;
				else
					iOtherIndex = 1;

				iTargetIndex = GameData.GetSelectedPetIndex( iOtherIndex );
				if (iTargetIndex >= 0)
				{
					SlotIndex.set( iOtherIndex );
					Refresh( PowerUp.UpgradePet );
				}
				else
				{
					// With no pet in either slot, a random page from 0 to 11, other than 4, is
					// drawn instead.
					int iRand = 0;
					do 
					{
						iRand = UnityEngine.Random.Range( 0, 12 );
					} while (iRand == 4);
					Refresh( (PowerUp)iRand );
				}
			}
		}			
			break;

		// Information-only pages: the button just targets Die.
		case PowerUp.Item_Random:
			Fnt_ItemNote.Text = Localization.instance.Get("PowerPlaying_Item_Random");
			Btn_Action.Text = Localization.instance.Get("UIOk");
			Btn_Action.methodToInvoke = "Die";
			break;
		case PowerUp.Blueprint:
			Fnt_ItemNote.Text = Localization.instance.Get("PowerPlaying_Blueprint");
			Btn_Action.Text = Localization.instance.Get("UIOk");
			Btn_Action.methodToInvoke = "Die";
			break;
		case PowerUp.GetPet:
			Fnt_ItemNote.Text = Localization.instance.Get("PowerPlaying_GetPet");
			Btn_Action.Text = Localization.instance.Get("UIOk");
			Btn_Action.methodToInvoke = "Die";
			break;
		case PowerUp.Fusion:
			Fnt_ItemNote.Text = Localization.instance.Get("PowerPlaying_Fusion");
			Btn_Action.Text = Localization.instance.Get("UIOk");
			Btn_Action.methodToInvoke = "Die";
			break;
		case PowerUp.DoubleSlot:
			// Once the extra slot is open, the page only confirms. Otherwise it offers the slot
			// for 10, matching the check in BuySlot.
			if (GameData.userinfo.IsOpenedMiniSATISlot.get() > 0)
			{
				Btn_Action.Text = Localization.instance.Get("UIOk");
				Btn_Action.methodToInvoke = "Die";
			}
			else
			{
				Ps_SeedIcon.gameObject.SetActive( true );
				Ps_SeedIcon.PlayAnim( 1 );
				Fnt_Price.Text = 10.ToString();
				Btn_Action.Text = Localization.instance.Get("UIOrBuyItNow");
				Btn_Action.methodToInvoke = "BuySlot";
			}

			Fnt_ItemNote.Text = Localization.instance.Get("PowerPlaying_DoubleSlot");
			break;
		// Type 2 is the type BuySATI03 buys. Owning one turns the page into a plain confirmation;
		// otherwise it shows the price from SATIPriceCalc(2, 1).
		case PowerUp.SATI03:
			bool IsSATI03 = false;
			for (int i=0; i<GameData.satis.Count; i++)
			{
				if (GameData.satis[i].Type.get() == 2)
				{
					IsSATI03 = true;
					break;
				}
			}

			if (IsSATI03 == true)
			{
				Btn_Action.Text = Localization.instance.Get("UIOk");
				Btn_Action.methodToInvoke = "Die";
			}
			else
			{
				int iPrice = Mng_Price.SATIPriceCalc( 2, 1 );
				Ps_SeedIcon.gameObject.SetActive( true );
				Ps_SeedIcon.PlayAnim( 1 );
				Fnt_Price.Text = iPrice.ToString();
				Btn_Action.Text = Localization.instance.Get("UIOrBuyItNow");
				Btn_Action.methodToInvoke = "BuySATI03";
			}
			Fnt_ItemNote.Text = Localization.instance.Get("PowerPlaying_SATI03");
			break;

		// Same as the SATI03 page, with type 4 and BuySATI05.
		case PowerUp.SATI05:
			bool IsSATI05 = false;
			for (int i=0; i<GameData.satis.Count; i++)
			{
				if (GameData.satis[i].Type.get() == 4)
				{
					IsSATI05 = true;
					break;
				}
			}
			
			if (IsSATI05 == true)
			{
				Btn_Action.Text = Localization.instance.Get("UIOk");
				Btn_Action.methodToInvoke = "Die";
			}
			else
			{
				int iPrice = Mng_Price.SATIPriceCalc( 4, 1 );
				Ps_SeedIcon.gameObject.SetActive( true );
				Ps_SeedIcon.PlayAnim( 1 );
				Fnt_Price.Text = iPrice.ToString();
				Btn_Action.Text = Localization.instance.Get("UIOrBuyItNow");
				Btn_Action.methodToInvoke = "BuySATI05";
			}
			Fnt_ItemNote.Text = Localization.instance.Get("PowerPlaying_SATI05");
			break;

		// Same as the SATI03 page, with type 5 and BuySATI06.
		case PowerUp.SATI06:
			bool IsSATI06 = false;
			for (int i=0; i<GameData.satis.Count; i++)
			{
				if (GameData.satis[i].Type.get() == 5)
				{
					IsSATI06 = true;
					break;
				}
			}
			
			if (IsSATI06 == true)
			{
				Btn_Action.Text = Localization.instance.Get("UIOk");
				Btn_Action.methodToInvoke = "Die";
			}
			else
			{
				int iPrice = Mng_Price.SATIPriceCalc( 5, 1 );
				Ps_SeedIcon.gameObject.SetActive( true );
				Ps_SeedIcon.PlayAnim( 1 );
				Fnt_Price.Text = iPrice.ToString();
				Btn_Action.Text = Localization.instance.Get("UIOrBuyItNow");
				Btn_Action.methodToInvoke = "BuySATI06";
			}
			Fnt_ItemNote.Text = Localization.instance.Get("PowerPlaying_SATI06");
			break;
		}
	}

	/// <summary>
	/// Mng_Upgrade decides success; with no instance, nothing happens. On success the effect
	/// animation plays, and Init then Refresh redraw the page with the new level and price.
	/// </summary>
	void SATIUpgrade()
	{
		int TargetType = GameData.GetSelectedSATIType();
		bool IsSuccess = false;
		if (Mng_Upgrade.Instance != null)
		{
			IsSuccess = Mng_Upgrade.Instance.SATIUpgrade(gameObject, TargetType);
		}

		if (IsSuccess)
		{
			PurchaseRefresh();
			Mng_CharacterSetting.Instance.SATIUpgradeAnimation( Sk_SATIEffect );
			Init();
			Refresh( PowerUp.UpgradeSATI );
		}
	}

	void EarthUpgrade()
	{
		bool IsSuccess = false;
		if (Mng_Upgrade.Instance != null)
		{
			IsSuccess = Mng_Upgrade.Instance.EarthUpgrade(gameObject);
		}
		
		if (IsSuccess)
		{
			PurchaseRefresh();
			Init();
			Refresh( PowerUp.Earth );
		}
	}

	/// <summary>
	/// Cash is checked against the same fixed 3 the page shows. The steps run: spend, record,
	/// notify the result popup, add the item, save, then reset and redraw so the count label
	/// updates.
	/// </summary>
	void BuyBombItem()
	{
		if (GameData.userinfo.Cash.get() >= 3)
		{
			FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");
			if (Mng_Wallet.Instance != null)
			{
				Mng_Wallet.Instance.ConsumeCash(3);
			}
			KochavaManager.CheckKochava_SpendGold( "Blitz Orb", 3 );
			PurchaseRefresh();
			GameData.items.BoomItemCount.Add( 1 );
			GameData.SaveGameData();
			Init();
			Refresh( PowerUp.Item_Bomb );
		}
		else
		{
			// Without enough cash, a yes/no box is opened with this object and the method name
			// OpenCashChargingPage.
			FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
			Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0f,0f,-95f), Localization.instance.Get("noGold"), gameObject, "OpenCashChargingPage", 1);
		}
	}

	/// <summary>
	/// Same flow as BuyBombItem, with a price of 5 and the revival count.
	/// </summary>
	void BuyRevivalItem()
	{
		if (GameData.userinfo.Cash.get() >= 5)
		{
			FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");
			if (Mng_Wallet.Instance != null)
			{
				Mng_Wallet.Instance.ConsumeCash(5);
			}
			KochavaManager.CheckKochava_SpendGold( "Revive Orb", 5 );
			PurchaseRefresh();
			GameData.items.RevivalItemCount.Add( 1 );
			GameData.SaveGameData();
			Init();
			Refresh( PowerUp.Item_Revival );
		}
		else
		{
			FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
			Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0f,0f,-95f), Localization.instance.Get("noGold"), gameObject, "OpenCashChargingPage", 1);
		}
	}

	/// <summary>
	/// Acts on the pet in the slot the page is showing; if that slot is empty, nothing happens.
	/// </summary>
	void PetUpgrade()
	{
		int targetIndex = GameData.GetSelectedPetIndex(SlotIndex.get());
		if (targetIndex >= 0)
		{
			bool IsSuccess = false;
			if (Mng_Upgrade.Instance != null)
			{
				IsSuccess = Mng_Upgrade.Instance.PetUpgrade(gameObject, targetIndex);
			}
			
			if (IsSuccess)
			{
				PurchaseRefresh();
				Init();
				Refresh( PowerUp.UpgradePet );
			}
		}
	}

	/// <summary>
	/// After spending 10 it sets IsOpenedMiniSATISlot to 1, so the redrawn DoubleSlot page switches
	/// to its confirmation form.
	/// </summary>
	void BuySlot()
	{
		if (GameData.userinfo.Cash.get() >= 10)
		{
			FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");
			if (Mng_Wallet.Instance != null)
			{
				Mng_Wallet.Instance.ConsumeCash(10);
			}			
			KochavaManager.CheckKochava_SpendCash( "Open pet slot", 10 );
			PurchaseRefresh();
			GameData.userinfo.IsOpenedMiniSATISlot.set( 1 );
			GameData.SaveGameData();
			Init();
			Refresh( PowerUp.DoubleSlot );
		}
		else
		{
			FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
			Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0f,0f,-105f), Localization.instance.Get("noCash"), gameObject, "OpenCashChargingPage", 2);
		}
	}

	void BuySATI03()
	{
		BuySATI( 2 );
	}

	void BuySATI05()
	{
		BuySATI( 4 );
	}

	void BuySATI06()
	{
		BuySATI( 5 );
	}

	void BuySATI(int type)
	{
		// The price is computed once and used for both the check and the spend.
		int iPrice = Mng_Price.SATIPriceCalc( type, 1 );

		if (GameData.userinfo.Cash.get() >= iPrice)
		{
			// Blueprint data must be loaded; without it the player is asked to restart and no cash
			// is spent.
			if (GameData.blueprint != null)
			{
				FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");
				if (Mng_Wallet.Instance != null)
				{
					Mng_Wallet.Instance.ConsumeCash( iPrice );
				}			
				string name = string.Format("Buy SATI {0}", GameData.SetSATIName(type));
				KochavaManager.CheckKochava_SpendCash( name, iPrice );
				PurchaseRefresh();
				
				// The matching blueprint's count is set to the remaining piece count before
				// GetSATI grants the SATI. Only the first entry of that type is updated.
				int iRemainCount = Mng_CharacterSetting.Instance.SATIPieceRemainCount( type );
				for (int i=0; i<GameData.blueprint.Count; i++)
				{
					if (GameData.blueprint[i].SATIType.get() == type)
					{
						GameData.blueprint[i].CurrentCount.set( iRemainCount );
						break;
					}
				}

				GameData.GetSATI( type );
				KochavaManager.CheckKochava_GetSATI( "Fail result page", type );

				// Maps the type back to its page; the redraw then finds the SATI owned and shows
				// the confirmation form.
				Init();
				PowerUp CurrentType = PowerUp.None;
				switch (type)
				{
				case 2:
					CurrentType = PowerUp.SATI03;
					break;
				case 4:
					CurrentType = PowerUp.SATI05;
					break;
				case 5:
					CurrentType = PowerUp.SATI06;
					break;
				}
				if (CurrentType != PowerUp.None)
				{
					Refresh( CurrentType );
				}
			}
			else
			{
				Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f,0f,-100f), "Please Restart Game.");
			}
		}
		else
		{
			FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
			Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0f,0f,-95f), Localization.instance.Get("noCash"), gameObject, "OpenCashChargingPage", 2);
		}
	}

	/// <summary>
	/// At page 0 it jumps to a random page from 1 to 11, but only when the current slot has a pet;
	/// otherwise only the sound plays. On any other page it steps back one.
	/// </summary>
	void Left()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/Main/Dictionary_ClickPage");
		
		int iCurrentPage = CurrentPage.get();
		if (iCurrentPage <= 0)
		{
			int targetIndex = GameData.GetSelectedPetIndex(SlotIndex.get());
			if (targetIndex >= 0)
			{
				int iRand = 0;
				do 
				{
					iRand = UnityEngine.Random.Range( 0, 12 );
				} while (iRand <= 0);
				Init();
				Refresh( (PowerUp)iRand );
			}
			else
				return;
		}
		else
		{
			Init();
			Refresh( (PowerUp)iCurrentPage-1 );
		}
	}

	/// <summary>
	/// Steps forward one page. From page 12 or above it jumps to a random page from 0 to 11, under
	/// the same pet condition as Left.
	/// </summary>
	void Right()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/Main/Dictionary_ClickPage");

		int iCurrentPage = CurrentPage.get();
		if (iCurrentPage >= 12)
		{
			int targetIndex = GameData.GetSelectedPetIndex(SlotIndex.get());
			if (targetIndex >= 0)
			{
				int iRand = 0;
				do 
				{
					iRand = UnityEngine.Random.Range( 0, 12 );
				} while (iRand >= 12);
				Init();
				Refresh( (PowerUp)iRand );
			}
			else
				return;
		}
		else
		{
			Init();
			Refresh( (PowerUp)iCurrentPage+1 );
		}
	}

	/// <summary>
	/// Finds a Popup_Result in the scene, if one exists, and lets it refresh after a purchase.
	/// </summary>
	void PurchaseRefresh()
	{
		Popup_Result Result = FindObjectOfType( typeof(Popup_Result)) as Popup_Result;
		if (Result != null)
		{
			Result.PurchaseRefresh();
		}
	}

	/// <summary>
	/// Clears the result popup's OnAnimPopupResult flag and plays the quit sound. If the manager
	/// exists, it hands the box and its background to the scale-down animation.
	/// </summary>
	public override void DieListener ()
	{
		Popup_Result Result = FindObjectOfType( typeof(Popup_Result)) as Popup_Result;
		if (Result != null)
		{
			Result.OnAnimPopupResult = false;
		}
		FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");
		if (Mng_UIMoving.Instance != null)
			Mng_UIMoving.Instance.UIMove_ScaleDown( gameObject, true, Go_BackgroundImage );
	}
	/// <summary>
	/// Opens a selection box with option 2 tied to this object. OpenCashChargingPage does the same
	/// with option 3 and is the one the purchase handlers name.
	/// </summary>
	void OpenGoldChargingPage()
	{
		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0f,0f,-85f), 2, gameObject);
	}
	
	void OpenCashChargingPage()
	{
		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0f,0f,-85f), 3, gameObject);
	}

}
