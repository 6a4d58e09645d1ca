using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 미니 SATI 보관함. The owned pets in their inventory slots, rows of four; the inventory holds
/// (3 + MiniSATIInventoryLevel) rows. The function given to Init is what a tap on a pet does
/// (Inventory_MiniSATISetting callbacks): "SellInformation" opens its info, "Inventory_Upgrade"
/// upgrades it, "SelectActive" puts it in the team slot currentSlotIndex, "FusionTargetInfo" hands
/// it to the fusion lab. Pets that cannot be chosen get a refusing function instead. Below the
/// pets a last row buys one more row for gems. The box that opened this one is hidden meanwhile
/// and comes back when it closes.
/// </summary>
public class MessageBox_Inventory : MessageBoxParent
{
	public UIScrollList myScList;

	public SpriteText fnt_Gold;
	public SpriteText fnt_Cash;
	public SpriteText Fnt_InventoryCount;

	[HideInInspector]
	public SInt currentSlotIndex = new SInt();	// 팀 슬롯 (SelectActive)

	// 보관함 확장: 한 줄(4칸)에 보석 4개, 최대 8줄 (모든 펫 44종이 들어간다)
	public const int SlotsPerLine = 4;
	public const int BaseLines = 3;
	public const int MaxInventoryLevel = 8;
	public const int InventoryLevelUpPrice = 4;

	private GameObject temp = null;
	private string BaseFunction = string.Empty;
	private bool IsUpdateFlag = false;

	// 조합 슬롯에 이미 들어간 펫 (FusionTargetInfo)
	private int FusionStuff0 = -1;
	private int FusionStuff1 = -1;

	private GameObject Inventorycontainer;
	private Inventory_MiniSATISetting InventoryItem;
	private List<Inventory_MiniSATISetting> inventory = new List<Inventory_MiniSATISetting>();
	private Inventory_MiniSATISetting BuySlotItem;

	/// <summary>
	/// The number of pets the inventory holds.
	/// </summary>
	public static int GetMaxCount()
	{
		return (BaseLines + GameData.userinfo.MiniSATIInventoryLevel.get()) * SlotsPerLine;
	}

	/// <summary>
	/// Takes a pet out of GameData.pets; the team slots keep pointing at the same pets (a slot that
	/// held this one is emptied).
	/// </summary>
	public static void RemovePet(int index)
	{
		if (index < 0 || index >= GameData.pets.Count)
			return;

		for (int slot = 0; slot < 2; slot++)
		{
			string key = string.Format("Selected_Pet{0}", slot);
			int selected = PlayerPrefs.GetInt(key, -1);
			if (selected == index)
			{
				PlayerPrefs.SetInt(key, -1);
			}
			else if (selected > index)
			{
				PlayerPrefs.SetInt(key, selected - 1);
			}
		}

		GameData.pets.RemoveAt(index);
	}

	public void Init(GameObject callbackObject, string baseFunction, int slotIndex, bool AnimationFlag)
	{
		currentSlotIndex.set(slotIndex);
		FusionStuff0 = -1;
		FusionStuff1 = -1;

		Open(callbackObject, baseFunction, AnimationFlag);
	}

	/// <summary>
	/// For the fusion lab: slot0 and slot1 are the pets already in its other two slots (-1 for
	/// none); they cannot be chosen again, and a new one must be of their class.
	/// </summary>
	public void Init(GameObject callbackObject, string baseFunction, int slot0, int slot1)
	{
		currentSlotIndex.set(0);
		FusionStuff0 = slot0;
		FusionStuff1 = slot1;

		Open(callbackObject, baseFunction, true);
	}

	void Open(GameObject callbackObject, string baseFunction, bool AnimationFlag)
	{
		BaseFunction = baseFunction;
		IsUpdateFlag = false;

		// 부른 박스를 숨긴다 (이 박스의 부모가 아닐 때만).
		if (callbackObject != null && !transform.IsChildOf(callbackObject.transform))
		{
			temp = callbackObject;
			temp.SetActive(false);
		}

		myScList.clipContents = false;
		myScList.clipWhenMoving = false;

		InventorySetting();

		myScList.clipContents = true;
		myScList.clipWhenMoving = true;

		PurchaseRefreshImm();

		Show(this, BoxSize.Long);

		if (AnimationFlag)
		{
			Anim_Show();
		}
	}

	//-------------------------------------------------------//

	/// <summary>
	/// Builds the rows for the current inventory size, the buy row below them while the inventory
	/// can still grow, and fills the slots.
	/// </summary>
	private void InventorySetting()
	{
		if (Inventorycontainer == null)
		{
			Inventorycontainer = Resources.Load("Prefabs/ListItem/Inventorycontainer", typeof(GameObject)) as GameObject;
			InventoryItem = Resources.Load("Prefabs/ListItem/InventoryItem", typeof(Inventory_MiniSATISetting)) as Inventory_MiniSATISetting;
		}

		if (myScList.Count > 0)
		{
			myScList.ClearList(true);
		}
		inventory.Clear();
		BuySlotItem = null;

		int lines = BaseLines + GameData.userinfo.MiniSATIInventoryLevel.get();
		for (int i = 0; i < lines; i++)
		{
			CreateLine(SlotsPerLine);
		}

		if (GameData.userinfo.MiniSATIInventoryLevel.get() < MaxInventoryLevel)
		{
			BuySlotItem = CreateLine(1)[0];
			inventory.Remove(BuySlotItem);
		}

		myScList.UpdateCamera();

		ItemSetting();
	}

	private List<Inventory_MiniSATISetting> CreateLine(int count)
	{
		List<Inventory_MiniSATISetting> line = new List<Inventory_MiniSATISetting>();

		myScList.AddItem((GameObject)Instantiate(Inventorycontainer));
		UIListItemContainer container = myScList.GetItem(myScList.Count - 1).gameObject.GetComponent<UIListItemContainer>();

		for (int i = 0; i < count; i++)
		{
			Inventory_MiniSATISetting item = (Inventory_MiniSATISetting)Instantiate(InventoryItem);
			container.MakeChild(item.gameObject);

			item.transform.localScale = Vector3.one;
			// -180, -60, 60, 180
			item.transform.localPosition = new Vector3(-180 + 100 * i * 1.2f, 0, 0);

			inventory.Add(item);
			line.Add(item);
		}

		return line;
	}

	/// <summary>
	/// Gives each slot its pet and the function a tap on it calls; empty slots stay blank.
	/// </summary>
	private void ItemSetting()
	{
		for (int i = 0; i < inventory.Count; i++)
		{
			if (inventory[i] != null)
			{
				inventory[i].Init();
			}
		}

		int equip0 = GameData.GetSelectedPetIndex(0);
		int equip1 = GameData.GetSelectedPetIndex(1);

		// 조합: 이미 넣은 재료의 등급
		int fusionClass = -1;
		if (FusionStuff0 >= 0 && FusionStuff0 < GameData.pets.Count) fusionClass = GameData.pets[FusionStuff0].GetClass();
		else if (FusionStuff1 >= 0 && FusionStuff1 < GameData.pets.Count) fusionClass = GameData.pets[FusionStuff1].GetClass();

		for (int i = 0; i < GameData.pets.Count && i < inventory.Count; i++)
		{
			Pet pet = GameData.pets[i];
			bool equip = (i == equip0 || i == equip1);
			string function = BaseFunction;
			bool block = false;

			switch (BaseFunction)
			{
			case "SelectActive":
				if (equip)
				{
					function = "IsSelected";
					block = true;
				}
				break;

			case "FusionTargetInfo":
				if (i == FusionStuff0 || i == FusionStuff1 || equip)
				{
					function = "IsSelected";
					block = true;
				}
				else if (pet.GetClass() >= GachaManager.ClassCount - 1)
				{
					function = "MaxGrade";
					block = true;
				}
				else if (pet.Level.get() < 4)
				{
					function = "IsNotMaxLevel";
					block = true;
				}
				else if (fusionClass >= 0 && pet.GetClass() != fusionClass)
				{
					function = "LevelShortage";
					block = true;
				}
				break;
			}

			inventory[i].Setting(i, function, block);
		}

		if (BuySlotItem != null)
		{
			BuySlotItem.Init();
			BuySlotItem.SettingBuySlot(this, "BuySlot");
		}

		if (Fnt_InventoryCount != null)
		{
			Fnt_InventoryCount.Text = string.Format("{0}/{1}", GameData.pets.Count, GetMaxCount());
		}
	}

	//-------------------------------------------------------//

	/// <summary>
	/// The team changed while this box was open: the screens showing the team are refreshed when
	/// it closes.
	/// </summary>
	public void SetOnUpdateFlag()
	{
		IsUpdateFlag = true;
	}

	/// <summary>
	/// A team slot was given another pet (before is the pet it held); the slots are set again so
	/// the pets in the team show as such.
	/// </summary>
	public void TargetCompleteRefresh(int before)
	{
		ItemSetting();
	}

	/// <summary>
	/// A pet was chosen for the fusion lab: this box closes and the lab puts the pet in the slot it
	/// asked for.
	/// </summary>
	public void EvolutionCallBackEnd(int properties, int grade, int level, int myIndex)
	{
		GameObject lab = temp;

		ForceOff();

		MessageBox_FusionLab fusionLab = null;
		if (lab != null)
		{
			fusionLab = lab.GetComponent<MessageBox_FusionLab>();
		}
		if (fusionLab == null)
		{
			fusionLab = FindObjectOfType(typeof(MessageBox_FusionLab)) as MessageBox_FusionLab;
		}

		if (fusionLab != null)
		{
			fusionLab.CallBackTarget(properties, grade, level, myIndex);
		}
	}

	/// <summary>
	/// Closes the box at once (not through the back key's stack order).
	/// </summary>
	public void ForceOff()
	{
		if (BackButtonManager.Instance != null)
		{
			BackButtonManager.Instance.RemoveFinalStack(gameObject);
		}
		Off();
	}

	//-------------------------------------------------------// 보관함 확장

	void BuySlot()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if (GameData.userinfo.MiniSATIInventoryLevel.get() >= MaxInventoryLevel)
		{
			if (Mng_MessageBox.instance != null)
				Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, transform.position.z - 10f), Localization.instance.Get("maxLevel"));
			return;
		}

		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_MinisatiState(new Vector3(0f, 0f, transform.position.z - 10f), BoxState.Box, gameObject, "BuyInventoryLine", -1);
	}

	/// <summary>
	/// MessageBox_MinisatiState (Box) confirmed: one more row for InventoryLevelUpPrice gems.
	/// </summary>
	void BuyInventoryLine()
	{
		if (GameData.userinfo.MiniSATIInventoryLevel.get() >= MaxInventoryLevel)
			return;

		if (GameData.userinfo.Cash.get() >= InventoryLevelUpPrice)
		{
			FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");

			if (Mng_Wallet.Instance != null)
				Mng_Wallet.Instance.ConsumeCash(InventoryLevelUpPrice);
			else
				GameData.userinfo.Cash.Add(-InventoryLevelUpPrice);

			KochavaManager.CheckKochava_SpendCash("MiniSATI inventory", InventoryLevelUpPrice);

			GameData.userinfo.MiniSATIInventoryLevel.Add(1);
			GameData.SaveGameData();

			InventorySetting();
			PurchaseRefresh();
			SetOnUpdateFlag();
		}
		else
		{
			if (Mng_MessageBox.instance != null)
				Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0f, 0f, transform.position.z - 10f), Localization.instance.Get("noCash"), gameObject, "OpenCashChargingPage", 2);
		}
	}

	void OpenCashChargingPage()
	{
		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0f, 0f, transform.position.z - 10f), 3, gameObject);
	}

	//-------------------------------------------------------//

	public void PurchaseRefresh()
	{
		if (Mng_Wallet.Instance != null)
			Mng_Wallet.Instance.RenewGoldCash(fnt_Gold, fnt_Cash);
	}

	public void PurchaseRefreshImm()
	{
		if (Mng_Wallet.Instance != null)
			Mng_Wallet.Instance.RenewImmediately(fnt_Gold, fnt_Cash);
	}

	public override void DieListener()
	{
		bool updated = IsUpdateFlag;
		if (IsUpdateFlag)
		{
			IsUpdateFlag = false;

			// 팀이 바뀌었으면 팀을 저장하고 준비 화면을 갱신한다.
			GameData.SetTeam();

			if (MessageBox_Ready.instance != null && UI_SetReady_SATIMiniSATI.Instance != null)
			{
				UI_SetReady_SATIMiniSATI.Instance.SATIRefresh();
				UI_SetReady_SATIMiniSATI.Instance.Init();
				UI_SetReady_SATIMiniSATI.Instance.PetBtnRefresh();

				MessageBox_Ready.instance.OnUpgradeFlag();
			}
		}

		if (temp != null)
		{
			FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");
			temp.SetActive(true);

			MessageBox_SATI_MINISATI box = temp.GetComponent<MessageBox_SATI_MINISATI>();
			if (box != null && updated)
			{
				box.OnUpdateFlag();
			}

			MessageBox_FusionLab lab = temp.GetComponent<MessageBox_FusionLab>();
			if (lab != null)
			{
				lab.PurchaseRefreshImm();
			}

			MB_Select_MiniSATI mss = FindObjectOfType(typeof(MB_Select_MiniSATI)) as MB_Select_MiniSATI;
			if (mss != null)
			{
				mss.DuplicateFlag = false;
				if (lab == null)
				{
					mss.Init();
				}
			}

			gameObject.SetActive(false);
			temp = null;
		}
		else
		{
			// 펫 메뉴 위에서 열렸으면 (숨기지 않은 경우) 그 화면의 팀 표시를 갱신한다.
			MB_Select_MiniSATI mss = FindObjectOfType(typeof(MB_Select_MiniSATI)) as MB_Select_MiniSATI;
			if (mss != null && updated)
			{
				mss.Init();
				MessageBox_SATI_MINISATI box = mss.GetComponentInParent<MessageBox_SATI_MINISATI>();
				if (box != null)
				{
					box.OnUpdateFlag();
				}
			}

			if (Mng_Main.Instance != null)
			{
				Mng_Main.Instance.ViewSetting();
			}
			if (Mng_UIMoving.Instance != null)
			{
				Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, false, Go_BackgroundImage);
			}
		}
	}
}
