/*
 * Builds and runs a message box that lists five gem purchase banners. Start loads the banner
 * prefab once and puts five copies into ScList_Obj. It keeps them in GemSeedBanners so the later
 * price, refresh and emblem animation passes can walk them. Each Charge handler starts a store
 * purchase or grants cash, then calls Refresh, which updates any open MessageBox_Select and every
 * banner. FreeCharge plays a rewarded video only after a saved cooldown time has passed, and
 * IsBlockForFreeBtn stops repeated timer boxes until BlockRestore clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MB_Select_GetGemSeed : MessageBoxParent
{
	public UIScrollList ScList_Obj;
	public List<LIC_Select_GetGemSeed> GemSeedBanners = new List<LIC_Select_GetGemSeed>();
	
	/// <summary>
	/// Makes Animating run once each time the box is enabled; OnDisable clears it so the next
	/// opening animates again.
	/// </summary>
	private bool InitState = false;
	private bool IsBlockForFreeBtn = false;
	
	void Start()
	{
		StoreKitXFruitAttacks.InitProductInfos();

		Object Bundle = Resources.Load("Prefabs/ListItem/LIC_Select_GetGemSeed", typeof(LIC_Select_GetGemSeed));

		// Index i is passed to the banner's Init and is also its slot in the list, so the banners
		// appear in order 0 to 4.
		for(int i=0; i<5; i++)
		{
			LIC_Select_GetGemSeed script = Instantiate(Bundle) as LIC_Select_GetGemSeed;
			if(script != null)
			{
				script.Init(i);
			}
			
			GemSeedBanners.Add(script);
			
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
		StoreKitXFruitAttacks.InitProductInfos();
		
		ScList_Obj.UpdateCamera();
		
		Animating(isAnimating);

		// 비디오 광고 캐싱
		ADCAdManager.IsVideoAvailableByZoneKey("FreeGem");
	}
	
	public void Animating(bool IsAnimation)
	{
		if(InitState) return;
		InitState = true;
		
		List<GameObject> Gos = new List<GameObject>();
		for(int i=0; i<GemSeedBanners.Count; i++)
		{
			Gos.Add(GemSeedBanners[i].Ps_Emblem.gameObject);
		}
		
		if(IsAnimation) PunchScaleAnim(Gos);
	}
	
	public void EventIconsRefresh()
	{
		for(int i=0; i<GemSeedBanners.Count; i++)
		{
			GemSeedBanners[i].Refresh();
		}
	}
	
	public void SetPrice()
	{
		for(int i=0; i<GemSeedBanners.Count; i++)
		{
			GemSeedBanners[i].SetPrice();
		}
	}
	
	void Charge10() { Charge(StoreItemID.TestGem10); }
	void Charge60() { Charge(StoreItemID.TestGem60); }
	void Charge120() { Charge(StoreItemID.TestGem120); }
	void Charge240() { Charge(StoreItemID.TestGem240); }
	void Charge600() { Charge(StoreItemID.TestGem600); }
	/// <summary>
	/// All five wrappers lead here. When BeginPurchase returns 2, the localized purchase message is
	/// shown and the server block is ended. The banners are refreshed whatever the result.
	/// </summary>
	void Charge(StoreItemID ID)
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");
		
		int result = StoreKitXFruitAttacks.BeginPurchase(ID);
		if(result == 2)
		{
			if(Mng_MessageBox.instance != null)
			{
				Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0, 0, -120), Localization.instance.Get("YouWillBeDead_Purchase"));
			}
			
			if(Mng_Server.Instance != null)
			{
				Mng_Server.Instance.BlockEnd();
			}
		}
		
		Refresh();
	}
	
	/// <summary>
	/// 테스트 변형 버전에서 캐시를 충전시키다(50000).
	/// 목적은 기존에 캐시 충전이 안되는 버전에서 해당 충전금액으로 캐시를 충전할수있도록하기 위함이다.
	/// </summary>
	void Charge50000()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");

		if(Mng_Wallet.Instance != null)
		{
			Mng_Wallet.Instance.GetCash(50000, false);
		}
		
		Refresh();
	}
	
	public void BlockRestore()
	{
		IsBlockForFreeBtn = false;
	}
	
	void FreeCharge()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		// Defaults to the current server time, so with no saved time the difference below is about
		// zero and the video path is taken.
		System.DateTime Last = GameData.GetCurrentServerTime();
		
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString("AdcolonyOpenTime", string.Empty)))
		{
			Last = Mng_Reward.Instance.LoadTimePlayerprefs("AdcolonyOpenTime");
		}

		double TmpTime = (GameData.GetCurrentServerTime()-Last).TotalSeconds;
		// A saved time later than now means the cooldown is still running. For example, a time
		// saved 600 seconds ahead gives -600 and shows a timer box instead of a video.
		if(TmpTime < 0)
		{
			// 쿨타임에 들어가 있을 때
			if(IsBlockForFreeBtn)
				return;
			
			// Stays set until BlockRestore runs, so further taps during the cooldown do nothing.
			IsBlockForFreeBtn = true;
			
			if(Mng_BtnFunction.Instance != null)
			{
				Mng_BtnFunction.Instance.CreateMessageBox_Timer(new Vector3(0, 0, transform.position.z - 20), 0);
			}
			else
			{
				// 충분히 오버라이드 처리 되어있기 때문에, 씬전환 되기 전까지는 이거로 버틴다.
				if(Mng_MessageBox.instance != null)
					Mng_MessageBox.instance.CreateMessageBox_Timer(new Vector3(0, 0, transform.position.z - 20), 0);
			}

			return;
		}
		
		if(ADCAdManager.IsVideoAvailableByZoneKey("FreeGem"))
		{
			// 동영상 재생
			ADCAdManager.ShowVideoAdByZoneKey("FreeGem", false, false);
		}
		else
		{
			Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0, 0, transform.position.z - 20), Localization.instance.Get("UINotUseAd"));
		}
	}
	
	public void Refresh()
	{
		MessageBox_Select MBS = FindObjectOfType(typeof(MessageBox_Select)) as MessageBox_Select;
		if(MBS != null) MBS.PurchaseRefresh();
		
		EventIconsRefresh();
	}
}
