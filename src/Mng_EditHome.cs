/*
 * Runs the home furniture-edit mode and answers text, price, stat and sound lookups for the
 * furniture screens. StartEdit checks clear progress, pushes a back-stack entry, then
 * StartEditCoroutine hides the scene object, sorts the side buttons by height and pops them in one
 * by one. A second press of the furniture button, or the back stack, leads to EndEdit, whose
 * coroutine reverses this and then plays the saved particles and asks Mng_FarmingHome to
 * auto-loot. IsEditState is shared with Mng_FarmingHome, which pauses its refresh loop while it is
 * true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mng_EditHome : MonoBehaviour {
	static Mng_EditHome _instance;
	/// <summary>
	/// Lazily finds the scene instance on first access and caches it, so later calls skip the scene
	/// search.
	/// </summary>
	public static Mng_EditHome Instance{
		get{
			if( _instance == null)
				_instance = GameObject.FindObjectOfType(typeof(Mng_EditHome)) as Mng_EditHome;
			return _instance;
		}
	}
	
	//가구 화면 활성화 세팅 용도
	public GameObject Go_SetOffObject;				
	public GameObject Go_IconBtnParent;	//이 객체 하위 차일드로 우측의 상단에서 등장하는 버튼들이 들어 있음
	public UIButton Btn_Furniture;
	/// <summary>
	/// Raised in StartEdit and lowered only as the last step of EndEditCoroutine, so farming
	/// refresh stays paused until the whole close animation has run.
	/// </summary>
	bool IsEditState;
	
	/// <summary>
	/// Filled by ParticleAnimSave and emptied three seconds after ParticleAnimPlay starts them.
	/// </summary>
	[HideInInspector]
	public List<ParticleSystem> particles = new List<ParticleSystem>();
	
	// Use this for initialization
	void Start () {
		// The z is forced to -30 before the parent is hidden, so the buttons already sit at that
		// depth when StartEditCoroutine activates them.
		Vector3 tempVector = Go_IconBtnParent.transform.position;
		tempVector.z = -30;
		Go_IconBtnParent.transform.position = tempVector;					//버튼들 보이게끔...
		Go_IconBtnParent.SetActive(false);									//초기 비활성화는 필수 => 시작할 때 하지 않으면 버튼들이 오른쪽에 나타나있음
		Btn_Furniture.scriptWithMethodToInvoke = this;						//인벤토리 버튼에는 필요시 스크립트를 호출할 수 있도록 해주 부착
		Btn_Furniture.methodToInvoke = "StartEdit";							//인벤토리 버튼에는 필요시 메소드명을 남겨줌
		
		FurnitureStateAllLoad();
	}
	
	public bool GetEditState()
	{
		return IsEditState;
	}
	public void StartEdit()
	{
		// Parsed as (round >= 13 and episode 0) or any later episode; for example, episode 0 with
		// round 12 falls through to the message box.
		if( GameData.userinfo.ClearRound.get() >= 13 && GameData.userinfo.ClearEpisode.get() == 0 || GameData.userinfo.ClearEpisode.get() > 0){
			IsEditState = true;
			if( UIManager.instance.blockInput == true)
				return;
			
			// Pushes a back-stack entry naming Die, which in this class calls EndEdit.
			if(BackButtonManager.Instance != null){
				//BackStack Add
				BackButtonManager.Instance.AddStack(new BackState(gameObject, "Die"));
			}
			
			StartCoroutine(StartEditCoroutine());
		}else{
			if(Mng_MessageBox.instance != null){
				Mng_MessageBox.instance.CreateMessageBox_Yes( new Vector3(0f, 0f, -90.0f), Localization.instance.Get("notyetStart"));
			}
		}
	}
	IEnumerator StartEditCoroutine()
	{
		// Input stays locked for the whole animation and is released only at the end of the
		// coroutine.
		UIManager.instance.LockInput();
		
		//객체가 왼쪽 하단을 기준으로 위치에 대한 정보를 갖고 있으니
		//캐릭터들은 끝단에 있는 걸 이용해서 왼쪽으로 보내버리면 된다는 결론
		Vector3 tempVector = Go_SetOffObject.transform.position;
		tempVector.x = 10000;
		Go_SetOffObject.transform.position = tempVector;
		
		//버튼 배열로 순서 정교하게 만든 후 각각 1개씩 나타나게 해줌
		Go_IconBtnParent.SetActive(true);
		
		//가구 구매 후 종료시 알림 제거
		if(Mng_CheckNotification.Instance != null){
			Mng_CheckNotification.Instance.OnNotification_ForFurniture();
		}
		
		if( Mng_FarmingHome.Instance != null)
			Mng_FarmingHome.Instance.SetActive(false, false);
		
		// Passing true also collects buttons that are inactive, since the parent was only just
		// activated.
		UIButton[] childBtns = Go_IconBtnParent.GetComponentsInChildren<UIButton>(true);
		//순서 정렬은 Y포지션을 참조하여 오름차순 정렬 함...
		
		Vector3 readyScale = Vector3.one;
		for(int i = 0; i < childBtns.Length; ++i){
			// The target scale is read from whichever button is first before sorting, and every
			// button is later grown back to that scale.
			if(i == 0){
				readyScale = childBtns[i].transform.localScale;
				FADebug.Log(childBtns[i].transform.localScale);
			}
			
			// Exchange sort: after pass i, slot i holds the lowest remaining button, so the final
			// order runs from bottom to top.
			for(int j = i; j < childBtns.Length; ++j){
				float upLevel = childBtns[i].transform.position.y;
				float downLevel = childBtns[j].transform.position.y;
				
				if( upLevel > downLevel){
					//두 객체의 정보를 순서 아예 바꾸기 => Swap
					UIButton tempBtn = childBtns[i];
					childBtns[i] = childBtns[j];
					childBtns[j] = tempBtn;
				}
			}
			
			// Each button starts at zero scale so the loop below can grow it into view.
			childBtns[i].transform.localScale = Vector3.zero;
		}
		
		if(Mng_MessageBox.instance != null){
			// After sorting, element 0 is the lowest button.
			Mng_MessageBox.instance.PopupStart_BlackScreenPosition(childBtns[0].gameObject, 0.3f, this, true);
		}
		
		// Buttons grow over 0.14 s each, starting 0.06 s apart, so several overlap; with 5 buttons
		// the last starts 0.24 s after the first.
		for(int i = 0; i < childBtns.Length; ++i){
			iTween.ScaleTo(childBtns[i].gameObject,iTween.Hash("scale", readyScale,
				"easeType", iTween.EaseType.linear,
				"time", 0.14f) );
			FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
			yield return new WaitForSeconds(0.06f);
		}
		
		//자동 종료 가능하도록 델리게이트 처리를 해주자...
		Btn_Furniture.methodToInvoke = "Click_BtnDie";
		
		UIManager.instance.UnlockInput();
	}
	
	//버튼에 부착된 메소드명
	void Click_BtnDie()
	{
		//가급적 Btn => Invoke (Methods)으로 직접 메소드 어표하지 않고
		//BackButton 메소드로 접속하도록 하여 통합관리토록 유지할 것
		BackButtonManager.Instance.Click_BtnBack();
	}
	void Die()
	{
		EndEdit();
	}
	
	//버튼이 외부에서 활성화일때 비활성화 처리용
	public void EndEdit()
	{
		// Returns at once when edit mode is not active, so a second close request does nothing.
		if(IsEditState == false)
			return;
		
		StartCoroutine(EndEditCoroutine());
	}
	IEnumerator EndEditCoroutine()
	{
		UIManager.instance.LockInput();
		UIButton[] childBtns = Go_IconBtnParent.GetComponentsInChildren<UIButton>(true);
		
		for(int i = 0; i < childBtns.Length; ++i)
		{
			// Same exchange sort as on opening but descending, so the top button shrinks first.
			for(int j = i; j < childBtns.Length; ++j)
			{
				float upLevel = childBtns[i].transform.position.y;
				float downLevel = childBtns[j].transform.position.y;
				
				if( upLevel < downLevel){
					//두 객체의 정보를 순서 아예 바꾸기 => Swap
					UIButton tempBtn = childBtns[i];
					childBtns[i] = childBtns[j];
					childBtns[j] = tempBtn;
				}
			}
		}
		
		if(Mng_MessageBox.instance != null){
			Mng_MessageBox.instance.PopupEnd_BlackScreenPosition();
		}
		
		Vector3 readyScale = Vector3.one;
		// Read before any shrinking, so the saved scale is the full size.
		if( childBtns.Length > 0)
			readyScale = childBtns[0].transform.localScale;

		//버튼 배열로 순서 정교하게 만든 후(앞에서부터 튕겨져 나가기 시작함)
		//각각 1개씩 사라지게 해줌
		for(int i = 0; i < childBtns.Length; ++i)
		{
			iTween.ScaleTo(childBtns[i].gameObject,iTween.Hash("scale", Vector3.zero,
				"easeType", iTween.EaseType.linear,
				"time", 0.14f) );
			FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");
			yield return new WaitForSeconds(0.04f);
		}
			
		Vector3 tempVector = Go_SetOffObject.transform.position;
		tempVector.x = 0;
		Go_SetOffObject.transform.position = tempVector;
		Go_IconBtnParent.SetActive(false);
		
		if( Mng_FarmingHome.Instance != null)
			Mng_FarmingHome.Instance.SetActive(true, false);
		
		//백버튼 연타로 종료버튼을 반복하여 초기화 중복 수행되는 경우 방지
		Btn_Furniture.methodToInvoke = "StartEdit";
				
		// Waits 0.04 s per button, e.g. 0.2 s for 5, before restoring scales on the now hidden
		// buttons so the next opening starts from full size.
		yield return new WaitForSeconds(0.04f * childBtns.Length);
		
		for(int i = 0; i < childBtns.Length; ++i)
		{
			childBtns[i].transform.localScale = readyScale;	//원래대로
		}
		
		ParticleAnimPlay();
		
		// Queued rewards are paid out here, after the particles start.
		if( Mng_FarmingHome.Instance != null)
			Mng_FarmingHome.Instance.AutoLooting();
		
		UIManager.instance.UnlockInput();
		
		// Lowered last so the farming refresh loop resumes only once the close sequence is
		// complete.
		IsEditState = false;
	}
	
	void FurnitureStateAllLoad()
	{
		// Every UIFurnitureState in the scene gets Setting(false) once at startup.
		UIFurnitureState[] stats = FindObjectsOfType(typeof(UIFurnitureState)) as UIFurnitureState[];
		
		if(stats != null){
			for(int i = 0; i < stats.Length; ++i){
				stats[i].Setting(false);
			}
		}
	}
	
	
	//각 버튼별 구매 페이지 내 타이틀 텍스트
	public string Title(int number, int index)
	{
		string tempString = string.Empty;
		
		// The number argument indexes this array, so it must be 0 to 10 or the lookup throws.
		string[] titles = {"AUDIO", "CARPET", "CAT", "CENTEREMBLEM", "COMPUTER", 
			"FLOOR", "INSTRUMENT", "REFRIGERATOR", "TV", "WALL", "WALLDECO"};
		
		// The key is the category name followed by the index, e.g. number 1 and index 2 give
		// "CARPET2".
		string selectedTitle = titles[number] + index.ToString();
		tempString = Localization.instance.Get( selectedTitle );
		
		return tempString;
	}
	//각 버튼별 구매 페이지 내 불릿 텍스트
	public string Note(int number, int index)
	{
		string tempString = string.Empty;
		
		string[] titles = {"AUDIO", "CARPET", "CAT", "CENTEREMBLEM", "COMPUTER", 
			"FLOOR", "INSTRUMENT", "REFRIGERATOR", "TV", "WALL", "WALLDECO"};
		
		// Same key as Title with "Note" added, e.g. "CARPET2Note".
		string selectedTitle = titles[number] + index.ToString() + "Note";
		tempString = Localization.instance.Get( selectedTitle );
		
		return tempString;
	}
	public string[] NotBuyNote(int limitLevel)
	{
		string[] tempString = new string[2];

		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// The localized template receives limitLevel as its {0} argument.
		tempString[0] = sb.AppendFormat(Localization.instance.Get("FurnitureGoalLevel1"), limitLevel).ToString();

		tempString[1] = Localization.instance.Get("FurnitureGoalLevel2");
		
		return tempString;
	}
	public string[] CubeRewardNote()
	{
		string[] tempString = new string[2];
		tempString[0] = Localization.instance.Get("CubeReward");
		tempString[1] = Localization.instance.Get("CanbeObtain");
		return tempString;
	}
	public string IsNotOpenNote(int limitLevel)
	{
		string tempString = string.Empty;
		tempString = Localization.instance.Get("IsNotOpenFurniture");
		return tempString;
	}
	//ex) 10분당 10g => 10, 10g엑셀시트에 저장된 데로 반환하는 함수
	public float Ability0(int number, int index)
	{
		// A negative index returns 0 before either table is read.
		if(index < 0)
			return 0;
		
		float tempValue = 0;
		
		if( number == 2)			//캣
			tempValue = 100 - CV.CatRewardInfo[index, 3];
		else
			tempValue = CV.Furniture_GetGoldPerMinute[number, index];
		
		return tempValue;
	}
	public float Ability1(int number, int index)
	{
		if(index < 0)
			return 0;
		
		float tempValue = 0;
		
		if( number == 2)			//캣
			tempValue = CV.CatRewardInfo[index, 1];
		else
			tempValue = CV.Furniture_GetGoldMaxValue[number, index];
		
		return tempValue;
	}
	public string AbilityName(int number, int index)
	{
		string tempString = string.Empty;
		
		// Picks one of four localized labels: two for number 2, split by index 0 versus any other
		// index, and two for every other number.
		if( number == 2)			//캣
		{
			if(index == 0)
				tempString = Localization.instance.Get("HomeAbilityName1");
			else
				tempString = Localization.instance.Get("HomeAbilityName2");
		}
		else{
			if(index == 0)
				tempString = Localization.instance.Get("HomeAbilityName3");
			else
				tempString = Localization.instance.Get("HomeAbilityName4");
		}
		
		return tempString;
	}
	public void AbilityIcon(PackedSprite ps, int number)
	{
		// Number 2 plays animation 1; every other number plays animation 0.
		if(number == 2)			//이러면 생명력
			ps.PlayAnim(1);			//idle2(행복)
		else
			ps.PlayAnim(0);			//idle1(건강)
	}
	
	
	public int SeedPrice(int number, int index)
	{
		if(index < 0)
			return 0;
		
		int tempValue = CV.FurniturePriceGold[number, index];
		
		// Negative table entries are reported as a price of 0.
		if(tempValue < 0)
			tempValue = 0;
		
		return tempValue;
	}
	public int GemSeedPrice(int number, int index)
	{
		if(index < 0)
			return 0;
		
		int tempValue = CV.FurniturePriceCash[number, index];
		
		if(tempValue < 0)
			tempValue = 0;
		
		return tempValue;
	}
	
	//사운드 관련 파일명의 경로만 반환함...
	public string TargetMidiAddress(CV.furniture furniture)
	{
		string tempString = string.Empty;
		
		// Reads the selected variant saved under the enum name, defaulting to 0. It is the same
		// key Mng_FarmingHome uses, and unmatched indices leave the result empty.
		int targetIndex = PlayerPrefs.GetInt(furniture.ToString(), 0);
		switch(furniture)
		{
		case CV.furniture.AUDIO:
			switch(targetIndex)
			{
			case 0:			//EDM
				tempString = "Sounds/UI/Home/Audio";
				break;
			case 1:			//Jazz
				tempString = "Sounds/UI/Home/Audio";
				break;
			case 2:			//k-Pop
				tempString = "Sounds/UI/Home/Audio";
				break;
			case 3:			//Rock
				tempString = "Sounds/UI/Home/Audio";
				break;
			}
			break;
		case CV.furniture.CARPET:
			switch(targetIndex)
			{
			case 0:			//Green
				tempString = string.Empty;
				break;
			case 1:			//Brown
				tempString = string.Empty;
				break;
			case 2:			//Pink
				tempString = string.Empty;
				break;
			case 3:			//Navy
				tempString = string.Empty;
				break;
			}
			break;
		case CV.furniture.CAT:
			switch(targetIndex)
			{
			case 0:
				tempString = "Sounds/UI/Home/Cat_Normal";
				break;
			case 1:
				tempString = "Sounds/UI/Home/Cat_Beagle";
				break;
			case 2:
				tempString = "Sounds/UI/Home/Cat_Woman";
				break;
			case 3:
				tempString = "Sounds/UI/Home/Cat_Normal";
				break;
			case 4:
				tempString = "Sounds/UI/Home/Cat_Normal";
				break;
			case 5:
				tempString = "Sounds/UI/Home/Cat_Normal";
				break;
			case 6:
				tempString = "Sounds/UI/Home/Cat_Persian";
				break;
			case 7:
				tempString = "Sounds/UI/Home/Cat_Normal";
				break;
			}
			break;
		case CV.furniture.CENTER_EMBLEM:
			switch(targetIndex)
			{
			case 0:			//Green
				tempString = "Sounds/UI/button_click";
				break;
			case 1:			//Orange
				tempString = "Sounds/UI/button_click";
				break;
			case 2:			//Black
				tempString = "Sounds/UI/button_click";
				break;
			case 3:			//Cream
				tempString = "Sounds/UI/button_click";
				break;
			}
			break;
		case CV.furniture.COMPUTER:
			switch(targetIndex)
			{
			case 0:
				tempString = "Sounds/UI/Home/Computer";
				break;
			case 1:
				tempString = "Sounds/UI/Home/Computer";
				break;
			case 2:
				tempString = "Sounds/UI/Home/Computer";
				break;
			case 3:
				tempString = "Sounds/UI/Home/Computer";
				break;
			}
			break;
		case CV.furniture.FLOOR:
			switch(targetIndex)
			{
			case 0:			//Floor_Green
				tempString = string.Empty;
				break;
			case 1:			//Floor_Orange
				tempString = string.Empty;
				break;
			case 2:			//Floor_Black
				tempString = string.Empty;
				break;
			case 3:			//Floor_Cream
				tempString = string.Empty;
				break;
			}
			break;
		case CV.furniture.INSTRUMENT:
			switch( targetIndex)
			{
			case 0:
				tempString = "Sounds/UI/Home/Instrument_Castanets";
				break;
			case 1:
				// Random.Range with int bounds excludes 2, so this picks one of the two organ
				// clips with equal odds.
				int randomValue = UnityEngine.Random.Range(0, 2);
				if(randomValue == 0)
					tempString = "Sounds/UI/Home/Instrument_Organ0";
				else
					tempString = "Sounds/UI/Home/Instrument_Organ1";
				break;
			case 2:
				tempString = "Sounds/UI/Home/Instrument_Cello";
				break;
			case 3:
				tempString = "Sounds/UI/Home/Instrument_Harp";
				break;
			}
			break;
		case CV.furniture.REFRIGERATOR:
			switch( targetIndex)
			{
			case 0:			//Refrigerator_Green
				tempString = "Sounds/UI/Home/Refrigerator";
				break;
			case 1:			//Refrigerator_Orange
				tempString = "Sounds/UI/Home/Refrigerator";
				break;
			case 2:			//Refrigerator_Black
				tempString = "Sounds/UI/Home/Refrigerator";
				break;
			case 3:			//Refrigerator_Cream
				tempString = "Sounds/UI/Home/Refrigerator";
				break;
			}
			break;
		case CV.furniture.TV:
			switch( targetIndex)
			{
			case 0:			//TV_Green
				tempString = "Sounds/UI/Home/TV";
				break;
			case 1:			//TV_Orange
				tempString = "Sounds/UI/Home/TV";
				break;
			case 2:			//TV_Black
				tempString = "Sounds/UI/Home/TV";
				break;
			case 3:			//TV_Cream
				tempString = "Sounds/UI/Home/TV";
				break;
			}
			break;
		case CV.furniture.WALL:
			switch(targetIndex)
			{
			case 0:			//Wall_Green
				tempString = string.Empty;
				break;
			case 1:			//Wall_Orange
				tempString = string.Empty;
				break;
			case 2:			//Wall_Black
				tempString = string.Empty;
				break;
			case 3:			//Wall_Cream
				tempString = string.Empty;
				break;
			}
			break;
		case CV.furniture.WALL_DECO:
			switch( targetIndex)
			{
			case 0:			//WallDeco_Green
				tempString = string.Empty;
				break;
			case 1:			//WallDeco_Orange
				tempString = string.Empty;
				break;
			case 2:			//WallDeco_Black
				tempString = string.Empty;
				break;
			case 3:			//WallDeco_Cream
				tempString = string.Empty;
				break;
			}
			break;
		}
		
		return tempString;
	}
	public int LevelLimit(int number, int index)
	{
		int tempValue = 0;
		
		// Number 2 has eight index entries and the rest have four; any index not listed gives 0.
		if(number == 2)		//캣이므로 별도 처리...
		{
			switch(index)
			{
			case 0:
				tempValue = 0;
				break;
			case 1:
				tempValue = 6;
				break;
			case 2:
				tempValue = 16;
				break;
			case 3:
				tempValue = 0;
				break;
			case 4:
				tempValue = 22;
				break;
			case 5:
				tempValue = 27;
				break;
			case 6:
				tempValue = 0;
				break;
			case 7:
				tempValue = 29;
				break;
			}
		}
		else{
			switch(index)
			{
			case 0:
				tempValue = 0;
				break;
			case 1:
				tempValue = 10;
				break;
			case 2:
				tempValue = 20;
				break;
			case 3:
				tempValue = 30;
				break;
			}
		}
		
		return tempValue;
	}
	
	public void ParticleAnimSave(Vector3 position)
	{
		ParticleSystem anim = GameObject.Instantiate( Resources.Load("Prefabs/Particles/twinkle_star",
			typeof(ParticleSystem)) ) as ParticleSystem;
		// Positioned at z = -90, then kept unplayed in particles until ParticleAnimPlay runs.
		anim.transform.position = new Vector3(position.x, position.y, -90);
		particles.Add(anim);
	}
	public void ParticleAnimPlay()
	{
		StartCoroutine(AnimPlayCoroutine());
	}
	IEnumerator AnimPlayCoroutine()
	{
		if(particles.Count > 0){
			for(int i = 0; i < particles.Count; ++i){
				particles[i].Play();
			}
		}
		
		// Gives the effects three seconds to play before every one is destroyed.
		yield return new WaitForSeconds(3.0f);
		
		ParticleListClear();
	}
	//만들어진 파티클을 모두 날려버림
	public void ParticleListClear()
	{
		// Destroys each particle object and then empties the list, so destroyed entries are not
		// played again.
		for(int i = 0; i < particles.Count; ++i)
			Destroy(particles[i].gameObject);
		
		particles.Clear();
	}
}
