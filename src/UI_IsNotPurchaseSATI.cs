/*
 * Drives the purchase panel for a SATI the player does not own yet, which is unlocked by
 * collecting blueprint pieces. Refresh stores the type and refreshes the blueprint and episode
 * children. It then either grants the SATI when no pieces remain or prices the remaining pieces on
 * the cash and gold buttons. The buy handlers check funds, spend through the wallet, add pieces to
 * the blueprint record and refresh the parent panels. AnimEndFlag, set in BuyBlueprint, blocks
 * further purchases until the blueprint animation clears it.
 */
using UnityEngine;

public class UI_IsNotPurchaseSATI : MonoBehaviour 
{
	public UI_SATIBlueprint SATIBlueprint;
	public UI_Blueprint_EpisodeSetting GetEpisode;
	
	public SkeletonAnimation Sk_GoldBuyLocker;
	
	public UIButton	Btn_BuyCash;
	
	public UIButton	Btn_BuyGold;	

	/// <summary>
	/// Holds the type from the last Refresh; BuyCash, BuyGold, BuyBlueprint and BuySATI all act on
	/// it, so Refresh must run first.
	/// </summary>
	private SInt CurrentType = new SInt();
	
	[HideInInspector]
	public bool AnimEndFlag = false;
	public void Init()
	{
		AnimEndFlag = false;
	}
	
	public void Refresh(int type)
    {
		CurrentType.set(type);
		
		int NecessaryLevel = BuyGoldNecessaryLevel(type);
		SATIBlueprint.Refresh(type);
		GetEpisode.Refresh(type);
		
		int NecessaryMaxCount = 0;
		// Piece totals per type: type 1 needs 8 and types 2 to 5 need 12; any other type leaves 0,
		// so its remaining count is zero or negative.
		switch (type)
		{
			case 1:
				NecessaryMaxCount = 8;
				break;
			case 2:
				NecessaryMaxCount = 12;
				break;
			case 3:
				NecessaryMaxCount = 12;
				break;
			case 4:
				NecessaryMaxCount = 12;
				break;
			case 5:
				NecessaryMaxCount = 12;
				break;
		}
		int MyListIndex = -1;
		for (int i = 0; i < GameData.blueprint.Count; ++i)
		{
			if (type == GameData.blueprint[i].SATIType.get())
			{
				MyListIndex = i;
				break;
			}
		}
		
		if (MyListIndex >= 0)
		{
			int remainCount = NecessaryMaxCount - GameData.blueprint[MyListIndex].CurrentCount.get();
			// A finished blueprint is granted here only while no purchase animation is pending;
			// during one, the animation's completion step calls BuySATI instead.
			if (remainCount <= 0 && !AnimEndFlag)
			{
				BuySATI();
			}
			else
			{
				int tmpPrice = Mng_Price.GetSATIBlueprintPrice(type, 1);
				// The shown price is the single-piece price times the pieces left: 7 pieces at 30
				// each show 210.
				int resultPrice = tmpPrice * remainCount;
				Btn_BuyCash.Text = resultPrice.ToString("N0");
				
				BuyGoldBtnSetting(type, NecessaryLevel, remainCount);
			}
		}
	}
	private void PurchaseRefresh()
	{
		MessageBox_SATI_MINISATI tmpcomp = transform.GetComponentInParent<MessageBox_SATI_MINISATI>();
		if (tmpcomp != null)
		{
			tmpcomp.RenewWallet(false);
		}
	}
	private void BuyGoldBtnSetting(int type, int NecessaryLevel, int remainCount)
	{
		// Types with no level requirement leave the gold button untouched.
		if (NecessaryLevel > 0)
		{
			SpriteText tmpFnt = Btn_BuyGold.GetComponentInChildren<SpriteText>();
			// The stored level is compared with one below the shown requirement, e.g. type 1 shows
			// 13 and unlocks at a stored level of 12 or more.
			if (GameData.userinfo.Level.get() >= NecessaryLevel - 1)
			{
				Sk_GoldBuyLocker.gameObject.SetActive(false);
				
				int tmpPrice = Mng_Price.GetSATIBlueprintPrice(type, 0);
				int resultPrice = tmpPrice * remainCount;
				Btn_BuyGold.Text = resultPrice.ToString("N0");
				if (tmpFnt != null)
				{
					tmpFnt.transform.localPosition = new Vector3(-25, 0, -0.1f);
				}
			}
			else
			{
				Sk_GoldBuyLocker.gameObject.SetActive(true);
				Btn_BuyGold.Text = string.Format(Localization.instance.Get("ShowLevel"), NecessaryLevel);
				if (tmpFnt != null)
				{
					tmpFnt.transform.localPosition = new Vector3(-4, 0, -0.1f);
				}
			}
		}
	}
	private void BuyCash()
	{
		if (AnimEndFlag)
		{
			return;
		}
		
		if (CurrentType.get() >= (int)SATI_TYPES.SATI0)
        {
			// The charged amount comes from SATIPriceCalc, not from the per-piece product shown on
			// the button.
			int tmp_resultPrice = Mng_Price.SATIPriceCalc(CurrentType.get(), 1);
			
			if (GameData.userinfo.Cash.get() >= tmp_resultPrice)
			{
				BuyBlueprint(tmp_resultPrice, 1);	//유료재화
			}
			else
			{
				//opencashchargingpage
				FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
				// The yes/no box gets the method name OpenCashChargingPage and this object, so
				// that private method must keep its name.
				Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0, 0 ,-95), Localization.instance.Get("noCash"), this.gameObject, "OpenCashChargingPage", 2);
			}
		}
	}
	private void BuyGold()
	{
		if (AnimEndFlag)
		{
			return;
		}
		
		string msg = string.Empty;
		
		if (CurrentType.get() >= (int)SATI_TYPES.SATI0)
        {
			int tmp_NecessaryLevel = BuyGoldNecessaryLevel(CurrentType.get() );
			if (tmp_NecessaryLevel > 0)
			{
				if (GameData.userinfo.Level.get() >= (tmp_NecessaryLevel - 1) )		//구입 가능 함
				{
					int tmp_resultPrice = Mng_Price.SATIPriceCalc(CurrentType.get(), 0);
					if (GameData.userinfo.Gold.get() >= tmp_resultPrice)
					{
						BuyBlueprint(tmp_resultPrice, 0);	//무료재화
					}
					else
					{
						//opengoldchargingpage
						FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
						// Same by-name callback, here to OpenGoldChargingPage.
						Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0, 0 ,-95), Localization.instance.Get("noGold"), this.gameObject, "OpenGoldChargingPage", 1);
					}
				}
				else	//레벨 부족으로 구입 불가
				{
					msg = Localization.instance.Get("UIUserLevelShortage");
					FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
					Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0, 0 ,-95), msg);
				}
			}
		}
	}
	
	private void BuyBlueprint(int resultPrice, int IsCash)	//재화 구분자
	{
		// Set first so repeated taps are rejected by BuyCash and BuyGold until the blueprint
		// animation clears the flag.
		AnimEndFlag = true;	
		if (IsCash > 0)
		{
			if (Mng_Wallet.Instance != null)
			{
				Mng_Wallet.Instance.ConsumeCash(resultPrice);	//유료재화 결과값(제조 결과값)
			}
			//keyword 기록 시점 추가(보석 구매)
			KochavaManager.CheckKochava_SpendCash("Blueprint", resultPrice);
		}
		else
		{
			if (Mng_Wallet.Instance != null)
			{
				Mng_Wallet.Instance.ConsumeGold(resultPrice);	//무료재화 결과값(제조 결과값)
			}
			//keyword 기록 시점 추가(골드 구매)
			KochavaManager.CheckKochava_SpendGold("Blueprint", resultPrice);
		}
		PurchaseRefresh();
		for (int i = 0; i < GameData.blueprint.Count; ++i)
		{
			if (GameData.blueprint[i].SATIType.get() == CurrentType.get())
			{
				//남은 퍼즐 개수 확인 함수
				int result = Mng_CharacterSetting.Instance.SATIPieceRemainCount(CurrentType.get() );
				GameData.blueprint[i].CurrentCount.Add(result);
				break;
			}
		}
		
		MB_Select_SATI tmpClass = GetComponentInParent<MB_Select_SATI>();
		if (tmpClass != null)
		{
			tmpClass.Refresh(CurrentType.get(), false);
		}
		
		//MSM의 OnUpdateFlag()에서 Wallet 갱신
		MessageBox_SATI_MINISATI tmpMB = FindObjectOfType(typeof(MessageBox_SATI_MINISATI)) as MessageBox_SATI_MINISATI;
		if (tmpMB != null)
		{
			tmpMB.OnUpdateFlag();
		}
	}
	
	//애니메이션
	public void BuySATI()
	{
		// Ownership is checked by scanning GameData.satis for the type; an owned type leaves
		// everything unchanged.
		int selectID = CurrentType.get();
		
		bool IsSATI = false;
		for (int i = 0; i < GameData.satis.Count; ++i)
		{
			if (GameData.satis[i].Type.get() == selectID)
			{
				IsSATI = true;
				break;
			}
		}
		
		if (IsSATI == false)
		{
			GameData.GetSATI(selectID);
			KochavaManager.CheckKochava_GetSATI("sati popup", selectID );
			MB_Select_SATI tmpClass = GetComponentInParent<MB_Select_SATI>();
			if (tmpClass != null)
			{
				tmpClass.Init();
				tmpClass.Refresh(selectID, false);
			}
		}
	}
	
	/// <summary>
	/// Required level shown for gold purchase per type; zero makes BuyGold do nothing and leaves
	/// the gold button as it is.
	/// </summary>
	private int BuyGoldNecessaryLevel(int type)
	{
		int ret = 0;
		switch (type)
		{
			case 1:
				ret = 13;
				break;
			case 2:
				ret = 18;
				break;
			case 3:
				ret = 24;
				break;
			case 4:
				ret = 26;
				break;
			case 5:
				ret = 28;
				break;
		}
		return ret;
	}
	
	/// <summary>
	/// Called by name from the yes/no box opened in BuyGold; the select box is parented to this
	/// panel's parent.
	/// </summary>
	private void OpenGoldChargingPage()
	{
		if (Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0,0,-85), 2, gameObject.transform.parent.gameObject);
		}
	}
	private void OpenCashChargingPage()
	{
		if (Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0,0,-85), 3, gameObject.transform.parent.gameObject);
		}
	}
}
