using UnityEngine;

/// <summary>
/// 한정 패키지. Offered instead of some boxes (not enough gold, power-up offers): satiType 0 is the
/// gold package, 3, 4 and 5 the packages of SATI 4, 5 and 6, which bring that SATI too while the
/// player does not own it. The contents come from CV.LimitedPackageItem, the price from the store
/// (or its default while the store has not answered). Buying goes through the store; when the
/// store reports the purchase (StoreKitXFruitAttacks), GetItem pays the contents.
/// </summary>
public class MessageBox_LimitedPackage : MessageBoxParent
{
	public SpriteText Fnt_Title;
	public SpriteText Fnt_Price;
	public SpriteText Fnt_Cash;
	public SpriteText Fnt_Gold;
	public SpriteText Fnt_Ticket;
	public PackedSprite Ps_SATI;

	private SInt SATIType = new SInt();
	// 패키지 행 (CV.LimitedPackageItem): 0 골드, 1~3 사티 4~6
	private SInt PackageIndex = new SInt();
	// 1: 사티를 이미 가졌다 (사티 없는 구성)
	private SInt OwnedSATI = new SInt();
	private StoreItemID CurrentStoreItemID = StoreItemID.None;

	private bool IsGetItem = false;

	public void Init(int satiType, bool IsShowAnim)
	{
		SATIType.set(satiType);
		IsGetItem = false;

		int index = 0;
		switch (satiType)
		{
		case 0: index = 0; CurrentStoreItemID = StoreItemID.LimitedPackage_Gold; break;
		case 3: index = 1; CurrentStoreItemID = StoreItemID.LimitedPackage_SATI4; break;
		case 4: index = 2; CurrentStoreItemID = StoreItemID.LimitedPackage_SATI5; break;
		case 5: index = 3; CurrentStoreItemID = StoreItemID.LimitedPackage_SATI6; break;
		default: index = 0; CurrentStoreItemID = StoreItemID.LimitedPackage_Gold; break;
		}
		PackageIndex.set(index);

		// The same rule as the store's grant: a SATI package of an owned SATI uses row 0.
		int owned = 0;
		if (satiType > 0)
		{
			for (int i = 0; i < GameData.satis.Count; i++)
			{
				if (GameData.satis[i].Type.get() == satiType)
				{
					owned = 1;
					break;
				}
			}
		}
		OwnedSATI.set(owned);

		int row = (owned > 0) ? 0 : 1;
		Fnt_Cash.Text = string.Format("x{0}", CV.LimitedPackageItem[index, row, 0]);
		Fnt_Gold.Text = string.Format("x{0}", CV.LimitedPackageItem[index, row, 1]);
		Fnt_Ticket.Text = string.Format("x{0}", CV.LimitedPackageItem[index, row, 2]);

		// 사티를 함께 주는 구성일 때만 사티 그림
		bool withSATI = (satiType > 0 && owned == 0);
		Ps_SATI.gameObject.SetActive(withSATI);
		if (withSATI)
		{
			Ps_SATI.PlayAnim(satiType);
		}

		Fnt_Title.Text = (satiType > 0) ? GameData.SetSATIName(satiType) : Localization.instance.Get("NotEnoughGold");

		SetPrice();

		Show(this, BoxSize.Long);
		if (IsShowAnim)
		{
			Anim_Show();
		}
	}

	/// <summary>
	/// The store's price of the package; the default price while the store has sent none.
	/// </summary>
	public void SetPrice()
	{
		if (CurrentStoreItemID == StoreItemID.None)
			return;

		string price = StoreKitXFruitAttacks.GetProductInfo(CurrentStoreItemID).Price;
		if (string.IsNullOrEmpty(price))
		{
			price = CV.GetDefaultProductInto(CurrentStoreItemID).Price;
		}

		Fnt_Price.Text = price;
	}

	void BuyPackage()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");

		int result = StoreKitXFruitAttacks.BeginPurchase(CurrentStoreItemID);
		// 2: 결제 오류
		if (result == 2)
		{
			if (Mng_MessageBox.instance != null)
			{
				Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0, 0, -120), Localization.instance.Get("YouWillBeDead_Purchase"));
			}

			if (Mng_Server.Instance != null)
			{
				Mng_Server.Instance.BlockEnd();
			}
		}
	}

	/// <summary>
	/// The purchase went through: the contents are paid (Mng_Reward) and the box closes.
	/// </summary>
	public void GetItem()
	{
		if (IsGetItem)
			return;

		IsGetItem = true;

		if (Mng_Reward.Instance != null)
		{
			Mng_Reward.Instance.GetJamPack(OwnedSATI.get(), SATIType.get());
		}

		Die();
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
