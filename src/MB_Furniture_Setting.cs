/*
 * Runs the furniture chooser inside the furniture message box for one furniture kind: it fills the
 * preview, description, price buttons and row of state toggles, and lets the player equip or buy a
 * variant. FurnitureInit must run first. It lazily collects and sorts the toggles, wires the
 * scroll-list buttons to the BtnRefreshN handlers, picks the variant to show and calls Refresh.
 * Refresh redraws the box for that variant and then the toggles. The equipped variant of each kind
 * is kept in PlayerPrefs under the kind's enum name, and owned variants are kept in
 * GameData.furniture.
 */
using UnityEngine;
using System.Collections.Generic;
public class MB_Furniture_Setting : MonoBehaviour {
	
	

	public UIScrollList ScList_Obj;
	
	public PackedSprite Ps_Furniture;
	
	public SkeletonAnimation Sk_Furniture;
	
	/// <summary>
	/// Kind being shown. It is cast to CV.furniture for the PlayerPrefs key and compared with
	/// FURNITURE.Number. Kind 2 uses Spine previews and the cat bar scales.
	/// </summary>
	[HideInInspector]
	public int FurnitureNumber = 0;
	
	/// <summary>
	/// Variant currently shown in the box. Select saves this one as equipped, and the buy methods
	/// add this one.
	/// </summary>
	[HideInInspector]
	public int FurnitureIndex	= 0;
	
	/// <summary>
	/// Prices and level limit of the shown variant. Refresh caches them only for an unowned
	/// variant, and SeedBuy and GemSeedBuy read them later.
	/// </summary>
	private int SeedPrice		= 0;
	
	private int GemSeedPrice	= 0;
	
	private int levelLimit		= 0;
	
	/// <summary>
	/// Set once the scroll-list buttons are wired, so later calls to SettingBtn return at once.
	/// </summary>
	private bool IsSettingBtn 	= false;
	
	/// <summary>
	/// PlayerPrefs key holding the equipped variant of the current kind; it is rebuilt in
	/// FurnitureInit.
	/// </summary>
	private string IndexString 	= string.Empty;
	
	/// <summary>
	/// Toggle buttons ordered so that position i matches variant index i, which ToggleBtnRefresh
	/// relies on.
	/// </summary>
	private List<UIStateToggleBtn> state = new List<UIStateToggleBtn>();
	
	void Init(){
		// Passing true includes inactive children, so toggles hidden by an earlier
		// ToggleBtnRefresh are still found.
		UIStateToggleBtn[] components = (UIStateToggleBtn[])GetComponentsInChildren<UIStateToggleBtn>(true);
		for(int i=0; i<components.Length; i++){
			// Sorts by the number after the first underscore in each toggle's parent name. For
			// each i, any later entry with a smaller number is swapped in, so the smallest
			// remaining one lands at i. Parents named Btn_2, Btn_0 and Btn_1 end up ordered 0, 1,
			// 2. A parent name with no underscore or no number after it makes the index or
			// int.Parse throw.
			for(int j=i; j<components.Length; j++){
				int one = int.Parse(  components[i].transform.parent.name.Split(new char[]{'_'})[1]  );
				int two = int.Parse(  components[j].transform.parent.name.Split(new char[]{'_'})[1]  );
				if(one > two){					UIStateToggleBtn temp;
					temp = components[i];					components[i] = components[j];					components[j] = temp;				}
			}
			// Toggles are only driven through SetState in ToggleBtnRefresh, so their own input
			// control is switched off.
			components[i].controlIsEnabled = false;
			state.Add(components[i]);
		}
			
		SettingBtn();
	}
	
	void SettingBtn(){
		if(IsSettingBtn){
			return;
		}
		
		IsSettingBtn = true;
		
		// A handler is chosen by building a method name from each button's name: a button named 3
		// calls BtnRefresh3. Only BtnRefresh0 to BtnRefresh7 are defined here.
		UIButton[] buttons = (UIButton[])ScList_Obj.GetComponentsInChildren<UIButton>(true);
		
		for(int i=0; i<buttons.Length; i++){
			buttons[i].scriptWithMethodToInvoke = this;
			string fnName = string.Format("BtnRefresh{0}", buttons[i].name);
			buttons[i].methodToInvoke = fnName;
		}
	}
	
	/// <summary>
	/// Handlers reached by name from the scroll-list buttons; each one plays the click sound and
	/// shows its variant.
	/// </summary>
	void BtnRefresh0(){
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		Refresh(0);
	}
	void BtnRefresh1(){
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		Refresh(1);
	}
	void BtnRefresh2(){
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		Refresh(2);
	}
	void BtnRefresh3(){
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		Refresh(3);
	}
	void BtnRefresh4(){
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		Refresh(4);
	}
	void BtnRefresh5(){
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		Refresh(5);
	}
	void BtnRefresh6(){
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		Refresh(6);
	}
	void BtnRefresh7(){
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		Refresh(7);
	}
	
	/// <summary>
	/// Entry point for showing a kind. It must run before Refresh, Select or the buy methods so
	/// that state, IndexString and FurnitureNumber are set.
	/// </summary>
	public void FurnitureInit(int furnitureNumber){
		// Init runs only on first use, while the toggle list is still empty.
		if(0 >= state.Count){
			Init();
		}
		FurnitureNumber = furnitureNumber;
		
		if(MessageBox_Furniture.Instance != null){
			MessageBox_Furniture.Instance.SetNoteParent(this.gameObject);
		}
				
		// The key is the enum member name, so kind 2 and kind 8 each keep their own equipped
		// index.
		IndexString = ((CV.furniture)furnitureNumber).ToString();
		
		if(Mng_GCAchievement.Instance != null){
			Mng_GCAchievement.Instance.CheckFurniture();
		}
		
		// If the saved equipped index is not among this kind's owned variants, it falls back to 0
		// and 0 is written back.
		int isTrue = PlayerPrefs.GetInt(IndexString, 0);
		bool exist = false;		for(int i=0; i<GameData.furniture.Count; i++){
			if(GameData.furniture[i].Number == furnitureNumber){
				if(GameData.furniture[i].Index == isTrue){
					exist = true;
					break;
				}
			}
		}
		if(!exist){			isTrue = 0;
			PlayerPrefs.SetInt(IndexString, 0);
		}
		
		bool findIndex = false;
		// items[furniture.Index] below needs the Index of each new variant to be within the scroll
		// list's item count.
		List<GameObject> items = new List<GameObject>();		for(int i=0; i<ScList_Obj.sceneItems.Length; i++){
			items.Add(ScList_Obj.sceneItems[i]);
		}
		for(int i=0; i<GameData.furniture.Count; i++){
			FURNITURE furniture = GameData.furniture[i];
			if(furniture.Number == FurnitureNumber){
				// The first new variant found, in GameData.furniture order, replaces the equipped
				// one as the variant to show. Every new variant gets a badge.
				if(furniture.IsNew == 1){
					if(!findIndex){
						findIndex = true;
						isTrue = furniture.Index;
					}
					
					if(Mng_CheckNotification.Instance != null){
						Mng_CheckNotification.Instance.CreateNewIcon(items[furniture.Index], new Vector3(65f, 55f, -1f));						Mng_CheckNotification.Instance.SetOffNotification_ForFurniture(FurnitureNumber);
					}
				}
			}		}
		
		
		// Jumps to the chosen item instantly, over 0 seconds, before it is drawn.
		if(isTrue >= 0){			ScList_Obj.ScrollToItem(isTrue, 0.0f);
		}
		
		Refresh(isTrue);
	}
	
	/// <summary>
	/// Removes the new-badge from every scroll-list row, whether or not one was created.
	/// </summary>
	public void ExitMessageBox(){		List<GameObject> items = new List<GameObject>();		for(int i=0; i<ScList_Obj.sceneItems.Length; i++){
			items.Add(ScList_Obj.sceneItems[i]);
		}
		for(int i=0; i<items.Count; i++){
			if(Mng_CheckNotification.Instance != null){
				Mng_CheckNotification.Instance.DestroyNewIcon(items[i]);
			}
		}	}
	
	/// <summary>
	/// Redraws the message box for variant index of the current kind and then the toggles.
	/// ToggleBtnRefresh runs even when no message box instance exists.
	/// </summary>
	public void Refresh(int index){
		FurnitureIndex = index;
		
		if(MessageBox_Furniture.Instance != null){
			bool exist = false;
			// Asked before any drawing; a true result later selects the level-up note for an
			// unowned variant.
			bool needInformLevelUp 	= MessageBox_Furniture.Instance.IsAvailableBuyFurniture(FurnitureNumber, FurnitureIndex, true);
			
			// Default divisors that turn the two ability values into bar fill ratios; kind 2
			// replaces them with the cat maximums. An Ability0 of 1.465 gives 1.465 / 2.93 = 0.5.
			float BarRatioOne 	= 2.93f;
			float BarRatioTwo	= 725f;
			
			// Kind 2 previews with Spine and shows no icon. Kind 3 uses a sprite but no icon.
			// Every other kind shows the icon for index.
			if(FurnitureNumber == 2){
				MessageBox_Furniture.Instance.SetOffIcon();
				SpineChange();
				
				BarRatioOne = CV.GetCatLuckMaxValue();
				BarRatioTwo = CV.GetCatSeedMaxValue();
				
			}else{
				ImageChange();
				if(FurnitureNumber == 3){
					MessageBox_Furniture.Instance.SetOffIcon();
				}else{
					MessageBox_Furniture.Instance.SetIcon(index);
				}
			}
			
			MessageBox_Furniture.Instance.SetName( 	Mng_EditHome.Instance.Title(FurnitureNumber, index) );
			
				// Layout and texts for an owned variant; the unowned branch below moves the note
				// and overwrites the note texts.
				MessageBox_Furniture.Instance.NoteTransformSetting(new Vector3(-20.5f, 234.7f, 1.0f), SpriteText.Anchor_Pos.Upper_Left);
				MessageBox_Furniture.Instance.SetNote(	Mng_EditHome.Instance.Note(FurnitureNumber, index) 	);
				MessageBox_Furniture.Instance.SetNotBuyNote(string.Empty);
			
				float ratioOne 				= Mng_EditHome.Instance.Ability0(FurnitureNumber, index) / BarRatioOne;
				float ratioTwo 				= Mng_EditHome.Instance.Ability1(FurnitureNumber, index) / BarRatioTwo;
				
				MessageBox_Furniture.Instance.AbilityRefresh(FurnitureNumber, index, ratioOne, ratioTwo);
			
			//Elapsed NewIcon
			for(int i=0; i<GameData.furniture.Count; i++){
				FURNITURE furniture = GameData.furniture[i];
				if(furniture.Number == FurnitureNumber){
					if(furniture.Index == FurnitureIndex){
						furniture.IsNew = 0;
						
						MessageBox_Furniture.Instance.BtnTextTransformSetting(new Vector3(0f, 4f, -1f), SpriteText.Anchor_Pos.Middle_Center);
						if(	PlayerPrefs.GetInt(IndexString, 0) == index 	){
							MessageBox_Furniture.Instance.SetBtnSelected();
						}else{
							MessageBox_Furniture.Instance.SetBtnSelect();
						}
						
						exist = true;
						break;
					}
				}
			}
			// Unowned variant. Buy buttons appear when both prices are nonzero or when it is
			// variant 0. Any other unowned variant is shown as a cube reward with the cube note.
			if(!exist){				levelLimit	= Mng_EditHome.Instance.LevelLimit(FurnitureNumber, index);
				MessageBox_Furniture.Instance.NoteTransformSetting(new Vector3(115f, 150f, 1.0f), SpriteText.Anchor_Pos.Middle_Center);
				bool cubeReward = false;
				
				SeedPrice 		= Mng_EditHome.Instance.SeedPrice(FurnitureNumber, index);
				GemSeedPrice	= Mng_EditHome.Instance.GemSeedPrice(FurnitureNumber, index);
				
				if( (SeedPrice != 0 && GemSeedPrice != 0) || index == 0){
					MessageBox_Furniture.Instance.SetBtnSeedBuy( SeedPrice.ToString(), levelLimit, FurnitureNumber, index);
					MessageBox_Furniture.Instance.SetBtnGemSeedBuy( GemSeedPrice.ToString(), levelLimit, FurnitureNumber, index);
				}else{
					cubeReward = true;
					MessageBox_Furniture.Instance.SetBtnCubeReward();
				}
				
				if(cubeReward){
					MessageBox_Furniture.Instance.BtnTextTransformSetting(new Vector3(0f, 4f, -1f), SpriteText.Anchor_Pos.Middle_Center);
					string[] Obtained 	= Mng_EditHome.Instance.CubeRewardNote();
					MessageBox_Furniture.Instance.SetNote(Obtained[0]);
					MessageBox_Furniture.Instance.SetNotBuyNote( Obtained[1] );
				}else{
					MessageBox_Furniture.Instance.BtnTextTransformSetting(new Vector3(12f, 4f, -1f), SpriteText.Anchor_Pos.Middle_Center);
					// When the earlier availability check was true, the note comes from NotBuyNote
					// for levelLimit. Otherwise it comes from IsNotOpenNote plus the title of
					// variant index - 1, which is empty for variant 0.
					if(needInformLevelUp){
						string[] Obtained = Mng_EditHome.Instance.NotBuyNote(levelLimit);
						MessageBox_Furniture.Instance.SetNote( Obtained[0] );
						MessageBox_Furniture.Instance.SetNotBuyNote( Obtained[1] );
					}else{
						string beforeTitle	= Mng_EditHome.Instance.IsNotOpenNote(levelLimit);
						
						string needTitle	= string.Empty;
						if(index - 1 >= 0){
							needTitle 	= Mng_EditHome.Instance.Title(FurnitureNumber, index - 1);
						}
						
						MessageBox_Furniture.Instance.SetNote( beforeTitle );
						MessageBox_Furniture.Instance.SetNotBuyNote( needTitle );
					}
				}
			}
		}
		
		ToggleBtnRefresh();
	}
	
	/// <summary>
	/// Sets each toggle: state 1 for the equipped variant and 0 for an owned one. An unowned one is
	/// hidden when IsAvailableBuyFurniture returns true, and otherwise gets state 2 at 70% scale.
	/// An unowned variant 0 that isn't equipped always gets state 2, because the check is skipped
	/// for i = 0.
	/// </summary>
	void ToggleBtnRefresh(){
		int isTrue = PlayerPrefs.GetInt(IndexString, 0);
		Transform myOriPa = null;
		for(int i=0; i<state.Count; i++){
			bool exist = false;
			// Every toggle is first reactivated and reset to unit scale, so hiding and the 0.7
			// shrink from the previous call neither carry over nor compound.
			state[i].gameObject.SetActive(true);
			state[i].transform.localScale = Vector3.one;
			myOriPa = state[i].transform.parent;
			// Each toggle is unparented while it changes and is put back under its original parent
			// at the end of the loop.
			state[i].transform.parent = null;
			if(i != isTrue){
				for(int j=0; j<GameData.furniture.Count; j++){
					FURNITURE furniture = GameData.furniture[j];
					if(furniture.Number == FurnitureNumber){
						if(furniture.Index == i){
							exist = true;
						}
					}
				}
				
				if(exist){					state[i].SetState(0);
				}else{
					bool visible = false;
					if(i > 0 && MessageBox_Furniture.Instance != null){
						visible = MessageBox_Furniture.Instance.IsAvailableBuyFurniture(FurnitureNumber, i, false);
					}
					
					if(visible){						if(state[i].gameObject.activeInHierarchy){							state[i].gameObject.SetActive(false);						}
					}else{						state[i].transform.localScale = new Vector3(state[i].transform.localScale.x * 0.7f, state[i].transform.localScale.y * 0.7f, 1.0f);						state[i].SetState(2);
					}
				}
			}else{				state[i].SetState(1);
			}
			state[i].transform.parent = myOriPa;
		}
	}
	
	//CatButton
	public void SetCat(){
		// Clears the CAT value, shows kind 2, then equips whichever variant FurnitureInit chose.
		PlayerPrefs.SetInt("CAT", 0);
		FurnitureInit(2);
		Select();
	}
	
	//TvButton
	public void SetTV(){
		// Same as SetCat, for kind 8 and the TV value.
		PlayerPrefs.SetInt("TV", 0);
		FurnitureInit(8);
		Select();
	}
	
	/// <summary>
	/// Equips FurnitureIndex for the current kind.
	/// </summary>
	void Select(){
		//Sfx - Equip
		FrequencyFunction.OneShotAudio("Sounds/UI/button_setup");
		//auto addstack 
		if(Mng_FarmingHome.Instance != null){
			CV.furniture ftype = (CV.furniture)FurnitureNumber;
			// Reads the previously equipped index before it is overwritten below, so AddStack gets
			// the variant being replaced.
			int index = PlayerPrefs.GetInt(IndexString, 0);
			Mng_FarmingHome.Instance.AddStack(ftype, index);
		}
		
		PlayerPrefs.SetInt(IndexString, FurnitureIndex);
		
		// Only the first scene object whose whatKind matches this kind is updated. If none exists,
		// the box is not redrawn, though the saved index has already changed.
		UIFurnitureState[] child  = FindObjectsOfType(typeof(UIFurnitureState)) as UIFurnitureState[];
		if(child != null){
			for(int i=0; i<child.Length; i++){
				if((int)child[i].whatKind == FurnitureNumber){
					if(Mng_EditHome.Instance != null){
						Mng_EditHome.Instance.ParticleAnimSave(child[i].transform.position);
					}
					child[i].Setting(true);
					Refresh(FurnitureIndex);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Plays the setup sound and shows the already-wearing notice; it changes no state.
	/// </summary>
	void Selected(){
		//Sfx - Access Denid
		FrequencyFunction.OneShotAudio("Sounds/UI/button_setup");
		if(Mng_MessageBox.instance != null){
			Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0, 0, -105f), Localization.instance.Get("alreadyWearing"));
		}
	}
	
	/// <summary>
	/// Buys FurnitureIndex for gold at the SeedPrice cached by the last Refresh, so Refresh must
	/// have run for this variant first.
	/// </summary>
	void SeedBuy(){
		//Sfx - Press
		FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");
		
		//Seed counting
		if(SeedPrice <= GameData.userinfo.Gold.get()){
			
			// Ownership is recorded before the wallet is charged. Select then equips the new
			// variant, and the game data is saved last.
			GameData.furniture.Add(new FURNITURE(FurnitureNumber, FurnitureIndex, 0));

			//Consume
			if(Mng_Wallet.Instance != null){
				Mng_Wallet.Instance.ConsumeGold(SeedPrice);
			}
			
			//Kochava Event
			string message = string.Format("Buy {0}", ((CV.furniture)FurnitureNumber).ToString());
			KochavaManager.CheckKochava_SpendGold(message, SeedPrice);
			
			//record count get furniture;
			if(FurnitureNumber != 2){
				// Kind 2 is left out of the furniture count and goes to the all-cats achievement
				// check instead.
				PlayerRecord pc = RecordManager.GetRecord();
				pc.CountGetFurniture++;
				RecordManager.SetRecord(pc);
				
				if(Mng_GCAchievement.Instance != null){
					Mng_GCAchievement.Instance.CheckFurniture();
				}
				
			}else{
				if(Mng_GCAchievement.Instance != null){
					Mng_GCAchievement.Instance.CheckAllCat();
				}
			}
			
			MessageBox_Furniture mf = FindObjectOfType(typeof(MessageBox_Furniture)) as MessageBox_Furniture;
			if(mf != null){
				mf.PurchaseRefresh();
			}
			
			Select();
			GameData.SaveGameData();
		}else{
			// Not enough gold: a yes/no box is shown with OpenGoldChargingPage on this object as
			// its follow-up method.
			Mng_MessageBox.instance.CreateMessageBox_YesNo( new Vector3(0, 0, -105f), Localization.instance.Get("noGold"), this.gameObject, "OpenGoldChargingPage", 1 );
		}
	}
	
	/// <summary>
	/// Cash counterpart of SeedBuy, using GemSeedPrice, ConsumeCash and OpenCashChargingPage.
	/// </summary>
	void GemSeedBuy(){
		//Sfx - Press
		FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");
		
		//Seed counting
		if(GemSeedPrice <= GameData.userinfo.Cash.get()){
			
			//Sfx - Buy
			FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");
			
			GameData.furniture.Add(new FURNITURE(FurnitureNumber, FurnitureIndex, 0));
			
			//Consume
			if(Mng_Wallet.Instance != null){
				Mng_Wallet.Instance.ConsumeCash(GemSeedPrice);
			}
			
			//Kochava Event
			string message = string.Format("Buy {0}", ((CV.furniture)FurnitureNumber).ToString());
			KochavaManager.CheckKochava_SpendCash(message, GemSeedPrice);
			
			//record count get furniture;
			if(FurnitureNumber != 2){
				PlayerRecord pc = RecordManager.GetRecord();
				pc.CountGetFurniture++;
				RecordManager.SetRecord(pc);
				
				if(Mng_GCAchievement.Instance != null){
					Mng_GCAchievement.Instance.CheckFurniture();
				}
				
			}else{
				if(Mng_GCAchievement.Instance != null){
					Mng_GCAchievement.Instance.CheckAllCat();
				}
			}
			
			MessageBox_Furniture mf = FindObjectOfType(typeof(MessageBox_Furniture)) as MessageBox_Furniture;
			if(mf != null){
				mf.PurchaseRefresh();
			}
			
			Select();
			GameData.SaveGameData();
		}else{
			Mng_MessageBox.instance.CreateMessageBox_YesNo( new Vector3(0, 0, -105f), Localization.instance.Get("noCash"), this.gameObject, "OpenCashChargingPage", 2 );
		}
	}
	
	/// <summary>
	/// A FurnitureIndex of -1 hides every Spine child. Otherwise each child loops, on track 0, the
	/// animation named after the index; index 3 plays animation "3".
	/// </summary>
	void SpineChange(){
		if(Sk_Furniture != null){
			SkeletonAnimation[] spine = Sk_Furniture.GetComponentsInChildren<SkeletonAnimation>(true);
			if(spine != null){
				for(int i=0; i<spine.Length; i++){
					if(FurnitureIndex == -1){
						spine[i].gameObject.SetActive(false);
					}else{
						if(!spine[i].gameObject.activeInHierarchy){
							spine[i].gameObject.SetActive(true);						}
						spine[i].state.SetAnimation(0, FurnitureIndex.ToString(), true);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Sprite counterpart of SpineChange: every PackedSprite child plays animation number
	/// FurnitureIndex.
	/// </summary>
	void ImageChange(){
		if(Ps_Furniture != null){
			PackedSprite[] images = Ps_Furniture.GetComponentsInChildren<PackedSprite>(true);
			if(images != null){
				for(int i=0; i<images.Length; i++){
					if(FurnitureIndex == -1){
						images[i].gameObject.SetActive(false);
					}else{
						if(!images[i].gameObject.activeInHierarchy){
							images[i].gameObject.SetActive(true);						}
						images[i].PlayAnim(FurnitureIndex);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Opens the gold charging choice, passing this object's grandparent to the box.
	/// </summary>
	void OpenGoldChargingPage(){
		if(Mng_MessageBox.instance != null){
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0, 0, -85f), ButtonActionType.GoSelledChargingPage, this.transform.parent.parent.gameObject);
		}
	}
	
	void OpenCashChargingPage(){
		if(Mng_MessageBox.instance != null){
			Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0, 0, -85f), ButtonActionType.GoGemChargingPage, this.transform.parent.parent.gameObject);
		}
	}
	
	
}
