/*
 * Runs a panel with two MiniSATI slot views and buttons that open other message boxes. Init
 * refreshes the wallet through the parent MessageBox_SATI_MINISATI and shows the inventory count.
 * It fills slot 0, and fills slot 1 only when GameData reports that slot open; otherwise it shows
 * the locker. The five opening handlers share DuplicateFlag, so once one box opens, the others do
 * nothing until that flag is cleared.
 */
using UnityEngine;

public class MB_Select_MiniSATI : MonoBehaviour
{
	public UI_MiniSATIInfo_Short Info0;
	public UI_MiniSATIInfo_Short Info1;

	public SpriteText Fnt_InventoryCount;
	public UIButton Btn_CapsuleMachine;
	public GameObject Go_SlotLocker;

	[HideInInspector]
	public bool DuplicateFlag = false;
	
	void Start()
	{
		Info0.Init();
		Info1.Init();
	}
	
	public void Init()
	{
		PurchaseRefresh(true);

		// MiniSATI 인벤토리 개수표시
		int MaxMiniSATICount = (3 + GameData.userinfo.MiniSATIInventoryLevel.get() ) * 4;
		Fnt_InventoryCount.Text = string.Format("{0}/{1}", GameData.pets.Count, MaxMiniSATICount);
		
		if(Mng_Main.Instance != null)
		{
			Mng_Main.Instance.ViewSetting();
		}
		
		Info0.Refresh(0);
		
		if(GameData.CheckOpenSlot())
		{
			Go_SlotLocker.SetActive(false);
			Info1.SetOnOffItems(true);
			Info1.Refresh(1);
		}
		else
		{
			Go_SlotLocker.SetActive(true);
			Info1.SetOnOffItems(false);
		}
		
		CuponNewSetting();
	}

	
	void CuponNewSetting()
	{
		// Nothing changes when no notification manager exists. Otherwise, CuponNoti set to 1 adds
		// a new icon on the capsule machine button, and any other value removes the icon and
		// refreshes the stage icons.
		if(Mng_CheckNotification.Instance != null)
		{
			if(PlayerPrefs.GetInt("CuponNoti", 0) == 1)
			{
				Mng_CheckNotification.Instance.CreateNewIcon(Btn_CapsuleMachine.gameObject, new Vector3(235, 25, -1));
			}
			else
			{
				Mng_CheckNotification.Instance.DestroyNewIcon(Btn_CapsuleMachine.gameObject);

				if(Mng_Stage.Instance != null)
				{
					// StageUI의 뉴아이콘 리프래시 처리
					Mng_Stage.Instance.NewCuponSetting();
				}
			}
		}
	}
		
	private void GoMiniSATIBook()
	{
		// Never cleared in this class, so opening another box depends on other code resetting this
		// public field.
		if(DuplicateFlag)
			return;
		
		DuplicateFlag = true;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		
		if(Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_Dictionary(new Vector3(0, 0, -75), 1, transform.parent.gameObject, false);
		}
	}
	
	public void Fusion()
	{
		if(DuplicateFlag)
			return;
		
		DuplicateFlag = true;
		
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if(Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_FusionLab(new Vector3(0, 0, -75), transform.parent.gameObject);
		}
	}

	void Inventory_AdminBox()
	{
		if(DuplicateFlag)
			return;
		
		DuplicateFlag = true;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		
		if(Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_Inventory(new Vector3(0, 0, -75), transform.parent.gameObject, "SellInformation", 0, false);
		}
	}

	void Inventory_Upgrade()
	{
		if(DuplicateFlag)
			return;
		
		DuplicateFlag = true;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		
		if(Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_Inventory(new Vector3(0, 0, -75), transform.parent.gameObject, "Inventory_Upgrade", 0, false);
		}
	}

	public void PickUp()
	{
		if(DuplicateFlag)
			return;
		
		DuplicateFlag = true;

		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if(Mng_MessageBox.instance != null)
		{
			Mng_MessageBox.instance.CreateMessageBox_MiniSATIPickUp(new Vector3(0, 0, -75), transform.parent.gameObject);
		}
	}

	public void PurchaseRefresh(bool IsRefreshImmadiatly = false)
	{
		// MessageBox의 구매리프래시를 혹시 모르니 하나 걸어두었다.
		MessageBox_SATI_MINISATI MS = transform.parent.GetComponent<MessageBox_SATI_MINISATI>();
		if(MS != null)
		{
			MS.RenewWallet(IsRefreshImmadiatly);
		}
	}
}
