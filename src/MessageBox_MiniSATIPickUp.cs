using UnityEngine;
using System.Collections;

/// <summary>
/// 미니 SATI 뽑기 (capsule machine). A normal capsule costs a normal ticket or NormalPrice gold, a
/// rare one a rare ticket or RarePrice gems; each adds a pet drawn by GachaManager and shows it
/// (MessageBox_MiniSATIInfo). The continue draws give ContinueCount + 1 pets for ContinueCount
/// draws (tickets first, the rest paid) and show them in MessageBox_PickupContinueResult. While
/// the server runs a pet event, the event panel (MB_PickupEvent) offers event draws for
/// EventPrice gems, up to GameData.PetEventCountMax, that can bring the event pet. A draw is
/// refused when the inventory has no room for its pets.
/// </summary>
public class MessageBox_MiniSATIPickUp : MessageBoxParent
{
	public SpriteText fnt_Gold;
	public SpriteText fnt_Cash;

	public GameObject Normal_Icon;		// 노멀 버튼의 골드 아이콘 (티켓이 있으면 숨김)
	public GameObject Rare_Icon;		// 레어 버튼의 보석 아이콘
	public SpriteText Fnt_NormalPrice;
	public SpriteText Fnt_RarePrice;
	public SpriteText Fnt_NormalCupon;	// 가진 티켓 수
	public SpriteText Fnt_RareCupon;

	public MB_PickupEvent PickupEvent;

	public const int NormalPrice = 2000;	// gold
	public const int RarePrice = 25;		// gems
	public const int EventPrice = 5;		// gems
	public const int ContinueCount = 5;		// 5번 값에 6마리

	private GameObject temp = null;
	private bool IsPicking = false;

	public void Init(GameObject callbackObject)
	{
		if (callbackObject != null && !transform.IsChildOf(callbackObject.transform))
		{
			temp = callbackObject;
			temp.SetActive(false);
		}

		IsPicking = false;

		// 뽑기 창을 열면 티켓 알림은 본 것으로 한다.
		PlayerPrefs.SetInt("CuponNoti", 0);

		GachaManager.Initialize();

		if (IsEventOn())
		{
			PickupEvent.gameObject.SetActive(true);
			GachaManager.SetEventScale(Mng_Server.Instance.petEvent.Scale);
			PickupEvent.Init();
		}
		else
		{
			PickupEvent.gameObject.SetActive(false);
		}

		Refresh();
		PurchaseRefreshImm();

		Show(this, BoxSize.Long);
		Anim_Show();
	}

	bool IsEventOn()
	{
		return Mng_Server.Instance != null && Mng_Server.Instance.IsPetEvent() && GameData.userinfo.GetEventPetFlag.get() <= 0;
	}

	/// <summary>
	/// Prices and tickets: a held ticket makes the next draw of its kind free.
	/// </summary>
	public void Refresh()
	{
		int normalCupon = GameData.items.NormalCapsuleCupon.get();
		int rareCupon = GameData.items.RareCapsuleCupon.get();

		Fnt_NormalCupon.Text = normalCupon.ToString();
		Fnt_RareCupon.Text = rareCupon.ToString();

		if (normalCupon > 0)
		{
			Normal_Icon.SetActive(false);
			Fnt_NormalPrice.Text = Localization.instance.Get("UIUse");
		}
		else
		{
			Normal_Icon.SetActive(true);
			Fnt_NormalPrice.Text = NormalPrice.ToString("N0");
		}

		if (rareCupon > 0)
		{
			Rare_Icon.SetActive(false);
			Fnt_RarePrice.Text = Localization.instance.Get("UIUse");
		}
		else
		{
			Rare_Icon.SetActive(true);
			Fnt_RarePrice.Text = RarePrice.ToString();
		}

		if (PickupEvent.gameObject.activeSelf)
		{
			PickupEvent.Refresh();
		}
	}

	public void PurchaseRefresh()
	{
		if (Mng_Wallet.Instance != null)
			Mng_Wallet.Instance.RenewGoldCash(fnt_Gold, fnt_Cash);

		Refresh();
	}

	void PurchaseRefreshImm()
	{
		if (Mng_Wallet.Instance != null)
			Mng_Wallet.Instance.RenewImmediately(fnt_Gold, fnt_Cash);
	}

	/// <summary>
	/// The event is over (MB_PickupEvent's timer ran out): the event panel goes and the event pet's
	/// chance is back to its default.
	/// </summary>
	public void EventOff()
	{
		PickupEvent.gameObject.SetActive(false);

		GachaProbInfo info = GachaManager.GetProbInfo(GachaManager.RareType.Event);
		if (info != null)
		{
			info.Initialize();
		}
	}

	//-------------------------------------------------------// 뽑기

	void PickupNormal()
	{
		Pickup(false, -1);
	}

	void PickupRare()
	{
		Pickup(true, -1);
	}

	/// <summary>
	/// The tutorial's draw: a normal capsule (its ticket) that brings the pet n of the lowest class.
	/// </summary>
	public void TutoPickUp(int n)
	{
		Pickup(false, n);
	}

	void Pickup(bool IsRare, int tutoType)
	{
		if (IsPicking)
			return;

		if (!CheckRoom(1))
			return;

		if (!Pay(IsRare, 1))
			return;

		int type;
		if (tutoType >= 0)
		{
			type = GachaManager.TypeOfClass(0, tutoType);
		}
		else if (IsRare)
		{
			type = GachaManager.DrawRare();
		}
		else
		{
			type = GachaManager.DrawNormal();
		}

		AddPet(type);
		GameData.SaveGameData();

		StartCoroutine(ShowPickupCoroutine());
	}

	public void PickupContinueNormal()
	{
		PickupContinue(false);
	}

	public void PickupContinueRare()
	{
		PickupContinue(true);
	}

	void PickupContinue(bool IsRare)
	{
		if (IsPicking)
			return;

		if (!CheckRoom(ContinueCount + 1))
			return;

		if (!Pay(IsRare, ContinueCount))
			return;

		for (int i = 0; i < ContinueCount + 1; i++)
		{
			AddPet(IsRare ? GachaManager.DrawRare() : GachaManager.DrawNormal());
		}
		GameData.SaveGameData();

		FrequencyFunction.OneShotAudio("Sounds/UI/Main/PickupComplete");
		PurchaseRefresh();

		if (Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.LockInput(0.5f);
			Mng_MessageBox.instance.CreateMessageBox_PickupContinueResult(new Vector3(0f, 0f, transform.position.z - 10f),
				IsRare ? "GachaRetry_Rare" : "GachaRetry_Normal");
		}
	}

	/// <summary>
	/// An event draw: the event pet by the event's odds (surely on the last of the draws), else a
	/// pet as from a normal capsule.
	/// </summary>
	void PickupEventPet()
	{
		if (IsPicking)
			return;

		if (!IsEventOn() || GameData.userinfo.PetEventCount.get() <= 0)
		{
			EventOff();
			return;
		}

		if (!CheckRoom(1))
			return;

		if (!PayCash(EventPrice, "MiniSATI Event Pickup"))
			return;

		int type;
		if (GachaManager.DrawEvent() || GameData.userinfo.PetEventCount.get() <= 1)
		{
			type = Mng_Server.Instance.petEvent.Type;
			GameData.userinfo.GetEventPetFlag.set(1);
		}
		else
		{
			type = GachaManager.DrawNormal();
		}

		GameData.userinfo.PetEventCount.Add(-1);

		AddPet(type);
		GameData.SaveGameData();

		if (GameData.userinfo.GetEventPetFlag.get() > 0)
		{
			EventOff();
		}

		StartCoroutine(ShowPickupCoroutine());
	}

	/// <summary>
	/// Room in the inventory for count more pets; if not, the player is told and nothing is drawn.
	/// </summary>
	bool CheckRoom(int count)
	{
		if (GameData.pets.Count + count <= MessageBox_Inventory.GetMaxCount())
			return true;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, transform.position.z - 10f), Localization.instance.Get("MiniSATIInventoryFull"));
		return false;
	}

	/// <summary>
	/// Pays for count draws: tickets first, the rest in gold (normal) or gems (rare). Nothing is
	/// taken when the rest cannot be paid.
	/// </summary>
	bool Pay(bool IsRare, int count)
	{
		SInt cupon = IsRare ? GameData.items.RareCapsuleCupon : GameData.items.NormalCapsuleCupon;
		int useCupon = Mathf.Min(Mathf.Max(0, cupon.get()), count);
		int price = (count - useCupon) * (IsRare ? RarePrice : NormalPrice);

		if (price > 0)
		{
			bool paid = IsRare ? PayCash(price, "MiniSATI Rare Pickup") : PayGold(price, "MiniSATI Normal Pickup");
			if (!paid)
				return false;
		}

		cupon.Add(-useCupon);
		return true;
	}

	bool PayGold(int price, string location)
	{
		if (GameData.userinfo.Gold.get() < price)
		{
			FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
			if (Mng_MessageBox.instance != null)
				Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0f, 0f, transform.position.z - 10f), Localization.instance.Get("noGold"), gameObject, "OpenGoldChargingPage", 1);
			return false;
		}

		if (Mng_Wallet.Instance != null)
			Mng_Wallet.Instance.ConsumeGold(price);
		else
			GameData.userinfo.Gold.Add(-price);

		KochavaManager.CheckKochava_SpendGold(location, price);
		return true;
	}

	bool PayCash(int price, string location)
	{
		if (GameData.userinfo.Cash.get() < price)
		{
			FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
			if (Mng_MessageBox.instance != null)
				Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0f, 0f, transform.position.z - 10f), Localization.instance.Get("noCash"), gameObject, "OpenCashChargingPage", 2);
			return false;
		}

		if (Mng_Wallet.Instance != null)
			Mng_Wallet.Instance.ConsumeCash(price);
		else
			GameData.userinfo.Cash.Add(-price);

		KochavaManager.CheckKochava_SpendCash(location, price);
		return true;
	}

	void AddPet(int type)
	{
		GameData.pets.Add(new Pet(type));
		BookManager.AddObjectToCollection("MINISATI", type);

		if (Mng_GCAchievement.Instance != null)
		{
			Mng_GCAchievement.Instance.CheckAllMiniSATI();
		}
	}

	/// <summary>
	/// The capsule opens (input waits for it), then the new pet's info shows; the tutorial goes on
	/// from there.
	/// </summary>
	IEnumerator ShowPickupCoroutine()
	{
		IsPicking = true;

		FrequencyFunction.OneShotAudio("Sounds/UI/Main/Pickup_Cube");
		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.LockInput(1f);

		PurchaseRefresh();

		yield return new WaitForSeconds(1f);

		FrequencyFunction.OneShotAudio("Sounds/UI/Main/PickupComplete");

		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_MiniSATIInfo(new Vector3(0f, 0f, transform.position.z - 10f), GameData.pets.Count - 1);

		if (Mng_MainTutorial.Instance != null)
			Mng_MainTutorial.Instance.NextFlagReturn();

		IsPicking = false;
	}

	void OpenGoldChargingPage()
	{
		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0f, 0f, transform.position.z - 10f), 2, gameObject);
	}

	void OpenCashChargingPage()
	{
		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0f, 0f, transform.position.z - 10f), 3, gameObject);
	}

	public override void DieListener()
	{
		StopAllCoroutines();
		IsPicking = false;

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
