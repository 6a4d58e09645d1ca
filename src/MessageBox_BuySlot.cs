/*
 * Popup that sells a mini SATI slot for a fixed 10 cash. BuyNow spends the cash, sets
 * IsOpenedMiniSATISlot to 1 and saves. It then refreshes the ready popup and any open mini SATI
 * selection so they show the new slot before closing. With too little cash it offers a charging
 * page instead.
 */
using UnityEngine;

public class MessageBox_BuySlot : MessageBoxParent
{
	public SpriteText Fnt_Price;

	public void Init()
	{
		Fnt_Price.Text = 10.ToString();
		Show(this, BoxSize.Half);
		Anim_Show();
	}

	/// <summary>
	/// Pop Up 꺼질때 처리하는 부분
	/// </summary>
	public override void DieListener()
	{
		// Renews the wallet display on close so the spent cash is reflected.
		if (Mng_Wallet.Instance != null)
			Mng_Wallet.Instance.RenewGoldCash ();

		if (Mng_UIMoving.Instance != null)
			Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
	}

	void BuyNow()
	{
		// Needs at least 10 cash; exactly 10 is enough.
		if (GameData.userinfo.Cash.get () >= 10) 
		{
			FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");
			if (Mng_Wallet.Instance != null)
				Mng_Wallet.Instance.ConsumeCash(10);

			KochavaManager.CheckKochava_SpendCash("Open pet slot", 10);

			GameData.userinfo.IsOpenedMiniSATISlot.set(1);
			GameData.SaveGameData();

			if (MessageBox_Ready.instance != null)
			{
				MessageBox_Ready.instance.PurchaseRefresh ();
			}

			MB_Select_MiniSATI select = Mng_MessageBox.instance.GetComponentInChildren<MB_Select_MiniSATI> ();
			if (select != null)
				select.Init ();

			if (MessageBox_Ready.instance != null)
			{
				var refresh = MessageBox_Ready.instance.GetComponentInChildren<UI_SetReady_SATIMiniSATI>();
				if (refresh != null)
				{
					refresh.MiniSATI2Refresh();
					refresh.PetArrowRefresh();
				}
			}

			Die();
		} else
		{
			FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
			// Follow-up boxes open at this popup's z minus 5.
			Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0, 0, transform.position.z-5), 
				Localization.instance.Get("noCash"),this.gameObject,"OpenCashChargingPage",2);
		}
	}

	void OpenGoldChargingPage()
	{
		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0, 0, transform.position.z-5), 
				2, this.gameObject);
	}

	void OpenCashChargingPage()
	{
		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0, 0, transform.position.z-5), 
				3, this.gameObject);
	}
}
