/*
 * Builds and shows a scrollable sale-store list, then handles what happens when its entries are
 * used: limited-package detail boxes, cash-priced pack purchases, and opening a charging page.
 * Init fills the list through Refresh, and Refresh chooses which packs to add from tutorial
 * counts, network state and per-package purchase flags. Each entry is made by CreateItems from one
 * prefab and gets this box as its owner. The Buy methods read their price and reward amounts from
 * one row of CV.SaleStoreItem and save game data after granting the rewards.
 */
using UnityEngine;

public class MessageBox_SaleStore : MessageBoxParent {
	//------------------------------
	//변수 선언

	public UIScrollList ScList;



	
	//------------------------------
	/// 초기화 및 설정



	public void Init() {
		// The list is filled before product info is requested and before the box is shown, so the
		// entries exist before Show and the opening animation run.
		Refresh(false);
		StoreKitXFruitAttacks.InitProductInfos();

		Show(this, BoxSize.None);
		Anim_Show();
	}
	


	//------------------------------
	/// 읽기

	public void Refresh( bool IsClearList ) {
		// Pass true when refreshing an open box, because without clearing, every pack already in
		// the list would be added a second time.
		if (IsClearList)
			ScList.ClearList(true);


		// The electric pack is always listed, while the item pack appears only when all three
		// tutorial capsule counts are above zero.
		ScList.AddItem(CreateItems(SALESTORE.ElectricPack));
		if( GameData.tutorial.GetItem_BombCapsule > 0 &&
			GameData.tutorial.GetItem_RevivalCapsule > 0 &&
			GameData.tutorial.GetItem_RandomCapsule > 0 )
		{
			ScList.AddItem(CreateItems(SALESTORE.ItemPack));
		}

		// The four limited packages are listed only while the network is up and the server reports
		// online; with no connection, only the first two packs can appear.
		if (Mng_Server.Instance.CheckNetworkState() && Mng_Server.Instance.OnServerStatus)	// 상점 로드 시 서버 연결 상태 확인
		{
			// A flag value of 0 or less means that package has not been bought yet, so it is
			// offered; any positive value hides it.
			if (GameData.userinfo.IsCheckPurchaseLimitedPackage_sati4.get() <= 0)
			{
				ScList.AddItem(CreateItems(SALESTORE.SATI4Pack));
			}

			if (GameData.userinfo.IsCheckPurchaseLimitedPackage_sati5.get() <= 0)
			{
				ScList.AddItem(CreateItems(SALESTORE.SATI5Pack));
			}

			if (GameData.userinfo.IsCheckPurchaseLimitedPackage_sati6.get() <= 0)
			{
				ScList.AddItem(CreateItems(SALESTORE.SATI6Pack));
			}

			// 한정판매 골드
			if (GameData.userinfo.IsCheckPurchaseLimitedPackage_gold.get() <= 0)
			{
				ScList.AddItem(CreateItems(SALESTORE.GoldPack));
			}
		}// if
	}





	/// <summary>
	/// Every entry comes from the same prefab, and the pack type passed to LIC_SaleStore decides
	/// what the entry shows; if that component is missing, the entry is still returned, just not
	/// initialised.
	/// </summary>
	private UIListItemContainer CreateItems(SALESTORE saleStore) {
		UIListItemContainer obj = Instantiate(Resources.Load("Prefabs/ListItem/LIC_SaleStore", typeof(UIListItemContainer))) as UIListItemContainer;

		LIC_SaleStore comp_LIC = obj.GetComponent<LIC_SaleStore>();
		if (comp_LIC != null)	comp_LIC.Init(saleStore, this);

		return obj;
	}



	public override void DieListener() {
		if( Mng_UIMoving.Instance != null )	Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
	}
	
	/// <summary>
	/// The four ShowLimitedPackage methods differ only in the index they pass: 3, 4, 5, and 0 for
	/// gold.
	/// </summary>
	private void ShowLimitedPackage4() {
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		if( Mng_MessageBox.instance != null )	Mng_MessageBox.instance.CreateMessageBox_LimitedPackage(new Vector3(0f, 0f, -110f), 3);
	}
	private void ShowLimitedPackage5() {
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		if( Mng_MessageBox.instance != null )	Mng_MessageBox.instance.CreateMessageBox_LimitedPackage(new Vector3(0f, 0f, -110f), 4);
	}
	private void ShowLimitedPackage6() {
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		if( Mng_MessageBox.instance != null )	Mng_MessageBox.instance.CreateMessageBox_LimitedPackage(new Vector3(0f, 0f, -110f), 5);
	}
	private void ShowLimitedPackageGold() {
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		if( Mng_MessageBox.instance != null )	Mng_MessageBox.instance.CreateMessageBox_LimitedPackage(new Vector3(0f, 0f, -110f), 0);
	}


	/// <summary>
	/// 구매 시도, 배터리와 골드를 준다( 캐쉬를 차감 )
	/// </summary>
	private void BuyElecPackage() {
		// Column 2 of the row is the cash price, and >= lets a player spend their exact balance:
		// with 50 cash and a price of 50, the purchase goes through and leaves 0.
		if (GameData.userinfo.Cash.get() >= CV.SaleStoreItem[0, 2]) {
			FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");
			
			// When the wallet manager is absent, the price is subtracted straight from the stored
			// cash by adding its negative.
			if( Mng_Wallet.Instance != null )	Mng_Wallet.Instance.ConsumeCash(CV.SaleStoreItem[0, 2]);
			else								GameData.userinfo.Cash.Add(-CV.SaleStoreItem[0, 2]);

			// Column 0 of row 0 is the battery amount and column 1 is the gold amount.
			if( Mng_Fatigability.Instance != null )	Mng_Fatigability.Instance.ChargedFatigability(CV.SaleStoreItem[0, 0]);
			else									GameData.userinfo.Fatigability.Add(CV.SaleStoreItem[0, 0]);

			Mng_Wallet.Instance.GetGold(CV.SaleStoreItem[0, 1]);
			Mng_Wallet.Instance.RenewGoldCash();

			KochavaManager.CheckKochava_GetGold("Battery Pack", CV.SaleStoreItem[0, 1]);
			KochavaManager.CheckKochava_GetBattery("Battery Pack", CV.SaleStoreItem[0, 0]);
			KochavaManager.CheckKochava_SpendCash("Buy Battery Pack", CV.SaleStoreItem[0, 2]);

			// Saving comes last, so the cash, battery and gold changes are stored together.
			GameData.SaveGameData();

		} else {
			FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
			// This passes this object and the method name as a string, so the string must stay in
			// step with OpenCashChargingPage below.
			Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0f, 0f, -110f), Localization.instance.Get("noCash"), gameObject, "OpenCashChargingPage", 2);
		}
	}

	/// <summary>
	/// 구매 시도, 아이템과 골드를 준다( 캐쉬를 차감 )
	/// </summary>
	private void BuyItemPackage() {
		if (GameData.userinfo.Cash.get() >= CV.SaleStoreItem[1, 2]) {
			FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");
			
			if( Mng_Wallet.Instance != null )	Mng_Wallet.Instance.ConsumeCash(CV.SaleStoreItem[1, 2]);
			else								GameData.userinfo.Cash.Add(-CV.SaleStoreItem[1, 2]);
			
			// The single value in column 0 of row 1 is added to all three item counters, so each
			// item gets the same amount.
			GameData.items.BoomItemCount.Add(CV.SaleStoreItem[1, 0]);
			GameData.items.RandomItemCupon.Add(CV.SaleStoreItem[1, 0]);
			GameData.items.RevivalItemCount.Add(CV.SaleStoreItem[1, 0]);

			Mng_Wallet.Instance.GetGold(CV.SaleStoreItem[1, 1]);
			Mng_Wallet.Instance.RenewGoldCash();

			KochavaManager.CheckKochava_GetGold("Item Pack", CV.SaleStoreItem[1, 1]);
			KochavaManager.CheckKochava_SpendCash("Buy Item Pack", CV.SaleStoreItem[1, 2]);

			GameData.SaveGameData();

		} else {
			FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
			Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0f, 0f, -110f), Localization.instance.Get("noCash"), gameObject, "OpenCashChargingPage", 2);
		}
	}



	/// <summary>
	/// 골드 충전 페이지 오픈
	/// </summary>
	private void OpenGoldChargingPage() {
		// Select code 2 opens the gold-seed view and code 3 the gem-seed view, as
		// MessageBox_Select.Init handles them.
		if( Mng_MessageBox.instance != null )	Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0f, 0f, -120f), 2, gameObject);
	}
	
	/// <summary>
	/// 캐시 충전 페이지 오픈
	/// </summary>
	private void OpenCashChargingPage() {
		if( Mng_MessageBox.instance != null )	Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0f, 0f, -120f), 3, gameObject);
	}
}
