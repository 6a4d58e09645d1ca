/*
 * Drives the home gold-farming icons: each furniture piece earns gold per minute since its last
 * collection, capped at a maximum. After Init succeeds, a once-per-second loop shows a piece's
 * icon once it has earned 10% of its cap, and tapping the icon pays out through GetReward.
 * Collection times are stored in PlayerPrefs as small JSON objects keyed
 * "<furniture>_GetSeedTime". While Mng_EditHome is editing, AddStack queues pieces and AutoLooting
 * later pays them all, and the refresh loop pauses while that queue is non-empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mng_FarmingHome : MonoBehaviour {
	static Mng_FarmingHome _instance;
	/// <summary>
	/// Lazily finds the scene instance on first access and caches it.
	/// </summary>
	public static Mng_FarmingHome Instance{
		get{
			if( _instance == null)
				_instance = GameObject.FindObjectOfType(typeof(Mng_FarmingHome)) as Mng_FarmingHome;
			return _instance;
		}
	}
	
	public UIFarmingFurnitureState[] FarmIcons;
	
	/// <summary>
	/// Set only by a successful Init; SetActive ignores requests until then unless forced.
	/// </summary>
	bool InitFlag = false;
	/// <summary>
	/// False makes the first refresh show icons instantly; Refresh sets it so later icons animate
	/// in. A forced Init sets it at once.
	/// </summary>
	bool IsAnimation = false;
	public GameObject Parent;
	
	public void SetActive(bool state, bool IsForceControl)
	{
		if( InitFlag || IsForceControl)
			Parent.SetActive(state);
	}
	
	public void Init(bool IsForcedStart)
	{
		//한번 접속한 이후부터만 실행
		if(Mng_Server.Instance != null){
			// Starts when the server is online and the tutorial value is positive, or when forced.
			// If Mng_Server.Instance is null nothing happens, not even hiding Parent.
			if( ( Mng_Server.Instance.OnServerStatus == true && GameData.tutorial.GetTV > 0) || IsForcedStart){
				if(IsForcedStart) IsAnimation = true;
				
				InitFlag = true;
				SortMatchingForFurnitureCV();
				//status OK
				StartCoroutine(StartRefresh());
			}else{
				//status NG
				Parent.SetActive(false);
			}
		}
	}
	IEnumerator StartRefresh()
	{
		Mng_EditHome edit = null;
		if( Mng_EditHome.Instance != null)
			edit = Mng_EditHome.Instance;
		
		while(true)
		{
			// The edit manager is captured once, so without one in the scene no refresh ever runs;
			// otherwise refresh skips seconds spent editing or with queued loot.
			if( edit != null && edit.GetEditState() == false && stack.Count == 0)
			{
				Refresh();
			}
			
			yield return new WaitForSeconds(1.0f);
		}
	}
	void Refresh()
	{
		//갱신시간마다 반복적인 일을 수행할 것
		for(int i = 0; i < FarmIcons.Length; i++) 
			CheckFarmingComplete(FarmIcons[i].whatKind, IsAnimation);
		
		if(IsAnimation == false)
			IsAnimation = true;
	}
	
	void SortMatchingForFurnitureCV()
	{
		//게임 초기화에서만 사용하기 바람..
		for(int i = 0; i < FarmIcons.Length; i++)
		{	
			UIFarmingFurnitureState temp;
			// Exchange sort by enum value, so FarmIcons ends up in enum order.
			for (int j = i; j < FarmIcons.Length; j++) 
			{
				if ( ((int)FarmIcons[i].whatKind) > ((int)FarmIcons[j].whatKind) ) 
				{
					temp = FarmIcons[i];
					FarmIcons[i] = FarmIcons[j];
					FarmIcons[j] = temp;
				}
			}
			
			UIButton btn = FarmIcons[i].GetComponent<UIButton>();
			if(btn != null){
				// Each icon's button calls GetReward on the icon component itself; all icons start
				// hidden.
				btn.scriptWithMethodToInvoke = FarmIcons[i];
				btn.methodToInvoke = "GetReward";
			}
			
			FarmIcons[i].gameObject.SetActive(false);
		}
	}
	
	//우측 상단 획득 정보 캐싱하기 위한 아이콘 활성화 처리
	void CheckFarmingComplete(CV.furniture state, bool IsAnim)
	{
		DateTime curTime = GameData.GetCurrentServerTime();
		DateTime lastChargedTime = GetLastChargingTime(state);
		TimeSpan result = curTime - lastChargedTime;
		
		GameObject goalSeedIcon = GetIcon(state);
		int index = PlayerPrefs.GetInt(state.ToString());
		float maxValue = GetEachFurnitureMaxValue(state, index);
		
		// Earned gold is elapsed minutes times the per-minute rate; 90 minutes at 0.5 gives 45.
		float chargedGold = (float)(result.TotalMinutes * GetEachFurnitureGetGoldPerMinute(state, index));
		
		//최대치의 10% 이상이면
		int activeTime = GetSeedIcon_ActivationDelay(maxValue);
		// Only an icon that is currently hidden is shown, so a visible one is left alone.
		if( chargedGold >= activeTime && goalSeedIcon != null && goalSeedIcon.activeInHierarchy == false)
		{
			if(IsAnim){
				if(Mng_UIMoving.Instance != null){
					Mng_UIMoving.Instance.UIMove_ScaleUp(goalSeedIcon, 0.2f, true);			//트윈 파라미터 수정용
				}
			}else{
				goalSeedIcon.SetActive(true);
			}
			//리워드 UI 순간적으로 등장
		}
	}
	/// <summary>
	/// Returns the first icon whose kind matches, or null if none does.
	/// </summary>
	public GameObject GetIcon(CV.furniture state)
	{
		GameObject obj = null;
		for(int i = 0; i < FarmIcons.Length; ++i)
		{
			if(FarmIcons[i].whatKind == state)
			{
				obj = FarmIcons[i].gameObject;
				break;
			}
		}
		return obj;
	}
	
	public void ForceLCTForTutorial()
	{
		// These names must match the enum names, because other methods build the same key from the
		// enum value.
		string[] kind11 = {"AUDIO", "CARPET", "CENTER_EMBLEM", "COMPUTER", "FLOOR", "INSTRUMENT", "REFRIGERATOR", "TV", "WALL", "WALL_DECO"};

		for(int i = 0; i < kind11.Length; ++i)
		{
			Hashtable table = new Hashtable();
			//마지막 충전 시간을 현재 시간보다 48시간 전으로 Pref에 저장함
			table["GetSeedTime"] = GameData.GetCurrentServerTime().AddDays(-2).ToString("yyyyMMddHHmmss");
			string prefJsonText = Procurios.Public.JSON.JsonEncode(table);
			
			string prefName = string.Format("{0}_GetSeedTime", kind11[i]);
			PlayerPrefs.SetString(prefName, prefJsonText);
		}
	}
	void SaveLastChargingTime(CV.furniture state)
	{
		Hashtable table = new Hashtable();
		// Resets the piece's earning clock to the current server time.
		table["GetSeedTime"] = GameData.GetCurrentServerTime().ToString("yyyyMMddHHmmss");
		string prefJsonText = Procurios.Public.JSON.JsonEncode(table);
		
		string prefName = string.Format("{0}_GetSeedTime", state);
		PlayerPrefs.SetString(prefName, prefJsonText);
	}
	public static bool IsValidGetGold(CV.furniture state)
	{
		bool state2 = false;
		DateTime curTime = GameData.GetCurrentServerTime();
		DateTime lastChargedTime = GetLastChargingTime(state);
		TimeSpan result = curTime - lastChargedTime;
		
		int index = PlayerPrefs.GetInt(state.ToString());
		
		float maxValue = GetEachFurnitureMaxValue(state, index);
		
		float chargedGold = (float)(result.TotalMinutes * GetEachFurnitureGetGoldPerMinute(state, index));
		
		int activeTime = GetSeedIcon_ActivationDelay(maxValue);
		
		// Same threshold test as CheckFarmingComplete, plus the tutorial gate; no icon is
		// involved.
		if(chargedGold >= activeTime && GameData.tutorial.GetTV > 0){
			state2 = true;
		}
		
		return state2;
	}
	
	//[ 마지막 충전 시점]
	public static DateTime GetLastChargingTime(CV.furniture state)
	{
		string prefName = string.Format("{0}_GetSeedTime", state);
		
		DateTime resultTime;
		try{
			string seedTime = PlayerPrefs.GetString(prefName, string.Empty);
			Hashtable getFromRow = Procurios.Public.JSON.JsonDecode(seedTime) as Hashtable;
			if(getFromRow != null){
				resultTime = DateTime.ParseExact(getFromRow["GetSeedTime"].ToString(), "yyyyMMddHHmmss", null);
			}else{
				// A missing or unreadable entry is treated as a collection two days ago.
				resultTime = GameData.GetCurrentServerTime().AddDays(-2);
			}
		}catch(Exception){
			resultTime = GameData.GetCurrentServerTime().AddDays(-2);		//이렇게 하면 바로 충전됨
		}
		return resultTime;
	}
	public static double GetChargedRemainTime(CV.furniture state)
	{
		int index = PlayerPrefs.GetInt(state.ToString());
		
		float maxValue = GetEachFurnitureMaxValue(state, index);
		float rewardValue = GetEachFurnitureGetGoldPerMinute(state, index);
		// Converts the per-minute rate to per second; the cap divided by that is the seconds
		// needed to fill. Cap 100 at 0.5 per minute gives 12000 s.
		float calculatedRewardValue = rewardValue / 60.0f;
		
		float remainChargedCount = maxValue / calculatedRewardValue;
		
		DateTime getCompleteTime = Mng_FarmingHome.GetLastChargingTime(state).AddSeconds( (int)remainChargedCount);
		
		//남은 시간을 초단위로 환산해 반환함
		return (getCompleteTime - GameData.GetCurrentServerTime()).TotalSeconds;
	}
	//구해진 모든 값들 중 가장 값이 큰 값을 반환
	public static double GetHigherValueFullChargingTimeToFurniture()
	{
		float higherMaxValue = 0;
		CV.furniture higherState = CV.furniture.INSTRUMENT;
		
		// Every enum value from 0 to 10 except 2, the cat.
		int[] notCatArray = {0, 1, 3, 4, 5, 6, 7, 8, 9, 10};
		for(int j = 0; j < notCatArray.Length; j++)
		{
			CV.furniture state = (CV.furniture)notCatArray[j];
			
			int index = PlayerPrefs.GetInt(state.ToString());
			float maxValue = GetEachFurnitureMaxValue(state, index);
			
			// The largest cap wins and later ties replace earlier ones; the result is that piece's
			// remaining time, not the largest remaining time.
			if(maxValue >= higherMaxValue)
			{
				higherState = state;
				higherMaxValue = maxValue;
			}
		}
		
		return GetChargedRemainTime(higherState);
	}
	
	//index = 인덱스 값(가구별 고유 인덱스)
	public static float GetEachFurnitureMaxValue(CV.furniture state, int index)
	{
		// The cat earns nothing, so it has a cap of 0; a negative index falls back to a cap of
		// 100.
		if(state == CV.furniture.CAT)
			return 0;
		
		float tempMaxValue = 100;
		int catchedState = (int)state;
		
		if(index >= 0 && catchedState >= 0){
			tempMaxValue = CV.Furniture_GetGoldMaxValue[catchedState, index];
		}
		
		return tempMaxValue;
	}
	public static float GetEachFurnitureGetGoldPerMinute(CV.furniture state, int index)
	{
		if(state == CV.furniture.CAT)
			return 0;
		
		// Default rate for a negative index.
		float tempGPM = 0.5f;
		int catchedState = (int)state;
		
		if(index >= 0 && catchedState >= 0){
			tempGPM = CV.Furniture_GetGoldPerMinute[catchedState, index];
		}
		
		return tempGPM;
	}
	
	//최대치의 10%가 충전되면 아이콘 활성화 기준이 됨...
	public static int GetSeedIcon_ActivationDelay(float maxValue)
	{
		var alpha = maxValue * 0.01f;		//1%
		// Gives 10% of the cap, truncated: a cap of 250 gives 25, a cap of 5 gives 0.
		return (int)(alpha * 10.0f);		//maxValue * 10%
	}
	public void GetReward(CV.furniture state, int index)
	{
		// Does nothing unless this piece's icon is currently showing.
		if(GetIcon(state).activeInHierarchy == false){
			return;
		}
		
		DateTime curTime = GameData.GetCurrentServerTime();
		DateTime lastChargedTime = GetLastChargingTime(state);
		TimeSpan result = curTime - lastChargedTime;
		
		GameObject goalSeedIcon = GetIcon(state);
		float maxValue = GetEachFurnitureMaxValue(state, index);
		
		float chargedGold = (float)(result.TotalMinutes * GetEachFurnitureGetGoldPerMinute(state, index));
		
		if(chargedGold >= GetSeedIcon_ActivationDelay(maxValue))
		{
			//소숫점 표시는 가능하지만, 우리 게임은 정수로만 표시함...
			int remainder = (int)chargedGold;
			// Pays the truncated amount up to the cap; 37.8 earned with a cap of 30 pays 30.
			if(remainder >= maxValue)
				remainder = (int)maxValue;		//최대치로 제한

			if(Mng_Wallet.Instance != null){
				Mng_Wallet.Instance.GetGold(remainder, 0, true);
				Mng_Wallet.Instance.RenewGold(null);
			}else{
				// Without a wallet manager, the gold is added straight to the user data.
				GameData.userinfo.Gold.Add(remainder);
			}
			
			//획득 연출(파밍 수행)
			TouchEffect(goalSeedIcon, remainder);
			
			//일일 미션 진행
			if(Mng_DailyMission.Instance != null){
				MissionKind kind = MissionKind.None;
				switch(state)
				{
				case CV.furniture.CENTER_EMBLEM:
					kind = MissionKind.B_3_CenterEmblem_GetGold;
					break;
				case CV.furniture.WALL_DECO:
					kind = MissionKind.B_3_WallDeco_GetGold;
					break;
				case CV.furniture.INSTRUMENT:
					kind = MissionKind.B_3_Instrument_GetGold;
					break;
				case CV.furniture.COMPUTER:
					kind = MissionKind.B_3_Computer_GetGold;
					break;
				case CV.furniture.AUDIO:
					kind = MissionKind.B_3_Audio_GetGold;
					break;
				case CV.furniture.TV:
					kind = MissionKind.B_3_TV_GetGold;
					break;
				case CV.furniture.CARPET:
					kind = MissionKind.B_3_Carpet_GetGold;
					break;
				case CV.furniture.REFRIGERATOR:
					kind = MissionKind.B_3_Refrigerator_GetGold;
					break;
				case CV.furniture.FLOOR:
					kind = MissionKind.B_3_Floor_GetGold;
					break;
				case CV.furniture.WALL:
					kind = MissionKind.B_3_Wall_GetGold;
					break;
				}
				
				if(kind != MissionKind.None)
					Mng_DailyMission.Instance.AddValue(kind, 1);
			}
			
			//마지막 충전 시간 대한 정보 저장(파밍 마무리)
			//2. Pref에 마지막 시간 업데이트하기
			SaveLastChargingTime(state);
			
			//루팅된 편 => 파밍 아이콘 잠시 숨겨줌...
			if(goalSeedIcon != null)
			{
				goalSeedIcon.SetActive(false);
			}
		}
	}	
	
	void TouchEffect(GameObject target, int effectValue)
	{
		if(target == null)
			return;

		//랜덤 사운드 관련 로직
		int random = UnityEngine.Random.Range(0, 3);
		string coinFileName = string.Format("Sounds/UI/ClickGold{0}", random);
		FrequencyFunction.OneShotAudio(coinFileName);			//Shot Audio
				
		string message = string.Format("+{0}", effectValue);
		Color color = Color.yellow;

		//리소스 파일 로드
		Vector3 position = target.transform.position;
		position.z--;
		// The text spawns 60 units above the icon and one unit nearer the camera.
		position.y += 60;
		Effect_FadeUpText loadManager = (Effect_FadeUpText) Instantiate(Resources.Load("Prefabs/MessageBox/Object/FadeUpText", typeof(Effect_FadeUpText)),
			position, Quaternion.identity);
		
		if(loadManager != null){
			loadManager.Init(message, color);
		}
		
		position.z -= 50;
		// Relative to the text position, so the effect sits 20 units above the icon and 51 nearer.
		position.y -= 40;
		SkeletonAnimation spineAnimCache = (SkeletonAnimation) Instantiate(Resources.Load("Prefabs/MessageBox/Object/FarmingEffect", typeof(SkeletonAnimation)),
			position, Quaternion.identity);
		
		if(spineAnimCache != null){
			// The animation plays once without looping, and DestroyEffect is attached to it.
			spineAnimCache.state.SetAnimation(0, "animation", false);
			DestroyEffect spineAnimDestroy = spineAnimCache.gameObject.AddComponent<DestroyEffect>();
			if(spineAnimDestroy != null){
				spineAnimDestroy.Init();
			}
		}
	}
	public bool IsAvailableLootAction()
	{
		bool tempValue = true;
		// Looting is refused while queued rewards wait for AutoLooting.
		if(stack.Count > 0)
			tempValue = false;
		return tempValue;
	}
	/// <summary>
	/// Maps each queued piece to its variant index; the keys keep duplicates out.
	/// </summary>
	Dictionary<CV.furniture, int> stack = new Dictionary<CV.furniture, int>();
	public void AddStack(CV.furniture state, int index)
	{
		if(state == CV.furniture.CAT)
			return;
		
		bool serverCheck = false;
		if(Mng_Server.Instance != null)
			serverCheck = Mng_Server.Instance.OnServerStatus;
		// Nothing is queued or reset while the server is offline.
		if(serverCheck == false)
			return;

		//이미 들어있는 것은 잠시 후 불러올 때 한 번만 수행되게...
		if(stack.Count > 0)
		{
			bool findValid = stack.ContainsKey(state);
			if(findValid == true)
				return;
		}
		
		DateTime curTime = GameData.GetCurrentServerTime();
		DateTime lastChargedTime = GetLastChargingTime(state);
		TimeSpan result = curTime - lastChargedTime;
		
		float maxValue = GetEachFurnitureMaxValue(state, index);
		float chargedGold = (float)(result.TotalMinutes * GetEachFurnitureGetGoldPerMinute(state, index));
		
		int activeTime = GetSeedIcon_ActivationDelay(maxValue);
		// A piece past the threshold is queued; otherwise its clock is reset to now, dropping the
		// small amount it had earned.
		if( chargedGold >= activeTime)
		{
			stack.Add(state, index);
		}else{
			//리워드가 없더라도 처리해줄 것
			SaveLastChargingTime(state);
		}
	}
	
	public void AutoLooting()
	{
		bool serverCheck = false;
		if(Mng_Server.Instance != null)
			serverCheck = Mng_Server.Instance.OnServerStatus;
		if(serverCheck == false)
			return;
		
		StartCoroutine(DelayAndLoot());
	}
	IEnumerator DelayAndLoot()
	{
		// The short delay lets the close sequence settle before payouts and their effects begin.
		yield return new WaitForSeconds(0.25f);
		
		foreach(KeyValuePair<CV.furniture, int> pair in stack)
		{
			// GetReward still requires the icon to be visible, so queued pieces whose icon is
			// hidden are not paid.
			GetReward(pair.Key, pair.Value);
		}
		
		if(stack.Count > 0){
			stack.Clear();
		}
	}
}
