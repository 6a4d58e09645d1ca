/*
 * Shows a message box listing five gold packs bought with cash. Start fills ScList_Obj with five
 * list items made from one prefab, each initialized with its index. The handlers Charge0 to
 * Charge4 share one pattern: play a sound, check the cash balance against the pack cost, then pass
 * the gold and cash amounts to Mng_Wallet.GetGold, report the gold and refresh any open
 * MessageBox_Select. When cash is short, a yes/no box points back at OpenCashChargingPage on this
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

public class MB_Select_GetSeed : MessageBoxParent
{
	public UIScrollList ScList_Obj;

	/// <summary>
	/// Lets the emblem animation play once each time the box is enabled; OnDisable resets it.
	/// </summary>
	bool InitState = false;
	
	void Start()
	{
		Object Bundle = Resources.Load("Prefabs/ListItem/LIC_Select_GetSeed", typeof(LIC_Select_GetSeed));

		for(int i=0; i<5; i++)
		{
			LIC_Select_GetSeed script = Instantiate(Bundle) as LIC_Select_GetSeed;
			
			if(script != null)
			{
				script.Init(i);
			}
			
			UIListItemContainer ListItem = script.GetComponent<UIListItemContainer>();
			ScList_Obj.InsertItem(ListItem, i);
		}
	}

	void OnDisable()
	{
		InitState = false;
	}

	public void Init(bool isAnimating)
	{
		// Runs before the guard, so the list camera updates on every Init even when the animation
		// is skipped.
		ScList_Obj.UpdateCamera();
		if(InitState) return;
		InitState = true;
		
		if(isAnimating)
		{
			Animating();
		}
	}
	
	void Animating()
	{
		UIRadioBtn[] b = FindObjectsOfType(typeof(UIRadioBtn)) as UIRadioBtn[];
		List<GameObject> Gos = new List<GameObject>();
		
		// Includes inactive children, then keeps only the active ones. From each, it collects only
		// the sprites named Ps_Emblem under the item's first UIButton.
		UIListItemContainer[] uiBtn = GetComponentsInChildren<UIListItemContainer>(true) as UIListItemContainer[];
		if(uiBtn != null)
		{
			for(int i=0; i<uiBtn.Length; i++)
			{
				if(uiBtn[i].gameObject.activeInHierarchy)
				{
					PackedSprite[] Go = uiBtn[i].GetComponentInChildren<UIButton>().GetComponentsInChildren<PackedSprite>();
					if(Go != null)
					{
						for(int j=0; j<Go.Length; j++)
						{
							if(Go[j].name.Equals("Ps_Emblem"))
							{
								Gos.Add(Go[j].gameObject);
							}
						}
					}
				}
			}
		}

		PunchScaleAnim(Gos);
	}

	/// <summary>
	/// Pack table: 1 cash gives 1000 gold, 5 gives 5500, 10 gives 11000, 20 gives 24000 and 50
	/// gives 60000. With 7 cash, Charge1 succeeds and Charge2 opens the no-cash box.
	/// </summary>
	void Charge0()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");

		if(GameData.userinfo.Cash.get() >= 1)
		{
			if(Mng_Wallet.Instance != null)
			{
				Mng_Wallet.Instance.GetGold(1000, 1, false);
			}

			KochavaManager.CheckKochava_GetGold("Shop", 1000);
			
			Refresh();
		}
		else
		{
			// The yes/no box is given this gameObject and the method name OpenCashChargingPage, so
			// choosing it calls back into this class.
			Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0, 0,  transform.position.z - 20), Localization.instance.Get("noCash"), gameObject, "OpenCashChargingPage", 2);
		}
	}
	
	void Charge1()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");

		if(GameData.userinfo.Cash.get() >= 5)
		{
			if(Mng_Wallet.Instance != null)
			{
				Mng_Wallet.Instance.GetGold(5500, 5, false);
			}

			KochavaManager.CheckKochava_GetGold("Shop", 5500);
			
			Refresh();
		}
		else
		{
			Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0, 0,  transform.position.z - 20), Localization.instance.Get("noCash"), gameObject, "OpenCashChargingPage", 2);
		}
	}
	
	void Charge2()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");

		if(GameData.userinfo.Cash.get() >= 10)
		{
			if(Mng_Wallet.Instance != null)
			{
				Mng_Wallet.Instance.GetGold(11000, 10, false);
			}

			KochavaManager.CheckKochava_GetGold("Shop", 11000);
			
			Refresh();
		}
		else
		{
			Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0, 0, transform.position.z - 20), Localization.instance.Get("noCash"), gameObject, "OpenCashChargingPage", 2);
		}
	}
	
	void Charge3()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");

		if(GameData.userinfo.Cash.get() >= 20)
		{
			if(Mng_Wallet.Instance != null)
			{
				Mng_Wallet.Instance.GetGold(24000, 20, false);
			}

			KochavaManager.CheckKochava_GetGold("Shop", 24000);
			
			Refresh();
		}
		else
		{
			Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0, 0,  transform.position.z - 20), Localization.instance.Get("noCash"), gameObject, "OpenCashChargingPage", 2);
		}
	}
	
	void Charge4()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");

		if(GameData.userinfo.Cash.get() >= 50)
		{
			if(Mng_Wallet.Instance != null)
			{
				Mng_Wallet.Instance.GetGold(60000, 50, false);
			}

			KochavaManager.CheckKochava_GetGold("Shop", 60000);
			
			Refresh();
		}
		else
		{
			Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0, 0,  transform.position.z - 20), Localization.instance.Get("noCash"), gameObject, "OpenCashChargingPage", 2);
		}
	}
	
	void Refresh()
	{
		MessageBox_Select MBS = FindObjectOfType(typeof(MessageBox_Select)) as MessageBox_Select;
		if(MBS != null) MBS.PurchaseRefresh();
	}
	
	void OpenCashChargingPage()
	{
		// Expects MessageBox_Select two levels up in the hierarchy and re-initializes it with 3 as
		// the first argument.
		MessageBox_Select MBS = transform.parent.parent.GetComponent<MessageBox_Select>();
		if(MBS != null) MBS.Init(3, null, true);
	}
}
