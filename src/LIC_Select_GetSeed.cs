/*
 * Fills one seed-pack slot. Init stores the level, routes the button to the scene's
 * MB_Select_GetSeed under a Charge0 to Charge4 method name, writes the count and price from a
 * fixed table and selects the emblem frame.
 */
using UnityEngine;

public class LIC_Select_GetSeed : MonoBehaviour {
	
	public PackedSprite Ps_Emblem;
	public SpriteText Fnt_Count;
	public SpriteText Fnt_Price;
	public UIButton Btn_Action;
	
	//gemPack, seedPack의 각 레벨
	int StoreLevel;
	
	public void Init( int storeLevel )
	{
		StoreLevel = storeLevel;
		
		BtnSetting();
		SetPrice();
		
		Ps_Emblem.PlayAnim( StoreLevel );
	}
	
	void SetPrice()
	{
		int count = 0;
		int price = 0;
		
		// Fixed table per level; for example, level 1 gives 5,500 seeds for a price of 5. Other
		// levels show 0 for both.
		switch( StoreLevel )
		{
		case 0:
			count = 1000;
			price = 1;
			break;
		case 1:
			count = 5500;
			price = 5;
			break;
		case 2:
			count = 11000;
			price = 10;
			break;
		case 3:
			count = 24000;
			price = 20;
			break;
		case 4:
			count = 60000;
			price = 50;
			break;
		}
		
		Fnt_Count.Text = count.ToString( "N0" );
		
		Fnt_Price.Text = price.ToString("N0");
	}
	
	void BtnSetting()
	{
		MB_Select_GetSeed scriptGetSeed = ( GameObject.FindObjectOfType( typeof( MB_Select_GetSeed ) ) ) as MB_Select_GetSeed;
		
		if( scriptGetSeed != null )
		{
			Btn_Action.scriptWithMethodToInvoke = scriptGetSeed;
		}
		
		switch( StoreLevel )
		{
		case 0:
			Btn_Action.methodToInvoke = "Charge0";
			break;
		case 1:
			Btn_Action.methodToInvoke = "Charge1";
			break;
		case 2:
			Btn_Action.methodToInvoke = "Charge2";
			break;
		case 3:
			Btn_Action.methodToInvoke = "Charge3";
			break;
		case 4:
			Btn_Action.methodToInvoke = "Charge4";
			break;
		}
	}
}
