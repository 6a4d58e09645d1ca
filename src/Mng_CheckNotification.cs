/*
 * Shows and hides notification badge GameObjects for juice, cat rewards, furniture and the farm,
 * plus central "New" badges, based on GameData, server state and PlayerPrefs. CheckNoti performs a
 * full refresh: it clears the juice and cat badges, updates the furniture button badges, then
 * re-evaluates juice progress, new furniture and farm gold. The cat badge is driven by a timer:
 * StartCatCheck arms FixedUpdate, which polls the cat reward time once per second until a reward
 * is ready. Most checks act only in scene index 2 or 6 and return early elsewhere. The file also
 * creates and removes "NewIcon" prefab instances under UI list items.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mng_CheckNotification : MonoBehaviour
{
	private static Mng_CheckNotification _instance;
	public static Mng_CheckNotification Instance
	{
		get
		{
			// The instance is searched for lazily and returns null when no such component is in
			// the scene.
			if(_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType(typeof(Mng_CheckNotification)) as Mng_CheckNotification;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Each element is activated or deactivated directly, so every array entry must be assigned.
	/// </summary>
	public GameObject[] NotiIcons_New;
	public GameObject[] NotiIcons_Juice;
	public GameObject[] NotiIcons_Cat;

	public GameObject NotiIcon_Farm;
	public GameObject NotiIcon_Furniture;

	public void CheckNoti()
	{
		// Index 0 clears the juice badges and index 1 clears the cat badges; each call can also
		// clear the New badges in scene 2.
		for(int j = 0 ; j < 2 ; j++)
		{
			UnNotification(j);
		}
		OnNotification_ForFurniture();

		JuiceCheck();
		FurnitureCheck();

		if(NotiIcon_Farm != null)
		{
			NotiIcon_Farm.SetActive (FarmCheck ());
		}
	}

	#region Cat Noti Check
	/// <summary>
	/// Once armed by StartCatCheck it is never cleared here; polling pauses only while
	/// ReadyCatReward is true.
	/// </summary>
	bool OnCatTimer = false;
	[HideInInspector]
	public bool ReadyCatReward;
	/// <summary>
	/// Starts at 1 so the first armed tick checks immediately instead of waiting a second.
	/// </summary>
	float DeltaTime = 1f;
	void FixedUpdate()
	{
		if(OnCatTimer && !ReadyCatReward)
		{
			DeltaTime += Time.deltaTime;
			if(DeltaTime >= 1f)
			{
				DeltaTime = 0f;

				// A remaining time of zero or more counts as ready; the badge and flags are set
				// once until StartCatCheck resets ReadyCatReward.
				if ((double)GameData.GetRaminTimeOfCat() >= 0d)
				{
					Notification(1);
					ReadyCatReward = true;
					Setting.CatRewardFlag = true;
				}
			}

		}
	}

	public void StartCatCheck()
	{
		int index = GameData.AvailableCatIndex ();
		// The timer is armed only when GameData reports an available cat.
		if (index >= 0)
		{
			OnCatTimer = true;
			ReadyCatReward = false;
		}
	}
	#endregion

	public void Notification(int state)
	{
		// In scene 2, every New badge is lit whichever state is passed; a state other than 0 or 1
		// lights only these.
		if (Application.loadedLevel == 2)
		{
			for (int j = 0; j < NotiIcons_New.Length; j++)
			{
				NotiIcons_New[j].SetActive(true);
			}
		}

		switch (state)
		{
			case 0 :
				for(int i = 0 ; i < NotiIcons_Juice.Length ; i++)
				{
					NotiIcons_Juice[i].SetActive(true);
				}
				break;
			case 1 :
				// Cat badges appear only while the server reports an online status.
				if(Mng_Server.Instance.OnServerStatus)
				{
					for(int i = 0 ; i < NotiIcons_Cat.Length ; i++)
					{
						NotiIcons_Cat[i].SetActive(true);
					}
				}
				break;
		}
	}

	public void UnNotification(int state)
	{
		switch (state)
		{
		case 0:
			for (int i = 0; i < NotiIcons_Juice.Length; i++)
			{
				NotiIcons_Juice[i].SetActive(false);
			}
			break;
		case 1:
			for (int i = 0; i < NotiIcons_Cat.Length; i++)
			{
				NotiIcons_Cat[i].SetActive(false);
			}
			break;
		}

		// 정 중앙에 New는 메인씬에서만.
		if (Application.loadedLevel == 2 && IsEndCheckHomeNotiForMain ())
		{
			for (int i = 0; i < NotiIcons_New.Length; i++)
			{
				NotiIcons_New[i].SetActive(false);
			}
		}
	}

	/// <summary> 애플리케이션 기준 메인씬의 노티; true면 끝난 상태임. </summary>
	bool IsEndCheckHomeNotiForMain()
	{
		// The result starts true and is set false by any active juice or cat badge, or by any
		// furniture flagged new whose Number is not 2.
		bool result = true;

		List<GameObject> Noties = new List<GameObject> ();
		for (int i = 0; i < this.NotiIcons_Juice.Length; i++)
		{
			Noties.Add (this.NotiIcons_Juice [i]);
		}
		for (int i = 0; i < this.NotiIcons_Cat.Length; i++)
		{
			Noties.Add (this.NotiIcons_Cat [i]);
		}
		for (int i = 0; i < Noties.Count; i++)
		{
			if (Noties [i].activeInHierarchy)
			{
				result = false;
				break;
			}
		}

		if (result)
		{
			for (int i = 0; i < GameData.furniture.Count; i++)
			{
				if (GameData.furniture [i].Number != 2 && GameData.furniture [i].IsNew == 1)
				{
					result = false;
					break;
				}
			}
		}

		if (!result)
		{
			// When something is pending, the result is replaced by FarmCheck's result.
			result = FarmCheck ();
		}

		return result;
	}

	private void FurnitureCheck()
	{
		// Only scene 2 has this badge; in other scenes the method returns before touching it.
		if (Application.loadedLevel != 2)
		{
			return;
		}
		bool isNew = false;

		for (int i = 0; i < GameData.furniture.Count; i++)
		{
			if (GameData.furniture[i].Number != 2 && GameData.furniture[i].IsNew == 1)
			{
				isNew = true;
				break;
			}
		}

		this.NotiIcon_Furniture.SetActive(isNew);
	}

	private bool FarmCheck()
	{
		bool isFlag1 = false;
		bool isFlag2 = false;

        if (Application.loadedLevel != 2)
			return false;

        if(Mng_Server.Instance.OnServerStatus == false)
            return false;

		// Both conditions below are computed over these ten furniture kinds, and FarmCheck is true
		// only when both hold.
		CV.furniture[] furnitures = new CV.furniture[]{
			CV.furniture.AUDIO, CV.furniture.CARPET, CV.furniture.CENTER_EMBLEM, CV.furniture.COMPUTER,
			CV.furniture.FLOOR, CV.furniture.INSTRUMENT, CV.furniture.REFRIGERATOR, CV.furniture.TV,
			CV.furniture.WALL, CV.furniture.WALL_DECO};

		int tmpCount = 0;
		// With ten kinds this is (int)(10 * 0.5) = 5 kinds that must allow gold collection.
		int thresholdMaxCount = (int)(furnitures.Length *0.5f);	// 사용 가능한 가구 Flag 수
		for (int i = 0; i < furnitures.Length; i++)
		{
			if (Mng_FarmingHome.IsValidGetGold (furnitures [i]))
			{
				tmpCount++;

				if (tmpCount >= thresholdMaxCount)
				{
					isFlag1 = true;
					break;
				}
			}
		}

		tmpCount = 0;
		thresholdMaxCount = 0;
		for (int i = 0; i < furnitures.Length; i++)
		{
			// The level is stored in PlayerPrefs under the enum name and defaults to 0.
			int lv = PlayerPrefs.GetInt (furnitures[i].ToString(), 0);
			thresholdMaxCount += (int)Mng_FarmingHome.GetEachFurnitureMaxValue (furnitures [i], lv);
		}
		// The threshold is half of the summed per-furniture maximums; for example, maximums
		// totalling 1000 give 500.
		thresholdMaxCount = (int)(thresholdMaxCount * 0.5f);
		for (int i = 0; i < furnitures.Length; i++)
		{
			System.DateTime currentTime = GameData.GetCurrentServerTime ();
			System.DateTime lastTime = Mng_FarmingHome.GetLastChargingTime (furnitures [i]);
			System.TimeSpan diffTime = currentTime - lastTime;

			int lv = PlayerPrefs.GetInt (furnitures[i].ToString(), 0);
			// Gold accrued is the minutes since the last charge times the per-minute rate at the
			// current level; the running total must strictly exceed the threshold.
			float diffGold = (float)(diffTime.TotalMinutes * Mng_FarmingHome.GetEachFurnitureGetGoldPerMinute (furnitures [i], lv));
			tmpCount += (int)diffGold;
			if (tmpCount > thresholdMaxCount)
			{
				isFlag2 = true;
				break;
			}
		}

		return isFlag1 && isFlag2;
	}

	void JuiceCheck()
	{
		// Nothing is checked until the refrigerator tutorial step is past 0.
		if(GameData.tutorial.GetRefrigerator > 0)
		{
			bool isNoti = false;

			// Each ratio is the kill count over the bottle capacity at its level; for example, 6
			// kills with a capacity of 30 gives 0.2.
			float apple = (float)GameData.userinfo.KillAppleCount.get() / 
			              (float)CV.GetJuiceMaxCountForLevel(JuiceType.Apple, GameData.userinfo.BottleLevel_Apple.get());

			float bigApple = (float)GameData.userinfo.KillBigAppleCount.get() / 
			                 (float)CV.GetJuiceMaxCountForLevel(JuiceType.BigApple, GameData.userinfo.BottleLevel_BigApple.get());

			float pear = (float)GameData.userinfo.KillPearCount.get() / 
			             (float)CV.GetJuiceMaxCountForLevel(JuiceType.Pear, GameData.userinfo.BottleLevel_Pear.get());

			float orange = (float)GameData.userinfo.KillOrangeCount.get() / 
			               (float)CV.GetJuiceMaxCountForLevel(JuiceType.Orange, GameData.userinfo.BottleLevel_Orange.get());

			float banana = (float)GameData.userinfo.KillBananaCount.get() / 
			               (float)CV.GetJuiceMaxCountForLevel(JuiceType.Banana, GameData.userinfo.BottleLevel_Banana.get());

			float strawberry = (float)GameData.userinfo.KillStrawberryCount.get() / 
			                   (float)CV.GetJuiceMaxCountForLevel(JuiceType.Strawberry, GameData.userinfo.BottleLevel_Strawberry.get());

			float pineapple = (float)GameData.userinfo.KillPineappleCount.get() / 
			                  (float)CV.GetJuiceMaxCountForLevel(JuiceType.Pineapple, GameData.userinfo.BottleLevel_Pineapple.get());

			float watermelon = (float)GameData.userinfo.KillWatermelonCount.get() / 
			                   (float)CV.GetJuiceMaxCountForLevel(JuiceType.Watermelon, GameData.userinfo.BottleLevel_Watermelon.get());

			float[] getValue = {apple, bigApple, pear, orange,
								banana, strawberry, pineapple, watermelon};

			for(int i = 0 ; i < getValue.Length ; i++)
			{
				// Keys JuiceNoti0 to JuiceNoti7 follow the order of getValue.
				string key = string.Format("JuiceNoti{0}", i);
				float value = getValue[i];

				// The checker runs for all eight bottles even after one returns true, so every
				// bottle's stored stage is updated.
				var result = JuiceCommonChecker(key, value);
				if(result && !isNoti)
				{
					// 주스 병별로 관리하는게 아니라 알림을 키면 주스 아이콘에 알림이 생기므로...
					// isNoti은 한번만 알림을 울리게끔 한다. 즉 다른 주스병에서 중복되지 못하게 막는다는 뜻.
					isNoti = true;
				}
			}

			if(isNoti)
			{
				Notification(0);
			}
		}
	}
	/// <summary>
	/// return true면 초기 설정된 값보다 커진 것.
	/// default는 false
	/// </summary>
	/// <returns><c>true</c> if a new notification is needed, <c>false</c> otherwise.</returns>
	/// <param name="key">Key.</param>
	/// <param name="value">Value.</param>
	bool JuiceCommonChecker(string key, float value)
	{
		// The stored stage rises 0 to 1 at 20%, to 2 at 50%, and to 3 when full; a stage fires
		// once per rise, but a full bottle fires on every call. For example, 0.6 with a stored 1
		// returns true and stores 2, and the next call returns false.
		bool isJuiceNoti = false;

		if(value >= 0.2f && value < 0.5f)
		{
			if(PlayerPrefs.GetInt(key, 0) == 0)
			{
				isJuiceNoti = true;
				PlayerPrefs.SetInt(key, 1);
			}
		}
		else if(value >= 0.5f && value < 1f)
		{
			if(PlayerPrefs.GetInt(key, 0) <= 1 && PlayerPrefs.GetInt(key, 0) > -2)
			{
				isJuiceNoti = true;
				PlayerPrefs.SetInt(key, 2);
			}
		}
		else if(value >= 1f)
		{
			isJuiceNoti = true;
			PlayerPrefs.SetInt(key, 3);
		}

		return isJuiceNoti;
	}

	#region 알림 Notification

	/// <summary>
	/// Notification For Furniture
	/// </summary>
	public void OnNotification_ForFurniture()
	{
		// Runs only in scene 6, and hides the main furniture badge first so it ends lit only when
		// something is new.
		if (Application.loadedLevel != 6)
		{
			return;
		}
		this.NotiIcon_Furniture.SetActive(false);

		bool isNew = false;
		// GameData 상의 체크 목록의 체크 여부를 따진다.
		for (int i=0; i < GameData.furniture.Count; i++)
		{
			if (GameData.furniture[i].IsNew == 1 && GameData.furniture[i].Number != 2)
			{
				isNew = true;
				break;
			}
		}

		// 가구들 중 알림이 있으면 활성화 시킨다.
		var listData = FindObjectsOfType(typeof(UIFurnitureBtnState)) as UIFurnitureBtnState[];

		if (listData != null && listData.Length > 0)
		{
			for (int i = 0; i < listData.Length; i++)
			{
				UIFurnitureBtnState fb = listData[i];

				bool check = false;
				// A button's badge is lit when any furniture entry whose Number equals its kind is
				// flagged new, including Number 2, which the main badge ignores.
				int num = (int)fb.whatKind;

				for (int j = 0; j < GameData.furniture.Count; j++)
				{
					if (GameData.furniture[j].Number == num && GameData.furniture[j].IsNew == 1)
					{
						check = true;
						break;
					}
				}

				// Child 0 of each furniture button is taken to be its badge.
				GameObject icon = fb.transform.GetChild(0).gameObject;

				if (check)
				{
					icon.SetActive(true);
				}
				else
				{
					icon.SetActive(false);
				}
			}
		}

		if (isNew)
		{
			this.NotiIcon_Furniture.SetActive(true);
		}
	}

	public void SetOffNotification_ForFurniture(int fNumber)
	{
		// 가구들 중 알림이 있으면 활성화 시킨다.
		var fbState = FindObjectsOfType(typeof(UIFurnitureBtnState)) as UIFurnitureBtnState[];

		for ( int i = 0; i < fbState.Length; ++i )
		{
			var fButton = fbState[ i ];

			// Iteration for the furniture number out of index element
			if ((int)fButton.whatKind == fNumber)
			{
				GameObject myChild = fButton.transform.GetChild(0).gameObject;
				myChild.SetActive(false);
				break;
			}
		}

		// Attemption to controll the noti of furniture icon in the main.
		// But CAT always is False in this logic, so except the logic.
		if(fNumber != (int)CV.furniture.CAT)
		{
			// The all notification are turned off on the fbButton or not.
			CheckAllOffNotification_ForFurniture(fbState);
		}
	}

	/// <summary>
	/// Checks all of off notification for furniture.
	/// Attemption to controll the noti of furniture icon in the main.
	/// But CAT always is False in this logic, so except the logic.
	/// </summary>
	void CheckAllOffNotification_ForFurniture(UIFurnitureBtnState[] fbState)
	{
		bool AllOff = true;

		for ( int i = 0; i < fbState.Length; ++i )
		{
			var fButton = fbState[ i ];

			// Only non-CAT buttons count; one visible badge keeps the main furniture badge on.
			if (fButton.whatKind != CV.furniture.CAT)
			{
				GameObject myChild = fButton.transform.GetChild(0).gameObject;
				if (myChild.activeInHierarchy)
				{
					AllOff = false;
					break;
				}
			}

		}

		if (AllOff)
		{
			NotiIcon_Furniture.SetActive(false);
		}
	}
	#endregion

	public void CreateNewIcon(GameObject IconParent, Vector3 localposition)
	{
		GameObject newIcon = null;
		bool isAleadyCreate = false;
		// Instantiate names the clone "NewIcon(Clone)", which is the duplicate check; this search
		// skips inactive children.
		Transform[] trfArray = IconParent.GetComponentsInChildren<Transform>();
		for(int i = 0 ; i < trfArray.Length ; i++)
		{
			if(trfArray[i].name.Equals("NewIcon(Clone)"))
			{
				newIcon = trfArray[i].gameObject;
				isAleadyCreate = true;
				break;
			}
		}

		if(isAleadyCreate)
		{
			return;
		}

		newIcon = (GameObject)Instantiate(Resources.Load("Prefabs/NewIcon", typeof(GameObject)));

		UIListItemContainer uiListItem = IconParent.GetComponent<UIListItemContainer>();
		// The parent and grandparent are read unconditionally, so IconParent must have at least
		// two ancestors.
		UIListItemContainer uiListItemDepth1 = IconParent.transform.parent.GetComponent<UIListItemContainer>();
		UIListItemContainer uiListItemDepth2 = IconParent.transform.parent.parent.GetComponent<UIListItemContainer>();

		Transform orParent = null;
		if(uiListItem != null)
		{
			orParent = uiListItem.transform.parent;

			// The container is detached from its parent during MakeChild and then restored to its
			// original parent.
			uiListItem.transform.parent = null;
			uiListItem.MakeChild(newIcon);
			uiListItem.transform.parent = orParent;
		}
		else if(uiListItemDepth1 != null)
		{
			orParent = uiListItemDepth1.transform.parent;

			uiListItemDepth1.transform.parent = null;
			uiListItemDepth1.MakeChild(newIcon);
			// For an ancestor container, the icon is moved back under IconParent after MakeChild.
			newIcon.transform.parent = IconParent.transform;
			uiListItemDepth1.transform.parent = orParent;
		}
		else if(uiListItemDepth2 != null)
		{
			orParent = uiListItemDepth2.transform.parent;

			uiListItemDepth2.transform.parent = null;
			uiListItemDepth2.MakeChild(newIcon);
			newIcon.transform.parent = IconParent.transform;
			uiListItemDepth2.transform.parent = orParent;
		}
		else
		{
			newIcon.transform.parent = IconParent.transform;
		}

		// The position is set after the final parenting so it is local to IconParent's hierarchy;
		// the layer is copied so the icon renders with it.
		newIcon.transform.localPosition = localposition;
		newIcon.layer = IconParent.layer;
	}

	public void DestroyNewIcon(GameObject IconParent)
	{
		// Inactive icons are included so hidden ones are removed too.
		Transform[] trfArray = IconParent.GetComponentsInChildren<Transform>(true);
		
		if (trfArray != null)
		{
			for (int i = 0; i < trfArray.Length; i++)
			{
				if (trfArray[i].name.Equals("NewIcon(Clone)"))
				{
					// Reads three ancestor levels unconditionally, so every icon found needs at
					// least three ancestors.
					UIListItemContainer uiListItem = trfArray[i].parent.GetComponent<UIListItemContainer>();
					UIListItemContainer uiListItemDepth1 = trfArray[i].parent.parent.GetComponent<UIListItemContainer>();
					UIListItemContainer uiListItemDepth2 = trfArray[i].parent.parent.parent.GetComponent<UIListItemContainer>();

					if(uiListItem != null)
					{
						uiListItem.RemoveChild(trfArray[i].gameObject);
					}
					else if(uiListItemDepth1 != null)
					{
						uiListItemDepth1.RemoveChild(trfArray[i].gameObject);
					}
					else if(uiListItemDepth2 != null)
					{
						uiListItemDepth2.RemoveChild(trfArray[i].gameObject);
					}

					// The icon is unregistered from the nearest container before being destroyed.
					Destroy(trfArray[i].gameObject);
				}
			}
		}
	}
}
