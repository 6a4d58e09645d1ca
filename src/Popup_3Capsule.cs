/*
 * Runs a reward mini-game: three capsules are filled with rewards, shown, closed and spread out,
 * and the player taps one. Start builds listItems through SetListItems and launches the intro
 * coroutine. That coroutine waits for a tap recorded in SelectedIndex, reshuffles until the tapped
 * slot holds the reward class chosen by CV3Capsule, grants it through GiveItem, and may offer a
 * paid retry priced from the items left over. A retry spends cash and runs the two-capsule
 * coroutine, which picks between the remaining unconsumed items the same way. While a sequence
 * plays, FixedUpdate lets any touch speed the game up, until DisableTouchBoost puts the time scale
 * back to normal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Popup_3Capsule : MonoBehaviour {

	public GameObject Lbl_SelectAnyCapsule;
	/// <summary>
	/// Filled in only when the retry button is shown, with the rounded PriceOfRetry.
	/// </summary>
	public SpriteText Lbl_PriceOfRetry;
	public GameObject Btn_Retry;
	public GameObject Btn_Close;

	/// <summary>
	/// The coroutines index this array in step with listItems and with Tf_Top, Tf_Left and Tf_Right
	/// for indexes 0, 1 and 2, so it is expected to hold three capsules, one per item.
	/// </summary>
	public RandomCapsule[] randomCapsule;
	public Transform Tf_Center, Tf_Top, Tf_Left, Tf_Right;


	/// <summary>
	/// -1 means no pick yet. The Click_Btn methods set it only while OnSelect is true, and the
	/// coroutines poll it each fixed step.
	/// </summary>
	private int SelectedIndex = -1;
	/// <summary>
	/// Set at the end of the first round and charged by StartAnim2Capsule. It stays 0 when no retry
	/// is offered.
	/// </summary>
	private SInt PriceOfRetry = new SInt ();

	/// <summary>
	/// The rewards are decided before the animation starts, so the coroutine can show them right
	/// after the first capsule opens.
	/// </summary>
	void Start () {
		OnSelect = false;
		SelectedIndex = -1;
		// 캡슐 속에 들어갈 보상 결정
		SetListItems();
		StartAnim3Capsule();
	}


	void FixedUpdate ()
	{
		// Once DisableTouchBoost has run, touches are ignored until EnableTouchBoost clears this
		// flag at the start of the next sequence.
		if (OnStopTouchBoost) return;
		// Only the first touch acts. It sets timeScale to 2.5 once, and OnSpeedBoost stops it from
		// being reapplied. Mouse clicks are not checked, only Input.touchCount.
		if (!OnSpeedBoost){
			bool TmpMouseButton = false;
			if (Input.touchCount > 0){
				TmpMouseButton = true;
			}
			if (TmpMouseButton){
				OnSpeedBoost = true;
				Time.timeScale = (2.5f);
			}
		}
	}


	// ********************************************************************************

	/// 캡슐 속에 들어갈 보상 결정
	private List<ItemIn3Capsule> listItems = new List<ItemIn3Capsule>();

	/// <summary>
	/// True when all three capsules hold the same forced reward for this stage. It also stops the
	/// retry offer at the end of the first round.
	/// </summary>
	private bool OnCompulsionReward = false;
	private void SetListItems()
	{
		OnCompulsionReward = false;

		int MissionLevel = GameManager.MissionLevel.Get();
		int EpisodeIndex = GameManager.EpisodeIndex.Get();
		int StageIndex = GameManager.StageIndex.Get();

		// Buckets the stage into three bands: StageIndex 7 gives 0, 15 gives 1, 25 gives 2. Any
		// value under 10, including a negative one, gives 0.
		int StageLevel = 0;
		if (StageIndex < 10){
			StageLevel = 0;
		}else if (StageIndex < 20){
			StageLevel = 1;
		}else{
			StageLevel = 2;
		}
			

		float RandRatio = 0.0f;
		// Class 0, 1 and 2 tag the basic, safe and risky capsule. GetSortedListItem and the second
		// round choose the reward by these classes, not by item type.
		ItemIn3Capsule itemBasic = new ItemIn3Capsule();
		itemBasic.Class = 0;
		ItemIn3Capsule itemSafe = new ItemIn3Capsule();
		itemSafe.Class = 1;
		ItemIn3Capsule itemRisky = new ItemIn3Capsule();
		itemRisky.Class = 2;




		// Forced rewards exist only in mission 0, episode 0, at the listed stage indexes, and only
		// while the matching compulsionReward flag is 0. GiveItem raises those flags, so each
		// forced reward is handed out once.
		if (MissionLevel == (0) && EpisodeIndex == (0))
		{
			ItemTypeIn3Capsule itemType = ItemTypeIn3Capsule.Gold_A;
			switch(StageIndex)
			{
			case 1:
				if (GameData.compulsionReward.R0 == 0){
					itemType = ItemTypeIn3Capsule.PurchasePet0;
					OnCompulsionReward = true;
				}
				break;
			case 5:
				if (GameData.compulsionReward.R4 == 0){
					itemType = ItemTypeIn3Capsule.Refrigerator;
					OnCompulsionReward = true;
				}
				break;
			case 8:
				if (GameData.compulsionReward.R5 == 0){
					itemType = ItemTypeIn3Capsule.Cat;
					OnCompulsionReward = true;
				}
				break;
			case 10:
				if (GameData.compulsionReward.R1 == 0){
					itemType = ItemTypeIn3Capsule.PieceSATI_1;
					OnCompulsionReward = true;
				}
				break;
			case 12:
				if (GameData.compulsionReward.R7 == 0){
					itemType = ItemTypeIn3Capsule.Furniture_TV_0;
					OnCompulsionReward = true;
				}
				break;
			case 17:
				if (GameData.compulsionReward.R3 == 0){
					itemType = ItemTypeIn3Capsule.PieceSATI_1;
					OnCompulsionReward = true;
				}
				break;
			case 18:
				if (GameData.compulsionReward.R6 == 0){
					itemType = ItemTypeIn3Capsule.PurchasePet0;
					OnCompulsionReward = true;
				}
				break;
			case 29:
				if (GameData.compulsionReward.R8 == 0){
					itemType = ItemTypeIn3Capsule.PieceSATI_1;
					OnCompulsionReward = true;
				}
				break;
			}

			// At other stages itemType stays Gold_A and OnCompulsionReward is already false. Even
			// a forced reward is dropped when the player cannot use it, and the normal random
			// rolls follow instead.
			if (!CheckIsAvailableItem(itemType)){
				OnCompulsionReward = false;
			}


			// All three capsules get the same item, so the player's pick does not matter. The
			// early return skips ShakeListItem, but the intro coroutine shuffles the list again
			// anyway.
			if (OnCompulsionReward)
			{
				itemBasic.SetItem(itemType);
				itemSafe.SetItem(itemType);
				itemRisky.SetItem(itemType);
				listItems.Add(itemBasic);
				listItems.Add(itemSafe);
				listItems.Add(itemRisky);
				return;
			}
		}


		// 예비 아이템 설정 (식량)
		itemBasic.SetItem(ItemTypeIn3Capsule.Gold_A);
		// The basic capsule always holds Gold_A.
		listItems.Add(itemBasic);
			


		// 안전한 아이템 설정
		RandRatio = Random.Range(0.0f, 1.0f);
		// 0.000 ~ 0.650
		if (RandRatio <= 0.650f){		// 65%
			itemSafe.SetItem(ItemTypeIn3Capsule.Gold_B);
			// 0.651 ~ 0.950
		}else if (RandRatio <= 0.950f){	// 30%
			// PurchasePet0 is only given once the MiniSATIPickup tutorial flag is 1. Otherwise
			// this band also yields Gold_B.
			if (GameData.tutorial.MiniSATIPickup == 1){
				itemSafe.SetItem(ItemTypeIn3Capsule.PurchasePet0);
			}else{
				itemSafe.SetItem(ItemTypeIn3Capsule.Gold_B);
			}
			// 0.951 ~ 1.000
		}else{							// 5%
			itemSafe.SetItem(ItemTypeIn3Capsule.Item_A);
		}
		listItems.Add(itemSafe);

		// 운빨 아이템 설정
		RandRatio = Random.Range(0.0f, 1.0f);
		// 0.000 ~ 0.750
		if (RandRatio <= 0.750f){		// 75%
			// Example: a roll of 0.80 misses this band and lands in the 0.75 to 0.95 band below.
			itemRisky.SetItem(ItemTypeIn3Capsule.Gold_C);
			// 0.751 ~ 0.950
		}else if (RandRatio <= 0.950f){	// 20%
			// 첫 시작일 경우
			if (MissionLevel == 0 && EpisodeIndex == 0 && StageLevel == 0)
			{
				// In the very first stage band of mission 0, episode 0, the middle band gives gold
				// instead of a piece.
				itemRisky.SetItem(ItemTypeIn3Capsule.Gold_C);
			}
			else
			{
				// Looks up the piece by mission, episode and stage band. Any mission other than 0
				// or 1, or any episode other than 0 to 2, keeps this PieceSATI_1 default.
				ItemTypeIn3Capsule itemType = ItemTypeIn3Capsule.PieceSATI_1;
				switch(MissionLevel)
				{
				case 0:
					switch(EpisodeIndex)
					{
					case 0:
						switch(StageLevel)
						{
						case 0: itemType = ItemTypeIn3Capsule.PieceSATI_1; break;
						case 1: itemType = ItemTypeIn3Capsule.PieceSATI_1; break;
						case 2: itemType = ItemTypeIn3Capsule.PieceSATI_1; break;
						}
						break;
					case 1:
						switch(StageLevel)
						{
						case 0: itemType = ItemTypeIn3Capsule.PieceSATI_4; break;
						case 1: itemType = ItemTypeIn3Capsule.PieceSATI_2; break;
						case 2: itemType = ItemTypeIn3Capsule.PieceSATI_2; break;
						}
						break;
					case 2:
						switch(StageLevel)
						{
						case 0: itemType = ItemTypeIn3Capsule.PieceSATI_5; break;
						case 1: itemType = ItemTypeIn3Capsule.PieceSATI_3; break;
						case 2: itemType = ItemTypeIn3Capsule.PieceSATI_3; break;
						}
						break;
					}
					break;
				case 1:
					switch(EpisodeIndex)
					{
					case 0:
						switch(StageLevel)
						{
						case 0: itemType = ItemTypeIn3Capsule.PurchasePet0; break;
						case 1: itemType = ItemTypeIn3Capsule.PieceSATI_1; break;
						case 2: itemType = ItemTypeIn3Capsule.PieceSATI_1; break;
						}
						break;
					case 1:
						switch(StageLevel)
						{
						case 0: itemType = ItemTypeIn3Capsule.PieceSATI_4; break;
						case 1: itemType = ItemTypeIn3Capsule.PieceSATI_2; break;
						case 2: itemType = ItemTypeIn3Capsule.PieceSATI_2; break;
						}
						break;
					case 2:
						switch(StageLevel)
						{
						case 0: itemType = ItemTypeIn3Capsule.PieceSATI_5; break;
						case 1: itemType = ItemTypeIn3Capsule.PieceSATI_3; break;
						case 2: itemType = ItemTypeIn3Capsule.PieceSATI_3; break;
						}
						break;
					}
					break;
				}


				// Falls back to Gold_C when the player already owns that SATI or already has
				// enough blueprint pieces for it.
				if (CheckIsAvailableItem(itemType)){
					itemRisky.SetItem(itemType);
				}else{
					itemRisky.SetItem(ItemTypeIn3Capsule.Gold_C);
				}
			}
		}else{	// 5%
			// A second roll splits the rare 5% band into about 16.7% pet ticket, 21.1% Cash_A,
			// 21.1% Cash_B and 41.1% Item_B. For example, 0.1667 to 0.3778 is a width of 0.2111.
			RandRatio = Random.Range(0.0f, 1.0f);
			// 0.000 ~ 0.166
			if (RandRatio <= 0.1667f){
				if (GameData.tutorial.MiniSATIPickup == 1){
					itemRisky.SetItem(ItemTypeIn3Capsule.PurchasePet1);
				}else{
					itemRisky.SetItem(ItemTypeIn3Capsule.Gold_C);
				}
				// 0.167 ~ 0.377
			}else if (RandRatio <= 0.3778f){
				itemRisky.SetItem(ItemTypeIn3Capsule.Cash_A);
				// 0.378 ~ 0.588
			}else if (RandRatio <= 0.58889999f){
				itemRisky.SetItem(ItemTypeIn3Capsule.Cash_B);
				// 0.589 ~ 1.000
			}else{
				itemRisky.SetItem(ItemTypeIn3Capsule.Item_B);
			}
		}
		listItems.Add(itemRisky);

		// The list always ends with three items, one of each class, in random order.
		ShakeListItem();
	}

	/// 소모품 체크
	private bool CheckIsAvailableItem(ItemTypeIn3Capsule itemType){
		// Returns false when granting the item would be useless to the player; every other item
		// type returns true.
		bool result = true;

		switch(itemType)
		{
		case ItemTypeIn3Capsule.PieceSATI_1:
		case ItemTypeIn3Capsule.PieceSATI_2:
		case ItemTypeIn3Capsule.PieceSATI_3:
		case ItemTypeIn3Capsule.PieceSATI_4:
		case ItemTypeIn3Capsule.PieceSATI_5:
			int SATIType = 0;
			int BluePrintCount = 0;
			switch(itemType)
			{
			// Sets, for each piece, its SATI type and the blueprint count that makes more pieces
			// useless: 8 for type 1, 12 for the others.
			case ItemTypeIn3Capsule.PieceSATI_1: SATIType = 1; BluePrintCount = 8; break;
			case ItemTypeIn3Capsule.PieceSATI_2: SATIType = 2; BluePrintCount = 12; break;
			case ItemTypeIn3Capsule.PieceSATI_3: SATIType = 3; BluePrintCount = 12; break;
			case ItemTypeIn3Capsule.PieceSATI_4: SATIType = 4; BluePrintCount = 12; break;
			case ItemTypeIn3Capsule.PieceSATI_5: SATIType = 5; BluePrintCount = 12; break;
			}

			// Owning a SATI of this type at all makes its piece unavailable.
			for(int i = 0; i < GameData.satis.Count; i++)
			{
				if (GameData.satis[i].Type.Get() == SATIType)
				{
					result = false;
					break;
				}
			}
			// Example: a type 2 blueprint with CurrentCount 12 makes PieceSATI_2 unavailable,
			// while 11 keeps it available.
			for(int i = 0; i < GameData.blueprint.Count; i++)
			{
				if (GameData.blueprint[i].SATIType.Get() == SATIType
				 && GameData.blueprint[i].CurrentCount.Get() >= BluePrintCount)
				{
					result = false;
					break;
				}
			}
			break;
		case ItemTypeIn3Capsule.Furniture_TV_0:
			// A TV counts as owned when a furniture entry has Number 8 and the Index checked here:
			// 0 for TV_0, 2 for TV_1, 3 for TV_2.
			for(int i = 0; i < GameData.furniture.Count; i++)
			{
				if (GameData.furniture[i].Index == 0
				 && GameData.furniture[i].Number == 8)
				{
					result = false;
					break;
				}
			}
			break;
		case ItemTypeIn3Capsule.Furniture_TV_1:
			for(int i = 0; i < GameData.furniture.Count; i++)
			{
				if (GameData.furniture[i].Index == 2
				 && GameData.furniture[i].Number == 8)
				{
					result = false;
					break;
				}
			}
			break;
		case ItemTypeIn3Capsule.Furniture_TV_2:
			for(int i = 0; i < GameData.furniture.Count; i++)
			{
				if (GameData.furniture[i].Index == 3
				 && GameData.furniture[i].Number == 8)
				{
					result = false;
					break;
				}
			}
			break;
		}

		return result;
	}

	// ********************************************************************************


	/// <summary>
	/// リストを混ぜるのに使われる関数.
	/// </summary>
	private void ShakeListItem()
	{
		// Copies the items out, then draws a random remaining element each time until none are
		// left. Random.Range with ints excludes the upper bound, so every remaining index can be
		// drawn.
		List<ItemIn3Capsule> tmpList = new List<ItemIn3Capsule>();
		for (int i = 0; i < listItems.Count; i++){
			tmpList.Add(listItems[i]);
		}
		listItems.Clear();

		while (tmpList.Count > 0)
		{
			// 0 ~ 2
			int i = Random.Range(0, tmpList.Count);
			listItems.Add(tmpList[i]);
			tmpList.RemoveAt(i);

			if (tmpList.Count <= 0) break;
		}
	}

	/// <summary>
	/// The loop has no limit. It returns only once a shuffle places an item of the wanted class at
	/// the tapped index, so the reward is decided by class and not by the tap.
	/// </summary>
	private void GetSortedListItem(int TmpSelectedIndex, int TmpSelectedClass)
	{
		while(true)
		{
			ShakeListItem();
			if (listItems[TmpSelectedIndex].Class == TmpSelectedClass) break;
		}
	}



	/// <summary>
	/// Gates the three Click_Btn handlers, so taps during the animations do not count.
	/// </summary>
	private bool OnSelect = false;

	/// <summary>
	/// Each handler only records its capsule index. The waiting loop in the coroutine picks it up
	/// on the next fixed step.
	/// </summary>
	private void Click_Btn0()
	{
		if (!OnSelect) return;
		SelectedIndex = 0;
	}
	private void Click_Btn1()
	{
		if (!OnSelect) return;
		SelectedIndex = 1;
	}
	private void Click_Btn2()
	{
		if (!OnSelect) return;
		SelectedIndex = 2;
	}


	// ********************************************************************************

	private bool OnStopTouchBoost = false;
	private bool OnSpeedBoost = false;


	private void StartAnim3Capsule()
	{
		StartCoroutine(Popup_3CapsuleInCoroutine());
	}




	// ********************************************************************************

	IEnumerator Popup_3CapsuleInCoroutine()
	{
		// Lets a touch speed up this sequence.
		EnableTouchBoost();


		Lbl_SelectAnyCapsule.SetActive(false);
		Btn_Retry.SetActive(false);
		Btn_Close.SetActive(false);
		// All capsules start stacked at the center with their skeletons and items hidden, so a
		// single capsule seems to appear.
		for (int i = 0; i < randomCapsule.Length; i++){
			randomCapsule[i].GO_Capsule.transform.position = Tf_Center.position;
			randomCapsule[i].anim.gameObject.SetActive(false);
			randomCapsule[i].GO_Item.SetActive(false);
		}
		randomCapsule[0].anim.gameObject.SetActive(true);

		randomCapsule[0].anim.state.ClearTracks();
		randomCapsule[0].anim.state.SetAnimation(0, "idle", false);

		yield return new WaitForSeconds(0.2f);

		randomCapsule[0].anim.state.ClearTracks();
		randomCapsule[0].anim.state.SetAnimation(0, "open_0", false);

		// Waits half of the open_0 animation's length before showing the contents, so the items
		// appear while the lid is still opening.
		yield return new WaitForSeconds(randomCapsule[0].anim.state.GetCurrent(0).EndTime * 0.5f);



		// 캡슐이 나타난 뒤 아이템을 보여준다.
		ShakeListItem();

		float AnimTime = 0.2f;
		// Capsule i shows listItems[i], so listItems needs at least as many entries as
		// randomCapsule.
		for (int i = 0; i < randomCapsule.Length; i++)
		{
			randomCapsule[i].GO_Item.SetActive(true);
			randomCapsule[i].SetItem(listItems[i]);
			randomCapsule[i].ShowItem(AnimTime, true);
			randomCapsule[i].SetItemBGColor(Color.black);

		}
		// The items stay visible for 1.7 seconds: the 0.2 second show time plus 1.5 seconds.
		yield return new WaitForSeconds(AnimTime + 1.5f);

		AnimTime = 0.2f;
		for (int i = 0; i < randomCapsule.Length; i++)
		{
			randomCapsule[i].HideItem(AnimTime);
		}
		yield return new WaitForSeconds(AnimTime*0.5f);

		randomCapsule[0].anim.state.ClearTracks();
		randomCapsule[0].anim.state.SetAnimation(0, "close", false);

		yield return new WaitForSeconds(0.2f);
		Mng_Audios.instance.OneShotAudio("Sounds/40_Play/3capsule_close");
		// Waits out the full close animation before the capsule splits into three.
		yield return new WaitForSeconds(randomCapsule[0].anim.state.GetCurrent(0).EndTime);

		AnimTime = 0.3f;
		for (int i = 0; i < randomCapsule.Length; i++){
			randomCapsule[i].anim.gameObject.SetActive(true);

			randomCapsule[i].anim.state.ClearTracks();
			randomCapsule[i].anim.state.SetAnimation(0, "idle", false);


			Vector3 TargetPos = Vector3.zero;
			// Capsule 0 flies to the top, 1 to the left and 2 to the right, each over 0.3 seconds.
			switch(i){
			case 0: TargetPos = Tf_Top.position; break;
			case 1: TargetPos = Tf_Left.position; break;
			case 2: TargetPos = Tf_Right.position; break;
			}

			iTween.MoveTo(randomCapsule[i].GO_Capsule,
			              iTween.Hash("position", TargetPos,
			            		  	  "easeType", iTween.EaseType.linear,
			              		      "time", AnimTime));
		}
		Mng_Audios.instance.OneShotAudio("Sounds/40_Play/flying");

		yield return new WaitForSeconds(AnimTime + 0.5f);





		// 선택 대기
		Lbl_SelectAnyCapsule.SetActive(true);
		OnSelect = true;

		int TmpSelectedIndex = -1;

		// Starting at 0 makes the first pulse fire at once. After that, every visible capsule
		// pulses every 3 seconds until a pick arrives.
		float NextTimeAnim = 0.0f;
		while(true)
		{
			if (SelectedIndex >= 0){
				TmpSelectedIndex = SelectedIndex;
				OnSelect = false;
				break;
			}

			if (Time.time >= NextTimeAnim)
			{
				for (int i = 0; i < randomCapsule.Length; i++){
					if (randomCapsule[i].GO_Capsule.activeInHierarchy){
						iTween.PunchScale(randomCapsule[i].GO_Capsule,
						                  iTween.Hash("amount", Vector3.one * 0.2f,
						              				  "easeType", iTween.EaseType.easeOutElastic,
						              				  "time", 0.5f));
					}
				}

				NextTimeAnim = Time.time + 3.0f;
			}


			yield return new WaitForFixedUpdate();
		}
		Lbl_SelectAnyCapsule.SetActive(false);



		// 소지
		int MissionLevel = GameManager.MissionLevel.Get();
		int EpisodeIndex = GameManager.EpisodeIndex.Get();
		int StageIndex = GameManager.StageIndex.Get();

		// The class to reward comes from CV3Capsule for this stage, and the list is reshuffled to
		// fit the tapped index. The earlier shuffle order shown to the player has no effect on the
		// result.
		int SelectedClass = CV3Capsule.GetClassSelectedCapsule_First(MissionLevel, EpisodeIndex, StageIndex);
		GetSortedListItem(TmpSelectedIndex, SelectedClass);

		// Consumed items are left out of the retry price and out of the second round's choice.
		listItems[TmpSelectedIndex].IsConsumed = true;
		GiveItem(listItems[TmpSelectedIndex]);


		// The unchosen capsules fade to half brightness over 0.2 seconds before they open.
		AnimTime = 0.2f;
		for (int i = 0; i < randomCapsule.Length; i++){
			if (i != TmpSelectedIndex){
				ChangeColorSkeleton(randomCapsule[i].anim, 0.5f, AnimTime);
			}
		}
		yield return new WaitForSeconds(AnimTime);


		for (int i = 0; i < randomCapsule.Length; i++){
			randomCapsule[i].anim.state.ClearTracks();
			if (i != TmpSelectedIndex){
				randomCapsule[i].anim.state.SetAnimation(0, "open_0", false);
			}else{
				randomCapsule[i].anim.state.SetAnimation(0, "open_1", false);
			}
		}
		Mng_Audios.instance.OneShotAudio("Sounds/40_Play/3capsule_open");

		// Items appear at 75% of the chosen capsule's open_1 length.
		yield return new WaitForSeconds(randomCapsule[TmpSelectedIndex].anim.state.GetCurrent(0).EndTime * 0.75f);

		Mng_Audios.instance.OneShotAudio("Sounds/UI/Main/PickupComplete");
		AnimTime = 0.2f;
		for (int i = 0; i < randomCapsule.Length; i++)
		{
			randomCapsule[i].GO_Item.SetActive(true);
			// Shows the reshuffled order, so the revealed contents can differ from what was shown
			// before closing.
			randomCapsule[i].SetItem(listItems[i]);
			randomCapsule[i].ShowItem(AnimTime, false);
			if (i == TmpSelectedIndex){
				randomCapsule[i].SetItemBGColor(Color.white);
			}else{
				randomCapsule[i].SetItemBGColor(Color.black);
			}
		}
		yield return new WaitForSeconds(AnimTime + 1.0f);

		// Registers this popup on the back-button stack, so a back press can close it.
		if(BackButtonManager.Instance != null)
			BackButtonManager.Instance.AddStack(new BackState(gameObject, "Close"));

		Btn_Close.SetActive(true);
		// No retry is offered after a forced reward, since all three capsules hold the same item.
		if (!OnCompulsionReward){
			// Finds the lowest and highest cash value among the two unconsumed items. The starting
			// values of -1 and 10,000,000 are replaced by the first item checked.
			float MaxCash = -1.0f;
			float MinCash = 10000000.0f;
			for (int i = 0; i < listItems.Count; i++)
			{
				if (!listItems[i].IsConsumed){
					float TmpPrice = GetCashValue(listItems[i]);
					if (MinCash > TmpPrice) MinCash = TmpPrice;
					if (MaxCash < TmpPrice) MaxCash = TmpPrice;
				}
			}

			// Restores normal time before the retry button appears.
			DisableTouchBoost();
			// Weighted blend of the worst and the best remaining reward. Example: with values 2
			// and 10 and weights a and b, the price is the rounded value of 2a + 10b.
			PriceOfRetry.Set(Mathf.RoundToInt(MinCash * CV3Capsule.WeightedValueOfBadCapsule 
			                        + MaxCash * CV3Capsule.WeightedValueOfGoodCapsule));
			if (PriceOfRetry.Get() > 0){
				// A retry is offered only if at least one remaining item is worth at least the
				// price. Otherwise the price is reset to 0 and no button appears.
				if (MinCash >= PriceOfRetry.Get() || MaxCash >= PriceOfRetry.Get()){
					Lbl_PriceOfRetry.Text = PriceOfRetry.Get().ToString();
					Btn_Retry.SetActive(true);
				}else{
					PriceOfRetry.Set(0);
				}
			}
		}
	}




	/// <summary>
	/// Charges the retry price before the second round starts. Click_BtnRetry has already checked
	/// that the balance covers it.
	/// </summary>
	private void StartAnim2Capsule()
	{
		if (Mng_Wallet.Instance != null){
			Mng_Wallet.Instance.ConsumeCash(PriceOfRetry.Get());
		}
		StartCoroutine(Popup_2CapsuleInCoroutine());
	}


	IEnumerator Popup_2CapsuleInCoroutine()
	{
		EnableTouchBoost();
		Lbl_SelectAnyCapsule.SetActive(false);
		Btn_Retry.SetActive(false);
		Btn_Close.SetActive(false);


		// SelectedIndex still holds the first-round pick. That capsule is deactivated, so only two
		// stay active.
		int TmpSelectedIndex = SelectedIndex;
		randomCapsule[TmpSelectedIndex].GO_Capsule.SetActive(false);

		// An AnimTime of 0 restores full brightness at once, with no fade.
		for (int i = 0; i < randomCapsule.Length; i++)
			ChangeColorSkeleton(randomCapsule[i].anim, 1.0f, 0.0f);




		float AnimTime = 0.3f;
		for (int i = 0; i < randomCapsule.Length; i++)
		{
			randomCapsule[i].anim.state.ClearTracks();
			randomCapsule[i].anim.state.SetAnimation(0, "idle", false);
			randomCapsule[i].SetItemBGColor(Color.black);
			randomCapsule[i].GO_Item.SetActive(false);
			randomCapsule[i].GO_Capsule.transform.position = Tf_Center.position;
		}
		yield return new WaitForSeconds(0.2f);


		AnimTime = 0.3f;
		int CapsuleCount = 0;
		// Only active capsules move. The first one goes to the left x and the second to the right
		// x, keeping the center's y and z.
		for (int i = 0; i < randomCapsule.Length; i++){
			if (randomCapsule[i].GO_Capsule.activeInHierarchy){
				Vector3 SpawnPos = Tf_Center.position;
				switch(CapsuleCount){
				case 0: SpawnPos.x = Tf_Left.position.x; break;
				case 1: SpawnPos.x = Tf_Right.position.x; break;
				}
				iTween.MoveTo(randomCapsule[i].GO_Capsule,
				              iTween.Hash("position", SpawnPos,
				            		  	  "easeType", iTween.EaseType.linear,
				              		      "time", AnimTime));
				CapsuleCount++;
			};
		}
		Mng_Audios.instance.OneShotAudio("Sounds/40_Play/flying");




		// waiting for your selection
		yield return new WaitForSeconds(AnimTime + 0.5f);
		Lbl_SelectAnyCapsule.SetActive(true);
		OnSelect = true;
		// Cleared so the first-round pick is not read as a new choice.
		SelectedIndex = -1;

		float NextTimeAnim = 0.0f;
		while(true)
		{
			if (SelectedIndex >= 0){
				TmpSelectedIndex = SelectedIndex;
				SelectedIndex = -1;
				OnSelect = false;
				break;
			}

			if (Time.time >= NextTimeAnim)
			{
				for (int i = 0; i < randomCapsule.Length; i++){
					if (randomCapsule[i].GO_Capsule.activeInHierarchy){
						iTween.PunchScale(randomCapsule[i].GO_Capsule,
						                  iTween.Hash("amount", Vector3.one * 0.2f,
						              				  "easeType", iTween.EaseType.easeOutElastic,
						              				  "time", 0.5f));
					}
				}

				NextTimeAnim = Time.time + 3.0f;
			}


			yield return new WaitForFixedUpdate();
		}
		Lbl_SelectAnyCapsule.SetActive(false);



		int SelectedClass = 0;
		int MissionLevel = GameManager.MissionLevel.Get();
		int EpisodeIndex = GameManager.EpisodeIndex.Get();
		int StageIndex = GameManager.StageIndex.Get();
		int TargetClass = CV3Capsule.GetClassSelectedCapsule_Second(MissionLevel, EpisodeIndex, StageIndex);

		// A TargetClass of 0 rewards the lowest unconsumed class, and any other value rewards the
		// highest. Example: with classes 0 and 2 remaining, a target of 0 gives class 0, and
		// otherwise class 2.
		if (TargetClass == 0)
		{
			SelectedClass = 100;
			for (int i = 0; i < listItems.Count; i++){
				if (SelectedClass > listItems[i].Class
				 && !listItems[i].IsConsumed)
				{
					SelectedClass = listItems[i].Class;
				}
			}
		}
		else
		{
			SelectedClass = -1;
			for (int i = 0; i < listItems.Count; i++){
				if (SelectedClass < listItems[i].Class
				 && !listItems[i].IsConsumed)
				{
					SelectedClass = listItems[i].Class;
				}
			}
		}
		// Puts an item of the chosen class under the tapped capsule, as in the first round.
		GetSortedListItem(TmpSelectedIndex, SelectedClass);

		listItems[TmpSelectedIndex].IsConsumed = true;
		GiveItem(listItems[TmpSelectedIndex]);


		AnimTime = 0.2f;
		for (int i = 0; i < randomCapsule.Length; i++){
			if (i != TmpSelectedIndex){
				ChangeColorSkeleton(randomCapsule[i].anim, 0.5f, AnimTime);
			}
		}
		yield return new WaitForSeconds(AnimTime);

		for (int i = 0; i < randomCapsule.Length; i++){
			randomCapsule[i].anim.state.ClearTracks();
			if (i != TmpSelectedIndex){
				randomCapsule[i].anim.state.SetAnimation(0, "open_0", false);
			}else{
				randomCapsule[i].anim.state.SetAnimation(0, "open_1", false);
			}
		}
		Mng_Audios.instance.OneShotAudio("Sounds/40_Play/3capsule_open");

		yield return new WaitForSeconds(randomCapsule[TmpSelectedIndex].anim.state.GetCurrent(0).EndTime * 0.75f);
		Mng_Audios.instance.OneShotAudio("Sounds/UI/Main/PickupComplete");
		AnimTime = 0.2f;
		for (int i = 0; i < randomCapsule.Length; i++)
		{
			// The hidden capsule is skipped. The tapped one shows its reward, and the other shows
			// the last unconsumed item in listItems, which is the only one left after this grant.
			if (randomCapsule[i].GO_Capsule.activeInHierarchy){
				randomCapsule[i].GO_Item.SetActive(true);
				if (i == TmpSelectedIndex){
					randomCapsule[i].SetItemBGColor(Color.white);
					randomCapsule[i].SetItem(listItems[TmpSelectedIndex]);
				}else{
					randomCapsule[i].SetItemBGColor(Color.black);
					int TmpItemIndex = i;
					for (int j = 0; j < listItems.Count; j++){
						if (!listItems[j].IsConsumed){
							TmpItemIndex = j;
						}
					}
					randomCapsule[i].SetItem(listItems[TmpItemIndex]);
				}
				randomCapsule[i].ShowItem(AnimTime, false);
			}
		}
		yield return new WaitForSeconds(AnimTime + 1.0f);


		if(BackButtonManager.Instance != null)
			BackButtonManager.Instance.AddStack(new BackState(gameObject, "Close"));

		Btn_Close.SetActive(true);
		// Stops the speed-up once the final result is on screen.
		DisableTouchBoost();

	}
	


	/// <summary>
	/// A positive AnimTime fades over time through a coroutine. Zero or less sets the grey level at
	/// once.
	/// </summary>
	public void ChangeColorSkeleton(SkeletonAnimation skeleton, float TargetColor, float AnimTime)
	{
		if (AnimTime > 0.0f)
		{
			StartCoroutine(ChangeColorSkeletonInCoroutine(skeleton, TargetColor, AnimTime));
		}
		else
		{
			ChangeSkeletonRGBA(skeleton, TargetColor);
		}
	}
	
	IEnumerator ChangeColorSkeletonInCoroutine(SkeletonAnimation skeleton, float TargetColor, float AnimTime)
	{
		// The red channel is taken as the current grey level, and the fade is linear. Example:
		// going from 1.0 to 0.5 over 0.2 seconds runs at -2.5 per second.
		float TmpColor = skeleton.skeleton.r;
		float ColorSpeed = (TargetColor - TmpColor) / AnimTime;
		
		while (true)
		{
			TmpColor += ColorSpeed * Time.deltaTime;
			ChangeSkeletonRGBA(skeleton, TmpColor);
			
			// Stops once the target is passed in the direction of travel, then snaps to the exact
			// target. A speed of 0 goes to the else branch and ends on the first step.
			if (ColorSpeed > 0.0f){
				if (TmpColor >= TargetColor) break;
			}else{
				if (TmpColor <= TargetColor) break;
			}
			yield return new WaitForFixedUpdate();
		}
		ChangeSkeletonRGBA(skeleton, TargetColor);
	}
	
	void ChangeSkeletonRGBA(SkeletonAnimation skeleton, float TargetColor)
	{
		// Applies one grey value to R, G and B and keeps the alpha fully opaque.
		skeleton.skeleton.R = TargetColor;
		skeleton.skeleton.G = TargetColor;
		skeleton.skeleton.B = TargetColor;
		skeleton.skeleton.A = 1.0f;
	}





	// ********************************************************************************

	private void GiveItem(ItemIn3Capsule item)
	{
		// The stage index is used only to update the forced-reward flags that SetListItems reads.
		int StageIndex = GameManager.StageIndex.Get();

		// Each itemIcon uses Value differently: as an amount for currencies and consumables, and
		// as the SATI type for pieces.
		switch(item.itemIcon)
		{
		case ItemIconIn3Capsule.Gold:
			if (Mng_Wallet.Instance != null){
				Mng_Wallet.Instance.GetGold(item.Value);
			}
			KochavaManager.CheckKochava_GetGold("3Capsule", item.Value);
			break;
		case ItemIconIn3Capsule.Cash:
			if (Mng_Wallet.Instance != null){
				Mng_Wallet.Instance.GetCash(item.Value);
			}
			KochavaManager.CheckKochava_GetCash("3Capsule", item.Value);
			break;
		case ItemIconIn3Capsule.Coin:
			if (Mng_Fatigability.Instance != null){
				Mng_Fatigability.Instance.ChargedFatigability(item.Value);
			}
			KochavaManager.CheckKochava_GetBattery("3Capsule", item.Value);
			break;
		case ItemIconIn3Capsule.Item_Starting:
			GameData.items.RandomItemCupon.Add(item.Value);
			break;
		case ItemIconIn3Capsule.Item_Bomb:
			GameData.items.BoomItemCount.Add(item.Value);
			break;
		case ItemIconIn3Capsule.Item_Revival:
			GameData.items.RevivalItemCount.Add(item.Value);
			break;
		case ItemIconIn3Capsule.PieceSATI:
			for(int i = 0; i < GameData.blueprint.Count; i++){
				if (GameData.blueprint[i].SATIType.Get() == item.Value){
					// Adds one piece to the blueprint whose SATI type matches Value. Type 1 pieces
					// won at stages 10, 14, 17 or 29 also raise that stage's flag, so the forced
					// reward is not repeated.
					GameData.blueprint[i].CurrentCount.Add(1);
					// 자동 튜토리얼 사티 파츠 습득
					if (GameData.blueprint[i].SATIType.Get() == 1){
						if (GameData.compulsionReward.R1 <= 0 && StageIndex == 10){
							GameData.compulsionReward.R1++;
						}
						if (GameData.compulsionReward.R2 <= 0 && StageIndex == 14){
							GameData.compulsionReward.R2++;
						}
						if (GameData.compulsionReward.R3 <= 0 && StageIndex == 17){
							GameData.compulsionReward.R3++;
						}
						if (GameData.compulsionReward.R8 <= 0 && StageIndex == 29){
							GameData.compulsionReward.R8++;
						}
					}
					break;
				}
			}
			break;
		case ItemIconIn3Capsule.PurchasePet0:
			// Stage 1 and stage 18 each mark their own flag. Every PurchasePet0 grants one normal
			// capsule coupon.
			if (GameData.compulsionReward.R0 <= 0 && StageIndex == 1){
				GameData.compulsionReward.R0++;
			}
			if (GameData.compulsionReward.R6 <= 0 && StageIndex == 18){
				GameData.compulsionReward.R6++;
			}
			GameData.items.NormalCapsuleCupon.Add(1);
			GameData.SetNewNotification("Ticket");
			break;
		case ItemIconIn3Capsule.PurchasePet1:
			GameData.items.RareCapsuleCupon.Add(1);
			GameData.SetNewNotification("Ticket");
			break;
		case ItemIconIn3Capsule.Furniture_TV_0: 
			// The TV_0, Cat and Refrigerator rewards raise their flag on any stage, not only on
			// the stage that forces them.
			if (GameData.compulsionReward.R7 <= 0){
				GameData.compulsionReward.R7++;
			}
			GameData.furniture.Add(new FURNITURE(8, 0, 0));
			break;
		case ItemIconIn3Capsule.Furniture_TV_1:
			GameData.furniture.Add(new FURNITURE(8, 1, 0));
			break;
		case ItemIconIn3Capsule.Furniture_TV_2:
			GameData.furniture.Add(new FURNITURE(8, 2, 0));
			break;
		case ItemIconIn3Capsule.Furniture_TV_3:
			GameData.furniture.Add(new FURNITURE(8, 3, 0));
			break;
		case ItemIconIn3Capsule.Cat:
			if (GameData.compulsionReward.R5 <= 0){
				GameData.compulsionReward.R5++;
			}
			GameData.furniture.Add(new FURNITURE(2, 0, 0));
			break;
		case ItemIconIn3Capsule.Refrigerator:
			if (GameData.compulsionReward.R4 <= 0){
				GameData.compulsionReward.R4++;
			}
			GameData.furniture.Add(new FURNITURE(7, 0, 0));
			break;
		}

		// Saves after every grant, then records the item in the score manager's list of capsule
		// rewards.
		GameData.SaveGameData();
		Mng_Score.instance.listItemIn3Capsule.Add(item);
	}


	private void Click_BtnRetry()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		// 돈이 충분하지 않을 경우
		if (PriceOfRetry.Get() > GameData.userinfo.Cash.Get()){
			if (Mng_MessageBox.instance != null){
				Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0, 0,
				                                                            this.transform.position.z - 10.0f),
				                                                3, null);
			}
		}else{
			if(BackButtonManager.Instance != null)
				BackButtonManager.Instance.RemoveFinalStack(gameObject);

			StartAnim2Capsule();
		}
	}
	


	private void Click_BtnClose()
	{
		// Goes through the back-button manager when its current entry belongs to this popup, and
		// otherwise closes directly.
		if (BackButtonManager.Instance != null
			&& BackButtonManager.Instance.IsMyStack(gameObject, "Close"))
		{
			BackButtonManager.Instance.Click_BtnBack();
		}
		else
		{
			Close();
		}
	}

	void Close(){
		// Restores timeScale to 1 before destroying, so leaving during a speed-up does not keep
		// the game fast.
		DisableTouchBoost();
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		Destroy (this.gameObject);
	}


	// ********************************************************************************

	private void EnableTouchBoost()
	{
		OnStopTouchBoost = false;
	}
	private void DisableTouchBoost()
	{
		// Also clears OnSpeedBoost, so that after EnableTouchBoost a new touch can turn the
		// speed-up on again.
		OnStopTouchBoost = true;
		OnSpeedBoost = false;
		Time.timeScale = (1.0f);
	}


	// ********************************************************************************


	private float GetCashValue(ItemIn3Capsule item)
	{
		// Converts a reward to a cash equivalent for the retry price. Gold-based rewards are
		// divided by GoldValuePer1Cash, with consumables weighted 2, 3 and 5 per unit. Pieces and
		// the rare pet ticket have fixed values, and any icon not listed is worth 0.
		float result = 0.0f;
		switch(item.itemIcon)
		{
		case ItemIconIn3Capsule.Gold: result = item.Value/CV3Capsule.GoldValuePer1Cash; break;
		case ItemIconIn3Capsule.Cash: result = item.Value*1.0f; break;
		case ItemIconIn3Capsule.Item_Starting: result = (2*item.Value)/CV3Capsule.GoldValuePer1Cash; break;
		case ItemIconIn3Capsule.Item_Bomb: result = (3*item.Value)/CV3Capsule.GoldValuePer1Cash; break;
		case ItemIconIn3Capsule.Item_Revival: result = (5*item.Value)/CV3Capsule.GoldValuePer1Cash; break;
		case ItemIconIn3Capsule.PieceSATI: 
		{
			// A piece is valued by its SATI type in Value. Example: type 5 is worth 8, and an
			// unlisted type stays at 0.
			switch(item.Value)
			{
			case 1: result = 6.0f; break;
			case 2: result = 5.0f; break;
			case 3: result = 5.0f; break;
			case 4: result = 6.0f; break;
			case 5: result = 8.0f; break;
			}
			break;
		}
		case ItemIconIn3Capsule.PurchasePet0: result = 2000f/CV3Capsule.GoldValuePer1Cash; break;
		case ItemIconIn3Capsule.PurchasePet1: result = 25f; break;
		}

		return result;
	}
}
