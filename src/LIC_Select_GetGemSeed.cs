/*
 * Fills one gem-pack slot for a store level from 0 to 4. Init stores the level, picks the emblem
 * frame, the base gem count and the first-purchase presentation, then sets the price, wires the
 * button and hides the no-ads badge. Before a level's first purchase the displayed count is
 * doubled and the base count appears separately; after it, a bonus mark is shown instead. Refresh
 * reruns Init with the stored level.
 */
using UnityEngine;

public class LIC_Select_GetGemSeed : MonoBehaviour {
	
	public PackedSprite Ps_Emblem;
	
	public GameObject Go_AddingValueMark;
	
	public GameObject Go_NoAds;
	public GameObject Go_FirstPurchase;
	
	public Transform Tf_BaseItemPos;
	
	public UIButton Btn_Action;
	
	public SpriteText Fnt_Count;
	public SpriteText Fnt_FirstCount;
	public SpriteText Fnt_Price;
	
	//gemPack, seedPack의 각 레벨
	int StoreLevel;
	
	public void Init( int storeLevel )
	{
		StoreLevel = storeLevel;
		
		Ps_Emblem.PlayAnim( StoreLevel );
		
		int count = GetCount();

        //첫구매 했으면
        if ( IsCompleteFirstPurchase() )
		{
            // Level 0 gets no bonus text; GetBonusCount would return -1 for it.
            if( StoreLevel != 0 )
			{
				SpriteText bonusNum = Go_AddingValueMark.GetComponentInChildren<SpriteText>();
				
				if( bonusNum != null )
				{
					int bonusCount = GetBonusCount();
					// A non-positive bonus clears the label, for example at level 4, where 1000 %
					// 500 is 0.
					if( 0 < bonusCount )
					{
						bonusNum.Text = string.Format( "+{0}" , bonusCount );
					}
					else
					{
						bonusNum.Text = string.Empty;
					}
				}
			}
			
			Go_FirstPurchase.SetActive( false );
		}
		else //첫구매 안했으면
		{
			// First purchase not yet made: the base count goes into Fnt_FirstCount and the main
			// count doubles, so level 2 shows 150 and 300.
			Go_AddingValueMark.SetActive( false );
			Tf_BaseItemPos.localPosition = new Vector3( 0 , -15 , -1 );
			Fnt_FirstCount.Text = count.ToString( "N0" );
			count *= 2;
		}
		
		Fnt_Count.Text = count.ToString( "N0" );

		SetPrice();
		BtnSetting();
		RemoveAdIconSetting();
	}

	public void SetPrice()
	{

		Fnt_Price.Text = GetPrice();

	}
	
	public void RemoveAdIconSetting()
	{
		bool isEnableRemoveAds = false;
		
		if( GameData.userinfo.IsPurchaseForAnyItem.get() == 0 )
		{
			isEnableRemoveAds = true;
		}
		
		Go_NoAds.SetActive( false );
	}
	
	public void Refresh()
	{
		Init( StoreLevel );
	}
	
	void BtnSetting()
	{
		// The button target is looked up in the scene on every call. If none is found, the
		// previous target stays.
		MB_Select_GetGemSeed scriptGemSeed = ( GameObject.FindObjectOfType( typeof( MB_Select_GetGemSeed ) ) ) as MB_Select_GetGemSeed;

		if( scriptGemSeed != null )
		{
			Btn_Action.scriptWithMethodToInvoke = scriptGemSeed;
		}
		
		// Levels outside 0 to 4 leave methodToInvoke unchanged.
		switch( StoreLevel )
		{
		case 0:
            Btn_Action.methodToInvoke = "Charge10";
			break;
		case 1:
            Btn_Action.methodToInvoke = "Charge60";
			break;
		case 2:
            Btn_Action.methodToInvoke = "Charge120";
			break;
		case 3:
            Btn_Action.methodToInvoke = "Charge240";
			break;
		case 4:
            Btn_Action.methodToInvoke = "Charge600";
			break;
		}
	}
	
	/// <summary>
	/// Each level has its own purchase flag, and a value above zero means that level was bought at
	/// least once. Unknown levels return false.
	/// </summary>
	bool IsCompleteFirstPurchase()
	{
		bool result = false;
		
		switch( StoreLevel )
		{
		case 0:
			result = GameData.userinfo.IsPurchaseGem0.get() > 0;
			break;
		case 1:
			result = GameData.userinfo.IsPurchaseGem1.get() > 0;
			break;
		case 2:
			result = GameData.userinfo.IsPurchaseGem2.get() > 0;
			break;
		case 3:
			result = GameData.userinfo.IsPurchaseGem3.get() > 0;
			break;
		case 4:
			result = GameData.userinfo.IsPurchaseGem4.get() > 0;
			break;
		}
		
		return result;
	}
	
	/// <summary>
	/// Price string from the store for the level's product. It stays empty for levels outside 0 to
	/// 4.
	/// </summary>
	string GetPrice()
	{
		string price = string.Empty;
		
		switch( StoreLevel )
		{
		case 0:
			price = StoreKitXFruitAttacks.GetProductInfo( StoreItemID.TestGem10 ).Price;
			break;
		case 1:
			price = StoreKitXFruitAttacks.GetProductInfo( StoreItemID.TestGem60 ).Price;
			break;
		case 2:
			price = StoreKitXFruitAttacks.GetProductInfo( StoreItemID.TestGem120 ).Price;
			break;
		case 3:
			price = StoreKitXFruitAttacks.GetProductInfo( StoreItemID.TestGem240 ).Price;
			break;
		case 4:
			price = StoreKitXFruitAttacks.GetProductInfo( StoreItemID.TestGem600 ).Price;
			break;
		}
		
		return price;
	}

	int GetCount()
	{
		int count = 0;
		
		switch( StoreLevel )
		{
		case 0:
			count = 20;
			break;
		case 1:
			count = 60;
			break;
		case 2:
			count = 150;
			break;
		case 3:
			count = 350;
			break;
		case 4:
			count = 1000;
			break;
		}
		
		return count;
	}
	
	/// <summary>
	/// The bonus is the base count modulo ten times the level's step. Level 1 gives 60 % 50 = 10,
	/// level 2 gives 150 % 100 = 50, level 3 gives 350 % 200 = 150 and level 4 gives 1000 % 500 =
	/// 0.
	/// </summary>
	int GetBonusCount()
	{
		if( StoreLevel == 0 )
		{
			return -1;
		}
		
		int bonusCount = 0;
		
		switch( StoreLevel )
		{
		case 1:
			bonusCount = 5;
			break;
		case 2:
			bonusCount = 10;
			break;
		case 3:
			bonusCount = 20;
			break;
		case 4:
			bonusCount = 50;
			break;
		}
		
		return GetCount() % ( bonusCount * 10 );
	}
}
