/*
 * Shows the detail popup for one dictionary entry, which is a SATI, a mini SATI or a fruit. Init
 * stores the entry kind, type and found flag, then turns on the matching child panel. That panel's
 * MiniDictionary component fills the stats and calls back into SetTitle and SetNote. The level
 * button flips between AtLevelMax and AtLevel0 by swapping the method name it invokes, and each
 * press redraws the same entry at level 0 or at that kind's maximum level. Closing calls
 * DestroiedSonic on the sonic effect and clears the duplicate guard on MB_Dictionary.
 */
using UnityEngine;

public class MiniBox_Dictionary : MessageBoxParent {

	
	[HideInInspector] //평소에 Inspector에서 봤을 때는 SOLID 비활성 상태일때만 보여준다 ~ defaultInspector에서는 보인다
	private bool IsFind;	//찾았는지 여부 ~ 원색 or 검색

	//Pat.
	public GameObject _SATI;
	public GameObject _MiniSATI;
	public GameObject _Fruit;

	/// <summary>
	/// DType, Type and IsFind are kept so the level buttons can redraw the entry without Init being
	/// called again.
	/// </summary>
	private CV.Dictionary DType;
	/// <summary>
	/// False shows stats at level 0; true shows them at the kind's maximum level.
	/// </summary>
	private bool MaxLevelFlag = false;
	private SInt Type = new SInt(); //각 Dictionary에 따른 Type

	//fnt
	public SpriteText Fnt_Name;
	public SpriteText Fnt_Note;

	public UIButton Btn_AtLevelChange;

	//-------------------------------------------------------//

	/// <summary>
	/// 데이터 초기화 SATI
	/// </summary>
	public void Init(bool isFind, CV.Dictionary dType, int type) 
	{
		//config
		IsFind = isFind;
		DType = dType;
		Type.set(type);
		MaxLevelFlag = false;
		// Each open starts in level-0 mode, with the button set to switch to the maximum level.
		Btn_AtLevelChange.methodToInvoke = "AtLevelMax";
		Btn_AtLevelChange.Text = Localization.instance.Get("UIAtLevel1");
		
		//target
		GameObject target = TargetObject(dType);
		SetInformation(target, type, isFind);


		//show box
		Show(this, MessageBoxParent.BoxSize.Half);
		Anim_Show();
		
	}

	/// <summary>
	/// box에 따른 타겟 오브젝트 활성화 & 정보 표시 초기화 작업
	/// </summary>
	private GameObject TargetObject(CV.Dictionary dType)
	{
		// Any dType other than the three cases leaves go null.
		GameObject go = null;
		
		switch(dType)
		{
		case CV.Dictionary.SATI:
			_SATI.SetActive(true);
			_MiniSATI.SetActive(false);
			_Fruit.SetActive(false);
			go = _SATI;
			break;
			
		case CV.Dictionary.MINISATI:
			_SATI.SetActive(false);
			_MiniSATI.SetActive(true);
			_Fruit.SetActive(false);
			go = _MiniSATI;
			break;
			
		case CV.Dictionary.FRUIT:
			_SATI.SetActive(false);
			_MiniSATI.SetActive(false);
			_Fruit.SetActive(true);			
			go = _Fruit;
			break;
		}

		return go;
	}

	/// <summary>
	/// 해당 Dictionary에 따른 정보 초기화 세팅
	/// </summary>
	private void SetInformation(GameObject parent, int type, bool isFind)
	{
		int curLevel = 0;
		
		// The component found on the active panel decides which branch runs, checked in the order
		// SATI, mini SATI, then fruit.
		MiniDictionary_SATI sati = parent.GetComponent<MiniDictionary_SATI>();
		if(sati != null)
		{
			if(MaxLevelFlag)
			{
				curLevel = SATIMaxLevel();
			}
			sati.DictionaryInfo(type, isFind, curLevel);
		}
		else
		{
			MiniDictionary_MiniSATI msati = parent.GetComponent<MiniDictionary_MiniSATI>();
			if(msati != null)
			{
				curLevel = 0;
				
				if(MaxLevelFlag)
				{
					curLevel = PetMaxLevel();
				}	
				msati.DictionaryInfo(type, isFind, curLevel);
			}
			else
			{
				curLevel = 0;
				
				if(MaxLevelFlag)
				{
					// The fruit maximum is computed before the component check, so it is looked up
					// even when no MiniDictionary_Fruit is present.
					curLevel = FruitsMaxLevel(type);
				}
				MiniDictionary_Fruit temp = parent.GetComponent<MiniDictionary_Fruit>();
				if(temp != null)
				{
					temp.DictionaryInfo(type, isFind, curLevel);
				}
			}
		}

		if(MaxLevelFlag)
		{
			// Shows the level one-based: SATIMaxLevel returns 29, so the button reads 30, and
			// PetMaxLevel's 4 gives 5.
			Btn_AtLevelChange.Text = string.Format(Localization.instance.Get("UIAtLevel"), curLevel + 1);
		}
	}

	public void SetTitle(CV.Dictionary dType ,int type, bool isFind)
	{
		switch(dType)
		{
		case CV.Dictionary.SATI:
			
			Fnt_Name.Text = GameData.SetSATIName(type);
			break;
			
		case CV.Dictionary.MINISATI:

			if(GameData.IsSetMiniSATI(type))
			{
				// Mini SATIs that belong to a set get a green name, all others blue.
				Fnt_Name.Color = new Color(72/255f, 219/255f, 60/255f);	//72, 219, 60
			}
			else
			{
				Fnt_Name.Color = new Color(4/255f, 122/255f, 1);	//4, 122, 255
			}
			
			Fnt_Name.Text = GameData.SetMiniSATIName(type);
			break;
			
		case CV.Dictionary.FRUIT:
			
			Fnt_Name.Text = GameData.SetFruitName(type);
			break;
		}		
	}
	public void SetNote(CV.Dictionary dType, int type)
	{
		switch(dType)
		{
		case CV.Dictionary.SATI:
			
			Fnt_Note.Text = GameData.SetSATINote(type);
			break;
			
		case CV.Dictionary.MINISATI:
			
			Fnt_Note.Text = GameData.SetMiniSATINote(type);
			break;
			
		case CV.Dictionary.FRUIT:
			
			Fnt_Note.Text = GameData.SetFruitNote(type);
			break;
		}
	}


	/// <summary>
	/// button event & calculate information by level
	/// </summary>
	private void AtLevel0()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		
		MaxLevelFlag = false;
		Btn_AtLevelChange.methodToInvoke = "AtLevelMax";
		Btn_AtLevelChange.Text = Localization.instance.Get("UIAtLevel1");

		
		//target
		GameObject target = TargetObject(DType);
		SetInformation(target, Type.get(), IsFind);
	}

	private void AtLevelMax()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		
		MaxLevelFlag = true;
		// Only the invoked method is swapped here; SetInformation writes the maximum level into
		// the button text.
		Btn_AtLevelChange.methodToInvoke = "AtLevel0";
		
		
		//target
		GameObject target = TargetObject(DType);
		SetInformation(target, Type.get(), IsFind);
	}


	/// <summary>
	/// calculate information by level
	/// </summary>
	private int FruitsMaxLevel(int index)
	{
		// Starts from a level read from CVEnemiesLevel and, for most indices, converts it to the
		// UI level of that index's enemy type.
		int level = CVEnemiesLevel.GetLevelOfEnemies(0, 2, 29);
		
		// Indices map to enemy types in runs of three, as in MiniDictionary_Fruit.GetEnemiesType,
		// so 8 converts with Pear. Index 0 is fixed at 1 and 23 at 0, and indices above 49 return
		// the unconverted level.
		switch(index)
		{
		case 0:
			level = 1;
			break;

		case 1:	case 2:	case 3:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.Apple, level);
			break;
		case 4:	case 5:	case 6:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.AppleHard, level);
			break;
		case 7:	case 8:	case 9:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.Pear, level);
			break;
		case 10:	case 11:	case 12:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.Orange, level);
			break;
		case 13:	case 14:	case 15:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.Strawberry, level);
			break;
		case 16:	case 17:	case 18:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.Pineapple, level);
			break;
		case 19:	case 20:	case 21:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.Watermelon, level);
			break;
		case 22:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.Banana, level);
			break;
		case 23:
			level = 0;
			break;
			
		case 24:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.DropShipApple, level);
			break;
		case 25:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.DropShipOrange, level);
			break;
		case 26:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.DropShipStrawberry, level);
			break;
		case 27:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.DropShipPineapple, level);
			break;
		case 28:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.DropShipWatermelon, level);
			break;
			
		case 29: case 30: case 31:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.BossApple, level);
			break;
		case 32: case 33: case 34:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.BossPear, level);
			break;
		case 35: case 36: case 37:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.BossAppleHard, level);
			break;
		case 38: case 39: case 40:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.BossOrange, level);
			break;
		case 41: case 42: case 43:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.BossStrawberry, level);
			break;
		case 44: case 45: case 46:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.BossPineapple, level);
			break;
		case 47: case 48: case 49:
			level = CVEnemiesLevel.ConvertToUILevel(EnemiesType.BossWatermelon, level);
			break;
		}
		
		return level;
	}

	private int SATIMaxLevel()
	{
		int level = 29;

		return level;
	}

	private int PetMaxLevel()
	{
		int level = 4;
		
		return level;
	}

	public override void DieListener ()
	{
		// This sonic effect is the one MiniDictionary_SATI.DictionaryInfo creates on the SATI
		// panel.
		UI_SonicEffect sonic = GetComponentInChildren<UI_SonicEffect>();
		if(sonic != null)
			sonic.DestroiedSonic();

		MB_Dictionary temp = FindObjectOfType(typeof(MB_Dictionary)) as MB_Dictionary;
		if(temp != null)
		{
			// Clearing this flag on the dictionary list lets it open another detail box.
			temp.PreventDuplicatedFlag = false;
		}
		
		if(Mng_UIMoving.Instance != null)
		{
			Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
		}		
	}
}
