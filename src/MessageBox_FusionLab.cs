using UnityEngine;
using System.Collections;

/// <summary>
/// 미니 SATI 조합 연구소. Three material slots (Click_BtnSlot0..2 pick a pet for a slot from the
/// inventory, FusionTargetInfo); the materials must be pets of one class below the highest, at
/// the top level 4. Click_Fusion asks to confirm (MessageBox_MinisatiState, Fusion) and the
/// fusion costs Mng_Price.MiniSATIFusionPrice gold of that class: the materials are used up and a
/// pet of the next class joins the inventory, shown by Effect_Fusion. A material number from
/// 10000 up is a tutorial stand-in that is not in GameData.pets.
/// </summary>
public class MessageBox_FusionLab : MessageBoxParent
{
	public SpriteText fnt_Gold;
	public SpriteText fnt_Cash;

	public MB_FusionLab_Setting Slot0;
	public MB_FusionLab_Setting Slot1;
	public MB_FusionLab_Setting Slot2;

	public UIButton Btn_Stuff00;
	public UIButton Btn_Stuff01;
	public UIButton Btn_Stuff02;

	public UIButton Btn_Fusion;
	public SpriteText Fnt_Price;

	[HideInInspector]
	public SInt SelectedSlotIndex = new SInt();

	public const int SlotCount = 3;
	public const int FakeStuffNumber = 10000;

	private GameObject temp = null;

	// 슬롯별 재료: GameData.pets 인덱스 (-1 비어 있음) 와 보이는 속성/등급/레벨
	private int[] StuffIndex = { -1, -1, -1 };
	private int[] StuffProperties = { 0, 0, 0 };
	private int[] StuffGrade = { 0, 0, 0 };
	private int[] StuffLevel = { 0, 0, 0 };

	public void Init(GameObject callbackObject)
	{
		if (callbackObject != null && !transform.IsChildOf(callbackObject.transform))
		{
			temp = callbackObject;
			temp.SetActive(false);
		}

		SelectedSlotIndex.set(0);
		ClearSlots();

		SetButton(Btn_Stuff00, "Click_BtnSlot0");
		SetButton(Btn_Stuff01, "Click_BtnSlot1");
		SetButton(Btn_Stuff02, "Click_BtnSlot2");
		SetButton(Btn_Fusion, "Click_Fusion");

		Refresh();
		PurchaseRefreshImm();

		Show(this, BoxSize.Long);
		Anim_Show();
	}

	void SetButton(UIButton btn, string method)
	{
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = method;
	}

	void ClearSlots()
	{
		for (int i = 0; i < SlotCount; i++)
		{
			StuffIndex[i] = -1;
		}
	}

	MB_FusionLab_Setting GetSlot(int slot)
	{
		switch (slot)
		{
		case 0: return Slot0;
		case 1: return Slot1;
		case 2: return Slot2;
		}
		return null;
	}

	static bool IsFake(int index)
	{
		return index >= FakeStuffNumber;
	}

	/// <summary>
	/// Shows the slots and the price; a material that is no longer a pet (sold, fused) leaves its
	/// slot.
	/// </summary>
	public void Refresh()
	{
		int grade = -1;

		for (int i = 0; i < SlotCount; i++)
		{
			int index = StuffIndex[i];
			if (index >= 0 && !IsFake(index) && index >= GameData.pets.Count)
			{
				StuffIndex[i] = -1;
				index = -1;
			}

			MB_FusionLab_Setting slot = GetSlot(i);
			if (index >= 0)
			{
				slot.Setting(StuffProperties[i], StuffGrade[i], StuffLevel[i], index);
				grade = StuffGrade[i];
			}
			else
			{
				slot.Init();
				slot.FontRestore();
			}
		}

		if (grade >= 0)
		{
			Fnt_Price.Text = Mng_Price.MiniSATIFusionPrice(grade).ToString("N0");
		}
		else
		{
			Fnt_Price.Text = string.Empty;
		}
	}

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

	//-------------------------------------------------------// 재료 넣기

	public void Click_BtnSlot0()
	{
		ClickSlot(0);
	}

	void Click_BtnSlot1()
	{
		ClickSlot(1);
	}

	void Click_BtnSlot2()
	{
		ClickSlot(2);
	}

	/// <summary>
	/// An empty slot opens the inventory to choose its material; a filled one is emptied.
	/// </summary>
	void ClickSlot(int slot)
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		SelectedSlotIndex.set(slot);

		if (StuffIndex[slot] >= 0)
		{
			StuffIndex[slot] = -1;
			Refresh();
			return;
		}

		int other0 = StuffIndex[(slot + 1) % SlotCount];
		int other1 = StuffIndex[(slot + 2) % SlotCount];
		if (IsFake(other0)) other0 = -1;
		if (IsFake(other1)) other1 = -1;

		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Inventory(new Vector3(0f, 0f, transform.position.z), gameObject, "FusionTargetInfo", other0, other1);
	}

	/// <summary>
	/// The material chosen for the slot SelectedSlotIndex (from the inventory, or the tutorial's
	/// stand-ins): its property, class, level and pet index.
	/// </summary>
	public void CallBackTarget(int properties, int grade, int level, int myIndex)
	{
		int slot = SelectedSlotIndex.get();
		if (slot < 0 || slot >= SlotCount || myIndex < 0)
			return;

		// 같은 펫을 두 슬롯에 넣지 않는다.
		for (int i = 0; i < SlotCount; i++)
		{
			if (i != slot && StuffIndex[i] == myIndex && !IsFake(myIndex))
				return;
		}

		StuffIndex[slot] = myIndex;
		StuffProperties[slot] = properties;
		StuffGrade[slot] = grade;
		StuffLevel[slot] = level;

		Refresh();
	}

	//-------------------------------------------------------// 조합

	/// <summary>
	/// Checks the materials and asks to confirm the fusion for its price.
	/// </summary>
	void Click_Fusion()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		int realIndex = CheckStuff();
		if (realIndex < 0)
			return;

		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_MinisatiState(new Vector3(0f, 0f, transform.position.z - 10f), BoxState.Fusion, gameObject, "Fusion", realIndex);
	}

	/// <summary>
	/// MessageBox_MinisatiState (Fusion) confirmed.
	/// </summary>
	void Fusion()
	{
		if (CheckStuff() < 0)
			return;

		DoFusion(-1);
	}

	/// <summary>
	/// The tutorial's fusion, without asking: it brings the pet n of the next class.
	/// </summary>
	public void TutoFusion(int n)
	{
		if (CheckStuff() < 0)
			return;

		DoFusion(n);
	}

	/// <summary>
	/// The first real material's pet index when the slots can be fused, else -1 (the player is
	/// told why).
	/// </summary>
	int CheckStuff()
	{
		int realIndex = -1;
		int grade = -1;
		string message = string.Empty;

		for (int i = 0; i < SlotCount; i++)
		{
			int index = StuffIndex[i];
			if (index < 0)
			{
				message = "UIStuff";
				break;
			}

			int stuffGrade = StuffGrade[i];
			int stuffLevel = StuffLevel[i];
			if (!IsFake(index))
			{
				if (index >= GameData.pets.Count)
				{
					message = "UIStuff";
					break;
				}
				stuffGrade = GameData.pets[index].GetClass();
				stuffLevel = GameData.pets[index].Level.get();
				if (realIndex < 0) realIndex = index;
			}

			if (stuffGrade >= GachaManager.ClassCount - 1)
			{
				message = "MaxGradeMiniSATI";
				break;
			}
			if (stuffLevel < 4)
			{
				message = "InNotEvoveMiniSATI";
				break;
			}
			if (grade >= 0 && stuffGrade != grade)
			{
				message = "UIPetLevelShortage";
				break;
			}
			grade = stuffGrade;
		}

		if (message.Length == 0 && realIndex < 0)
		{
			message = "UIStuff";
		}

		if (message.Length > 0)
		{
			if (Mng_MessageBox.instance != null)
				Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, transform.position.z - 10f), Localization.instance.Get(message));
			return -1;
		}

		return realIndex;
	}

	/// <summary>
	/// Pays, takes the materials out of the inventory and adds a pet of the next class (the n-th
	/// of that class, or a random one for n below 0).
	/// </summary>
	void DoFusion(int n)
	{
		int grade = StuffGrade[0];
		for (int i = 0; i < SlotCount; i++)
		{
			if (!IsFake(StuffIndex[i]))
			{
				grade = GameData.pets[StuffIndex[i]].GetClass();
				break;
			}
		}

		int price = Mng_Price.MiniSATIFusionPrice(grade);
		if (GameData.userinfo.Gold.get() < price)
		{
			FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
			if (Mng_MessageBox.instance != null)
				Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0f, 0f, transform.position.z - 10f), Localization.instance.Get("noGold"), gameObject, "OpenGoldChargingPage", 1);
			return;
		}

		if (Mng_Wallet.Instance != null)
			Mng_Wallet.Instance.ConsumeGold(price);
		else
			GameData.userinfo.Gold.Add(-price);

		KochavaManager.CheckKochava_SpendGold("MiniSATI Fusion", price);

		// 뒤에서부터 지워야 앞의 인덱스가 그대로다.
		int[] used = new int[SlotCount];
		for (int i = 0; i < SlotCount; i++)
		{
			used[i] = IsFake(StuffIndex[i]) ? -1 : StuffIndex[i];
		}
		System.Array.Sort(used);
		for (int i = SlotCount - 1; i >= 0; i--)
		{
			if (used[i] >= 0)
			{
				MessageBox_Inventory.RemovePet(used[i]);
			}
		}

		int newType;
		if (n >= 0)
		{
			newType = GachaManager.TypeOfClass(grade + 1, n);
		}
		else
		{
			newType = GachaManager.GetRandomTypeOfClass(grade + 1);
		}

		bool isHave = BookManager.IsExistPetInCollect("MINISATI", newType);

		GameData.pets.Add(new Pet(newType));
		BookManager.AddObjectToCollection("MINISATI", newType);
		GameData.userinfo.IsCheckUseFusionSystem.set(1);
		GameData.SaveGameData();

		if (Mng_GCAchievement.Instance != null)
		{
			Mng_GCAchievement.Instance.CheckAllMiniSATI();
		}

		ClearSlots();
		Refresh();
		PurchaseRefresh();

		FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");

		// 조합 연출: 끝나면 새 펫 정보창이 열린다 (Effect_Fusion.Die).
		Effect_Fusion effect = null;
		Object prefab = Resources.Load("Prefabs/MessageBox/Object/Effect_Fusion", typeof(Effect_Fusion));
		if (prefab != null)
		{
			effect = Instantiate(prefab, new Vector3(0f, 0f, -130f), Quaternion.identity) as Effect_Fusion;
		}

		if (effect != null)
		{
			effect.Init(newType, isHave);
		}
		else
		{
			StartCoroutine(ShowFusionCoroutine());
		}
	}

	/// <summary>
	/// Without the fusion effect the new pet's info shows after a moment.
	/// </summary>
	IEnumerator ShowFusionCoroutine()
	{
		yield return new WaitForSeconds(1f);

		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_MiniSATIInfo(new Vector3(0f, 0f, -85f), GameData.pets.Count - 1);
		if (Mng_MainTutorial.Instance != null)
			Mng_MainTutorial.Instance.NextFlagReturn();
	}

	void OpenGoldChargingPage()
	{
		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0f, 0f, transform.position.z - 10f), 2, gameObject);
	}

	void Click_Die()
	{
		Die();
	}

	public override void DieListener()
	{
		if (temp != null)
		{
			FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");
			temp.SetActive(true);

			MB_Select_MiniSATI mss = FindObjectOfType(typeof(MB_Select_MiniSATI)) as MB_Select_MiniSATI;
			if (mss != null)
			{
				mss.DuplicateFlag = false;
				mss.Init();
			}

			gameObject.SetActive(false);
			temp = null;
		}
		else
		{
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
