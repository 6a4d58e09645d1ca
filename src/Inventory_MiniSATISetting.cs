/*
 * Drives one pet slot in the inventory grid. Init blanks the slot. Setting reads
 * GameData.pets[index] into the sprites and level label, then points Btn_Action at one of this
 * component's callbacks by method name. Refresh updates the level and upgrade price. myIndex,
 * Properties, Grade and Level are set by Setting and read by Refresh and the callbacks, so Setting
 * has to run before a button press. The callbacks store the pet selection in PlayerPrefs or pass
 * the request on to whichever message box is found in the scene.
 */
using UnityEngine;
using System.Text;

public class Inventory_MiniSATISetting : MonoBehaviour
{
	public UIButton Btn_Action;
	public PackedSprite Ps_BackState;
	public PackedSprite Ps_Type;
	public PackedSprite Ps_ClassBack;
	public PackedSprite Ps_MiniSATI;
	public PackedSprite Ps_Grade;
	public SpriteText Fnt_Level;
	public GameObject Go_Upgrade;
	public GameObject Go_Gold;
	public SpriteText Fnt_Price;
	
	[HideInInspector]
	public int	myIndex = -1;	
	/// <summary>
	/// Cached once by Setting; Refresh does not update them, so FusionTargetInfo sends the values
	/// from the last Setting call.
	/// </summary>
	private int Properties = -1;
	private int Grade = -1;
	private int Level = -1;
	
	private int SlotIndex = 0;
	
	void Awake()
	{
		Btn_Action.transform.localPosition = new Vector3(0f,0f,-3f);
	}
	
	public void Init()
	{
		NotBlock();
		
		GameObject parent = transform.parent.gameObject;
		
		// Ps_BackState is taken off its parent while its animation changes, then put under the
		// slot's parent rather than the slot; Setting later moves it back under this transform.
		Ps_BackState.transform.parent = null;
		Ps_BackState.PlayAnim( 1 );
		Ps_BackState.transform.parent = parent.transform;
		
		// Alpha 0 hides these sprites until Setting gives them full alpha again.
		Ps_ClassBack.Color = new Color( 0f, 0f, 0f, 0f );
		Ps_Grade.Color = new Color( 0f, 0f, 0f, 0f );
		Ps_MiniSATI.Color = new Color( 0f, 0f, 0f, 0f );
		
		Ps_Type.gameObject.SetActive( false );
		if (Go_Upgrade != null)
			Go_Upgrade.SetActive( false );
		
		// Only a button not already aimed at the scene's MessageBox_Inventory loses its label and
		// callback; a button wired to that box keeps both.
		if( Btn_Action.scriptWithMethodToInvoke != ( GameObject.FindObjectOfType( typeof( MessageBox_Inventory ) ) as MessageBox_Inventory ) )
		{
			Fnt_Level.Text = string.Empty;
			Btn_Action.methodToInvoke = string.Empty;
		}
	}
	
	public void Setting( int index, string baseBtnFunction, bool isBlock )
	{
		myIndex = index;
		// index must be a valid position in GameData.pets, because every later read uses it
		// without a check.
		Properties = GameData.pets[index].GetProperties();
		Grade = GameData.pets[index].GetClass();
		Level = GameData.pets[index].Level.Get();
		
		// select mode 일때의 값 세팅
		Btn_Action.scriptWithMethodToInvoke = this;
		// The button calls this name on this component, so it has to match a callback below, such
		// as "SelectActive" or "Inventory_Upgrade".
		Btn_Action.methodToInvoke = baseBtnFunction;
		
		// The upgrade list is never dimmed, even when isBlock is true.
		if( isBlock == true && !baseBtnFunction.Equals( "Inventory_Upgrade" ) )
		{
			IsBlock();
		}
		else
		{
			NotBlock();
		}

		Ps_Type.gameObject.SetActive( true );
		
		Color gradeColor = Color.white;
		// Grades 0 to 3 each get a fixed tint for the class background; any other grade leaves it
		// white.
		switch( Grade )
		{
			case 0:
			gradeColor = new Color( 0.8705f, 0.9294f, 0.9451f );
			break;
			case 1:
			gradeColor = new Color( 0.6471f, 0.8078f, 0.9922f );
			break;
			case 2:
			gradeColor = new Color( 0.9923f, 0.9529f, 0.5137f );
			break;
			case 3:
			gradeColor = new Color( 0.9294f, 0.7961f, 0.502f );
			break;
		}
		
		Ps_ClassBack.Color = gradeColor;
		
		// The four sprites are detached before PlayAnim and reattached to this slot afterwards,
		// the same pattern used in Init.
		Ps_BackState.transform.parent = null;
		Ps_MiniSATI.transform.parent = null;
		Ps_Grade.transform.parent = null;
		Ps_Type.transform.parent = null;
		
		Ps_BackState.PlayAnim( 0 );
		
		Ps_MiniSATI.Color = new Color( 1f, 1f, 1f, 1f );
		// The pet's Type value selects the portrait animation.
		Ps_MiniSATI.PlayAnim( GameData.pets[ index ].Type.Get() );
		
		Ps_Grade.Color = new Color( 1f, 1f, 1f, 1f );
		Ps_Grade.PlayAnim( Grade );
		
		Ps_Type.PlayAnim( Properties );
		
		Ps_BackState.transform.parent = transform;
		Ps_MiniSATI.transform.parent = transform;
		Ps_Grade.transform.parent = transform;
		Ps_Type.transform.parent = transform;
		
		// 버튼에 따른 가격 세팅
		if( baseBtnFunction.Equals( "Inventory_Upgrade" ) )
		{
			if (Go_Upgrade != null)
				Go_Upgrade.SetActive( true );
			
			Refresh();
		}
		
		StringBuilder levelTxt = new StringBuilder();
		// Stored levels are zero-based, so a pet at level 0 shows as level 1 through the
		// "ShowLevel" format.
		levelTxt.AppendFormat( Localization.instance.Get( "ShowLevel" ), (Level + 1) );
		
		Fnt_Level.Text = levelTxt.ToString();
	}
	
	public void Refresh()
	{
		// Refresh reads the pet again instead of using the cached Level, so the label shows the
		// new value right after an upgrade.
		Pet pet = GameData.pets[myIndex];
		if( pet == null )
			return;
		
		StringBuilder levelTxt = new StringBuilder();
		levelTxt.AppendFormat( Localization.instance.Get( "ShowLevel" ), (pet.Level.Get() + 1) );
		Fnt_Level.Text = levelTxt.ToString();
		
		if( Fnt_Price != null && Go_Gold != null )
		{
			// Levels 0 to 3 show the gold icon and the price at x 11.6. Level 4 and above hides
			// the icon, centres the text at x 0 and shows "BtnMaxLevel"; for example level 3 shows
			// a price and level 4 shows the max text.
			if( pet.Level.Get() < 4 )
			{
				Go_Gold.SetActive( true );
				Fnt_Price.transform.localPosition = new Vector3( 11.6f, 2f, -0.1f );
				Fnt_Price.Text = Mng_Price.MiniSATIPrice( myIndex, pet.GetClass() );
			}
			else
			{
				Go_Gold.SetActive( false );
				Fnt_Price.transform.localPosition = new Vector3( 0f, 2f, -0.1f );
				Fnt_Price.Text = Localization.instance.Get( "BtnMaxLevel" );
			}
		}
	}
	
	// only buy slot
	public void SettingBuySlot( MonoBehaviour script, string function )
	{
		// Used instead of Setting for the buy-slot entry: the button calls a method on another
		// script and the label is centred.
		Btn_Action.scriptWithMethodToInvoke = script;
		Btn_Action.methodToInvoke = function;
		
		Fnt_Level.transform.localPosition = new Vector3( 0f, 0f, -0.5f );
		Fnt_Level.Anchor = SpriteText.Anchor_Pos.Middle_Center;
		Fnt_Level.Text = Localization.instance.Get( "BuySlotEnter" );
	}
	
	void NotBlock()
	{
		// A fully transparent button overlay with opaque grade and text is the normal look;
		// IsBlock dims the slot with a 0.6-alpha dark overlay and faded grade and text.
		Btn_Action.Color = new Color( 0f, 0f, 0f, 0f );
		if( Ps_Grade != null ) Ps_Grade.Color = new Color( 1f, 1f, 1f, 1f );
		Fnt_Level.Color = new Color( 1f, 1f, 1f, 1f );
	}
	
	void IsBlock()
	{
		Btn_Action.Color = new Color( 0f, 0f, 0f, 0.6f );
		if( Ps_Grade != null ) Ps_Grade.Color = new Color( 0.4f, 0.4f, 0.4f, 0.6f );
		Fnt_Level.Color = new Color( 1f, 1f, 1f, 0.6f );
	}
	
	#region CallBack

	/// <summary>
	/// The open inventory box's currentSlotIndex picks the PlayerPrefs key. The update flag is
	/// raised only when the stored value changes. Because the stored value defaults to 0, choosing
	/// pet 0 when nothing has been saved raises no flag.
	/// </summary>
	void SelectActive()
	{
		FrequencyFunction.OneShotAudio( "Sounds/UI/button_setup" );
		
		MessageBox_Inventory messageBox = GameObject.FindObjectOfType( typeof( MessageBox_Inventory ) ) as MessageBox_Inventory;
		if( messageBox != null )
		{
			bool updateFlag = false;
			switch( messageBox.currentSlotIndex.Get() )
			{
				case 0:
				if( PlayerPrefs.GetInt( "Selected_Pet0", 0 ) != myIndex )
				{
					updateFlag = true;
				}
	
				PlayerPrefs.SetInt( "Selected_Pet0", myIndex );
				break;
	
				case 1:
				if( PlayerPrefs.GetInt( "Selected_Pet1", 0 ) != myIndex )
				{
					updateFlag = true;
				}
				
				PlayerPrefs.SetInt( "Selected_Pet1", myIndex );
				break;
			}
	
			FADebug.Log( "Pet Select Complete : " + PlayerPrefs.GetInt( "Selected_Pet0", -1 ) );
			FADebug.Log( updateFlag );
			if( updateFlag == true )
				messageBox.SetOnUpdateFlag();
	
			// The box is closed whenever it is found, even if the slot index was neither 0 nor 1
			// and nothing was saved.
			messageBox.ForceOff();
		}
	}
	
	/// <summary>
	/// Only a successful PetUpgrade refreshes the inventory box, this slot and the SATI box; a
	/// failure or a missing upgrade manager changes nothing.
	/// </summary>
	void Inventory_Upgrade()
	{
		if( myIndex >= 0 )
		{
			bool result = false;
			if( Mng_Upgrade.Instance != null )
				result = Mng_Upgrade.Instance.PetUpgrade( gameObject, myIndex );
			
			if( result )
			{
				MessageBox_Inventory box = ( GameObject.FindObjectOfType( typeof( MessageBox_Inventory ) ) as MessageBox_Inventory );
				if( box != null )
					box.PurchaseRefresh();
				
				Refresh();
				
				MessageBox_SATI_MINISATI box2 = GameObject.FindObjectOfType( typeof( MessageBox_SATI_MINISATI ) ) as MessageBox_SATI_MINISATI;
				if( box2 != null )
				{
					box2.OnUpdateFlag();
				}
			}
		}
	}
	
	private void Ready_Select()
	{
		FrequencyFunction.OneShotAudio( "Sounds/UI/button_setup" );
		
		Pet pet = GameData.pets[ myIndex ];
		// The index stored comes from GameData.GetMiniSATIIndex on the pet's Code, not from
		// myIndex.
		int newSelectIndex = GameData.GetMiniSATIIndex( pet.Code );

		if( MiniBox_MiniSATI.instance != null )
		{
			// The same pet is never kept in both slots: if the other slot already holds
			// newSelectIndex, that slot is reset to -1 before this one is written.
			if( MiniBox_MiniSATI.instance.SlotIndex.Get() == 0 )
			{
				// 셋팅하고자 하는 인덱스의 다른 슬롯이 해당 인덱스면, 다른곳을 -1로 초기화.
				if( GameData.GetSelectedPetIndex( 1 ) == newSelectIndex )
				{
					PlayerPrefs.SetInt( "Selected_Pet1", -1 );
				}
				
				PlayerPrefs.SetInt( "Selected_Pet0", newSelectIndex );
				
				if( UI_SetReady_SATIMiniSATI.Instance != null )
					UI_SetReady_SATIMiniSATI.Instance.ViewSetting_MiniSATI();
			}
			else if( MiniBox_MiniSATI.instance.SlotIndex.Get() == 1 )
			{
				// 셋팅하고자 하는 인덱스의 다른 슬롯이 해당 인덱스면, 다른곳을 -1로 초기화.
				if( GameData.GetSelectedPetIndex( 0 ) == newSelectIndex )
				{
					PlayerPrefs.SetInt( "Selected_Pet0", -1 );
				}
				
				PlayerPrefs.SetInt( "Selected_Pet1", newSelectIndex );
				
				if( UI_SetReady_SATIMiniSATI.Instance != null )
					UI_SetReady_SATIMiniSATI.Instance.ViewSetting_MiniSATI2();
			}
			
			// The mini box is closed after either branch, and also when its slot index is neither
			// 0 nor 1.
			MiniBox_MiniSATI.instance.Die();
		}
		else
		{
			// With no mini box open, the choice always goes to slot 0.
			PlayerPrefs.SetInt( "Selected_Pet0", GameData.GetMiniSATIIndex( pet.Code ) );
			
			if( UI_SetReady_SATIMiniSATI.Instance != null )
				UI_SetReady_SATIMiniSATI.Instance.ViewSetting_MiniSATI();
		}
	}
	
	private void MaxGrade()
	{
		// These notice callbacks play a click and open a Yes box with one localized message;
		// nothing opens if the message box manager is absent.
		FrequencyFunction.OneShotAudio( "Sounds/UI/Main/button_click" );
		if( Mng_MessageBox.instance != null )
			Mng_MessageBox.instance.CreateMessageBox_Yes( new Vector3( 0f, 0f, -95f ), Localization.instance.Get( "MaxGradeMiniSATI" ) );
	}
	
	private void LevelShortage()
	{
		FrequencyFunction.OneShotAudio( "Sounds/UI/Main/button_click" );
		if( Mng_MessageBox.instance != null )
			Mng_MessageBox.instance.CreateMessageBox_Yes( new Vector3( 0f, 0f, -95f ), Localization.instance.Get( "UIPetLevelShortage" ) );
	}
	
	private void IsSelected()
	{
		FrequencyFunction.OneShotAudio( "Sounds/UI/Main/button_click" );
		if( Mng_MessageBox.instance != null )
			Mng_MessageBox.instance.CreateMessageBox_Yes( new Vector3( 0f, 0f, -95f ), Localization.instance.Get( "IsSelectedMiniSATI" ) );
	}
	
	private void IsNotMaxLevel()
	{
		FrequencyFunction.OneShotAudio( "Sounds/UI/Main/button_click" );
		if( Mng_MessageBox.instance != null )
			Mng_MessageBox.instance.CreateMessageBox_Yes( new Vector3( 0f, 0f, -95f ), Localization.instance.Get( "InNotEvoveMiniSATI" ) );
	}
	
	private void FusionTargetInfo()
	{
		FrequencyFunction.OneShotAudio( "Sounds/UI/button_setup" );
		
		MessageBox_Inventory messageBox = GameObject.FindObjectOfType( typeof( MessageBox_Inventory ) ) as MessageBox_Inventory;
		if( messageBox != null )
		{
			// Sends the grade and level cached at Setting time, not values read again from
			// GameData.
			messageBox.EvolutionCallBackEnd( Properties, Grade, Level, myIndex );
		}
	}
	
	private void SellInformation()
	{
		FrequencyFunction.OneShotAudio( "Sounds/UI/Main/Dictionary_ClickIcon" );
		if( Mng_MessageBox.instance != null )
			Mng_MessageBox.instance.CreateMessageBox_MiniSATIInfo( new Vector3( 0f, 0f, -85f ), myIndex );
	}
	
	private void OpenGoldChargingPage()
	{
		MessageBox_Inventory messageBox = GameObject.FindObjectOfType( typeof( MessageBox_Inventory ) ) as MessageBox_Inventory;
		if( Mng_MessageBox.instance != null )
			Mng_MessageBox.instance.CreateMessageBox_Select( new Vector3( 0f, 0f, -85f ), 2, messageBox.gameObject );
	}
	
	private void OpenCashChargingPage()
	{
		MessageBox_Inventory messageBox = GameObject.FindObjectOfType( typeof( MessageBox_Inventory ) ) as MessageBox_Inventory;
		if( Mng_MessageBox.instance != null )
			Mng_MessageBox.instance.CreateMessageBox_Select( new Vector3( 0f, 0f, -85f ), 3, messageBox.gameObject );
	}
	
	#region 인벤토리 뽑기 창 버튼 액션
	
	/// <summary>
	/// Btn0Action through Btn5Action search up the parents for the pickup result box and map button
	/// n to ShowInformation(6 - n), so Btn0 passes 6 and Btn5 passes 1.
	/// </summary>
	private void Btn0Action()
	{
		MessageBox_PickupContinueResult messageBoxScript = GetComponentInParent<MessageBox_PickupContinueResult>();
		if (messageBoxScript != null)
		{
			messageBoxScript.ShowInformation( 6 );
		}
	}
	
	private void Btn1Action()
	{
		MessageBox_PickupContinueResult messageBoxScript = GetComponentInParent<MessageBox_PickupContinueResult>();
		if (messageBoxScript != null)
		{
			messageBoxScript.ShowInformation( 5 );
		}
	}
	
	private void Btn2Action()
	{
		MessageBox_PickupContinueResult messageBoxScript = GetComponentInParent<MessageBox_PickupContinueResult>();
		if (messageBoxScript != null)
		{
			messageBoxScript.ShowInformation( 4 );
		}
	}
	
	private void Btn3Action()
	{
		MessageBox_PickupContinueResult messageBoxScript = GetComponentInParent<MessageBox_PickupContinueResult>();
		if (messageBoxScript != null)
		{
			messageBoxScript.ShowInformation( 3 );
		}
	}
	
	private void Btn4Action()
	{
		MessageBox_PickupContinueResult messageBoxScript = GetComponentInParent<MessageBox_PickupContinueResult>();
		if (messageBoxScript != null)
		{
			messageBoxScript.ShowInformation( 2 );
		}
	}
	
	private void Btn5Action()
	{
		MessageBox_PickupContinueResult messageBoxScript = GetComponentInParent<MessageBox_PickupContinueResult>();
		if (messageBoxScript != null)
		{
			messageBoxScript.ShowInformation( 1 );
		}
	}
	
	#endregion

	#endregion
}
