/*
 * Popup for refilling the battery (Fatigability), either with a free video ad or by paying cash.
 * The cash price is 1 plus a stored BatteryPriceScale, which grows by one with each purchase. Init
 * resets the scale to zero once a whole day has passed since the last daily check-in. Refresh
 * redraws the price, timer and count labels and also updates battery counts on any open result or
 * ready popup. Both refill paths act only while the battery is below 5.
 */
using UnityEngine;
using System;
using System.Collections;

public class MessageBox_BuyBattery : MessageBoxParent
{
	public SpriteText Fnt_Price;
	public SpriteText Fnt_Timer;
	public SpriteText Fnt_Count;

	public void Init()
	{
		CheckRefershTime();

		Refresh();
		Show(this, BoxSize.Half);
		Anim_Show();

		// Queries video availability for the FreeBattery zone; the result is not used here.
		ADCAdManager.IsVideoAvailableByZoneKey("FreeBattery");
	}

	private void CheckRefershTime()
	{
		DateTime CurrentTime = GameData.GetCurrentServerTime();
		DateTime LastTime = Mng_DailyGift.LoadLastCheckInTime();
		TimeSpan timespan = CurrentTime - LastTime;

		// The cast truncates: 0.9 days keeps the current price, while 1.2 days resets it.
		if ((int)timespan.TotalDays > 0)
		{
			FADebug.Log((int)timespan.TotalDays);

			PlayerPrefs.SetInt("BatteryPriceScale",0);
		}
	}

	/// <summary>
	/// Pop Up 꺼질때 처리하는 부분
	/// </summary>
	public override void DieListener()
	{
		if (Mng_UIMoving.Instance != null)
			Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
	}

	private void Refresh()
	{
		int scale = PlayerPrefs.GetInt("BatteryPriceScale", 0);
		// Shows the next cash price; a scale of 2 shows 3.
		Fnt_Price.Text = (1 + scale).ToString();

		if(Mng_Fatigability.Instance != null)
			Mng_Fatigability.Instance.Init(Fnt_Timer, Fnt_Count);

		Popup_Result resultPop = FindObjectOfType(typeof(Popup_Result)) as Popup_Result;
		if (resultPop != null)
		{
			resultPop.BatteryCountRefresh ();
		}
		MessageBox_Ready readyPop = FindObjectOfType(typeof(MessageBox_Ready)) as MessageBox_Ready;
		if (readyPop != null)
		{
			readyPop.BatteryCountRefresh ();
		}
	}

	void FreeCharged()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		if (GameData.userinfo.Fatigability.get() < 5) 
		{
			DateTime CoolDownTime = GameData.GetCurrentServerTime();
			// Cooldown comes from AdcolonyOpenTime1 when that preference is set. A stored time
			// still in the future means the free refill is cooling down, so a timer box is shown
			// instead of the ad.
			if (!string.IsNullOrEmpty(PlayerPrefs.GetString("AdcolonyOpenTime1",string.Empty)))
			{
				CoolDownTime = Mng_Reward.Instance.LoadTimePlayerprefs("AdcolonyOpenTime1");
			}
			var timespan = (GameData.GetCurrentServerTime() - CoolDownTime);
			if(timespan.TotalSeconds < 0)
			{
				// Prefers Mng_BtnFunction for the timer box and falls back to Mng_MessageBox,
				// placing it 10 units of z in front of this popup.
				if (Mng_BtnFunction.Instance != null)
					Mng_BtnFunction.Instance.CreateMessageBox_Timer
							(new Vector3(0, 0, transform.position.z - 10), 1);
				else if (Mng_MessageBox.instance != null)
					Mng_MessageBox.instance.CreateMessageBox_Timer
							(new Vector3(0, 0, transform.position.z - 10), 1);
				return;
			}

			if (ADCAdManager.IsVideoAvailableByZoneKey("FreeBattery") == false)
			{
				Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0, 0, -115), 
					Localization.instance.Get("UINotUseAd"));
				return;
			}
			ADCAdManager.ShowVideoAdByZoneKey("FreeBattery", false, false);
		}
		else
		{
			FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
			Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0, 0, -115), 
				Localization.instance.Get("BatteryFull"));
		}
	}

	void FullCharged()
	{
		// price holds the scale and the charge is 1 + price. A scale of 0 costs 1 cash and raises
		// the next cost to 2.
		int price = PlayerPrefs.GetInt("BatteryPriceScale", 0);

		if (GameData.userinfo.Fatigability.get() < 5) 
		{
			if (GameData.userinfo.Cash.get () >= 1 + price)
			{
				FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");
				if(Mng_Fatigability.Instance != null)
					Mng_Fatigability.Instance.FullChargedFatigability();

				// The scale is raised and Refresh runs before the cash is taken, so the price
				// label already shows the next cost.
				PlayerPrefs.SetInt("BatteryPriceScale",price+ 1);
				GameData.SaveGameData();
				Refresh();

				if(Mng_Wallet.Instance != null)
				{
					Mng_Wallet.Instance.ConsumeCash(1 + price);
					Mng_Wallet.Instance.RenewGoldCash();
					KochavaManager.CheckKochava_SpendCash("Buy Battery", (1+price));
				}


				MessageBox_Ready readyPop = FindObjectOfType(typeof(MessageBox_Ready)) as MessageBox_Ready;
				if (readyPop != null)
				{
					readyPop.PurchaseRefresh();
				}

				// The popup closes itself 0.3 seconds later through AutoDie.
				StartCoroutine(AutoDie());
			} else
			{
				FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
				// The string passed matches the OpenCashChargingPage method on this object, so
				// renaming that method must change this call too.
				Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0, 0, -115), 
					Localization.instance.Get("noCash"),this.gameObject,"OpenCashChargingPage",2);
			}
		} else
		{
			FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
			Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0, 0, -115), 
				Localization.instance.Get("BatteryFull"));
		}
	}

	IEnumerator AutoDie()
	{
		yield return new WaitForSeconds(0.3f);
		Die ();
	}
	
	/// <summary>
	/// Opens the select box with argument 2; OpenCashChargingPage passes 3 instead.
	/// </summary>
	void OpenGoldChargingPage()
	{
		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0, 0, -115), 
				2, this.gameObject);
	}
	
	void OpenCashChargingPage()
	{
		if (Mng_MessageBox.instance != null)
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0, 0, -115), 
				3, this.gameObject);
	}
}
