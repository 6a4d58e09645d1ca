using UnityEngine;

/// <summary>
/// 미니 SATI 정보. One owned pet (index in GameData.pets): its card (SetMiniSATIInformation), and
/// the buttons to put it in the team (Equip), upgrade it for gold up to level 4 (Upgrade), change
/// its passive skill (ChangePassive) and sell it for its price (Sell, confirmed in
/// MessageBox_MinisatiState).
/// </summary>
public class MessageBox_MiniSATIInfo : MessageBoxParent
{
	public SetMiniSATIInformation Information;
	public GameObject Spine_MiniSATI;
	public PackedSprite Ps_Type;

	public UIButton Btn_Equip;
	public UIButton Btn_Upgrade;
	public UIButton Btn_Sell;
	public SpriteText Fnt_UpgradePrice;
	public GameObject Go_UpgradeGold;

	private SInt CurrentIndex = new SInt();

	public void Init(int index)
	{
		CurrentIndex.set(-1);
		InformationRefresh(index);

		Show(this, BoxSize.Half);
		Anim_Show();
	}

	/// <summary>
	/// Shows the pet at index (nothing changes for an index that is not a pet).
	/// </summary>
	public void InformationRefresh(int index)
	{
		if (index < 0 || index >= GameData.pets.Count)
			return;

		CurrentIndex.set(index);
		Pet pet = GameData.pets[index];

		Information.Refresh(pet.Code);
		Ps_Type.PlayAnim(pet.GetProperties());

		if (Mng_CharacterSetting.Instance != null)
		{
			Mng_CharacterSetting.Instance.View_MiniSATIForType(pet.Type.get(), Spine_MiniSATI);
		}

		// 장착 버튼: 팀에 있는 펫이면 장착됨
		Btn_Equip.scriptWithMethodToInvoke = this;
		Btn_Equip.methodToInvoke = "Equip";
		if (IsEquipped(index))
		{
			Btn_Equip.Text = Localization.instance.Get("UISelected");
		}
		else
		{
			Btn_Equip.Text = Localization.instance.Get("UISelect");
		}

		// 업그레이드 버튼: 레벨 0..3은 골드 가격, 4는 최고 레벨
		Btn_Upgrade.scriptWithMethodToInvoke = this;
		Btn_Upgrade.methodToInvoke = "Upgrade";
		if (pet.Level.get() < 4)
		{
			Btn_Upgrade.Text = Localization.instance.Get("BtnUpgrade");
			Go_UpgradeGold.SetActive(true);
			Fnt_UpgradePrice.Text = Mng_Price.MiniSATIPrice(index, pet.GetClass());
		}
		else
		{
			Btn_Upgrade.Text = Localization.instance.Get("BtnMaxLevel");
			Go_UpgradeGold.SetActive(false);
			Fnt_UpgradePrice.Text = string.Empty;
		}

		Btn_Sell.scriptWithMethodToInvoke = this;
		Btn_Sell.methodToInvoke = "Sell";
		Btn_Sell.Text = Localization.instance.Get("UISell");
	}

	bool IsEquipped(int index)
	{
		return index == GameData.GetSelectedPetIndex(0) || index == GameData.GetSelectedPetIndex(1);
	}

	/// <summary>
	/// Puts the pet in the team: in the first slot while the second is locked, otherwise the
	/// player picks the slot (MessageBox_CheckSlot).
	/// </summary>
	public void Equip()
	{
		int index = CurrentIndex.get();
		if (index < 0 || index >= GameData.pets.Count)
			return;

		if (IsEquipped(index))
		{
			FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
			if (Mng_MessageBox.instance != null)
				Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, transform.position.z - 10f), Localization.instance.Get("alreadyWearing"));
			return;
		}

		FrequencyFunction.OneShotAudio("Sounds/UI/button_setup");

		if (GameData.CheckOpenSlot())
		{
			if (Mng_MessageBox.instance != null)
				Mng_MessageBox.instance.CreateMessageBox_CheckSlot(new Vector3(0f, 0f, transform.position.z - 10f), index);
			return;
		}

		PlayerPrefs.SetInt("Selected_Pet0", index);
		GameData.SetTeam();

		MessageBox_Inventory inventory = FindObjectOfType(typeof(MessageBox_Inventory)) as MessageBox_Inventory;
		if (inventory != null)
		{
			inventory.SetOnUpdateFlag();
		}

		RefreshOthers();
		InformationRefresh(index);
	}

	/// <summary>
	/// Upgrades the pet for gold (Mng_Upgrade): refused at level 4 or when the gold is short.
	/// </summary>
	public void Upgrade()
	{
		int index = CurrentIndex.get();
		if (index < 0 || index >= GameData.pets.Count)
			return;

		bool success = false;
		if (Mng_Upgrade.Instance != null)
		{
			success = Mng_Upgrade.Instance.PetUpgrade(gameObject, index);
		}

		if (success)
		{
			if (Mng_CharacterSetting.Instance != null)
			{
				Mng_CharacterSetting.Instance.PlayPetUpgradeEffect(Spine_MiniSATI);
			}

			InformationRefresh(index);
			RefreshOthers();

			MessageBox_SATI_MINISATI box = FindObjectOfType(typeof(MessageBox_SATI_MINISATI)) as MessageBox_SATI_MINISATI;
			if (box != null)
			{
				box.OnUpdateFlag();
			}
		}
	}

	void ChangePassive()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_PassiveChange(new Vector3(0f, 0f, transform.position.z - 10f), CurrentIndex.get());
	}

	/// <summary>
	/// Asks to sell the pet; a pet in the team cannot be sold.
	/// </summary>
	void Sell()
	{
		int index = CurrentIndex.get();
		if (index < 0 || index >= GameData.pets.Count)
			return;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if (IsEquipped(index))
		{
			if (Mng_MessageBox.instance != null)
				Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, transform.position.z - 10f), Localization.instance.Get("IsSelectedMiniSATI"));
			return;
		}

		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_MinisatiState(new Vector3(0f, 0f, transform.position.z - 10f), BoxState.Sell, gameObject, "SellConfirm", index);
	}

	/// <summary>
	/// MessageBox_MinisatiState (Sell) confirmed: the pet leaves the inventory for its price in
	/// gold, and this box closes.
	/// </summary>
	void SellConfirm(int index)
	{
		if (index < 0 || index >= GameData.pets.Count || IsEquipped(index))
			return;

		int price = Mng_Price.MiniSATISellPrice(index);

		FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");

		MessageBox_Inventory.RemovePet(index);

		if (Mng_Wallet.Instance != null)
			Mng_Wallet.Instance.GetGold(price, 0, true);
		else
			GameData.userinfo.Gold.Add(price);

		KochavaManager.CheckKochava_GetGold("MiniSATI Sell", price);
		GameData.SaveGameData();

		CurrentIndex.set(-1);

		if (BackButtonManager.Instance != null)
		{
			BackButtonManager.Instance.RemoveFinalStack(gameObject);
		}
		Off();

		// 연속 뽑기 결과에서 판 경우, 보여줄 펫이 하나 줄어든다.
		MessageBox_PickupContinueResult result = FindObjectOfType(typeof(MessageBox_PickupContinueResult)) as MessageBox_PickupContinueResult;
		if (result != null)
		{
			result.InformationRefresh(true);
		}

		RefreshOthers();
	}

	/// <summary>
	/// The open pet boxes under this one show the new wallet and pets.
	/// </summary>
	void RefreshOthers()
	{
		MessageBox_Inventory inventory = FindObjectOfType(typeof(MessageBox_Inventory)) as MessageBox_Inventory;
		if (inventory != null)
		{
			inventory.TargetCompleteRefresh(-1);
			inventory.PurchaseRefresh();
		}

		MessageBox_MiniSATIPickUp pickUp = FindObjectOfType(typeof(MessageBox_MiniSATIPickUp)) as MessageBox_MiniSATIPickUp;
		if (pickUp != null)
		{
			pickUp.PurchaseRefresh();
		}

		MessageBox_FusionLab fusionLab = FindObjectOfType(typeof(MessageBox_FusionLab)) as MessageBox_FusionLab;
		if (fusionLab != null)
		{
			fusionLab.PurchaseRefresh();
		}

		MB_Select_MiniSATI mss = FindObjectOfType(typeof(MB_Select_MiniSATI)) as MB_Select_MiniSATI;
		if (mss != null)
		{
			mss.Init();
		}

		if (Mng_Wallet.Instance != null)
		{
			Mng_Wallet.Instance.RenewGoldCash(null, null);
		}
	}

	void OpenGoldChargingPage()
	{
		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0f, 0f, transform.position.z - 10f), 2, gameObject);
	}

	public override void DieListener()
	{
		if (Mng_UIMoving.Instance != null)
		{
			Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, false, Go_BackgroundImage);
		}
	}
}
