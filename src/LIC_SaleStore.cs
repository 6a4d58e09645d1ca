/*
 * Sets up one sale-store offer panel. Init hides every pack group and the hot ribbon, then turns
 * on the group for the given SALESTORE value and fills it. Electric and item packs read their
 * counts and price from rows 0 and 1 of CV.SaleStoreItem. The four limited packages go through
 * Refresh_SATI, which picks a store item ID and lays out the gem, ticket and gold icons depending
 * on whether the player already owns the matching SATI, then calls SetPrice. The action button
 * calls, on the parent script passed to Init, the method whose name each refresh stores.
 */
using UnityEngine;

public class LIC_SaleStore : MonoBehaviour {
	
	public UIButton Btn_Action;
	public UIButton Btn_Block;
	
	public GameObject Go_ElectricPackItems;
	public GameObject Go_ItemPackItems;
	public GameObject Go_SATIPackItems;
	
	public SpriteText Fnt_ElecCount;
	public SpriteText Fnt_ElecGoldCount;
	public SpriteText Fnt_ElecPrice;
	
	public SpriteText Fnt_ItemCount;
	public SpriteText Fnt_ItemGoldCount;
	public SpriteText Fnt_ItemPrice;
	
	public SpriteText Fnt_SATIPrice;
	public SpriteText Fnt_NotSaleSATIPrice;
	
	public PackedSprite Ps_SATIs;
	public GameObject Go_SATIGem;
	public GameObject Go_SATIGold;
	public GameObject Go_SATITicket;
	
	public GameObject Go_NoAds;
	public GameObject Go_HotRibbon;

    /// <summary>
    /// Product looked up by SetPrice. Only Refresh_SATI sets it, so the electric and item packs
    /// leave it as it was.
    /// </summary>
    StoreItemID CurrentStoreItemID;
	
	public void Init( SALESTORE saleStore , MonoBehaviour parentScript )
	{
		// The button invokes methodToInvoke by name on this script. Each Refresh_* below supplies
		// that name.
		Btn_Action.scriptWithMethodToInvoke = parentScript;
		Btn_Block.gameObject.SetActive( false );
		
		// Every group is hidden first so that a panel reused for a different pack shows only the
		// one group turned on in the switch.
		Go_ElectricPackItems.SetActive( false );
		Go_ItemPackItems.SetActive( false );
		Go_SATIPackItems.SetActive( false );
		
		Go_HotRibbon.SetActive( false );
		
		switch( saleStore )
		{
		case SALESTORE.ElectricPack:
			Go_ElectricPackItems.SetActive( true );
			Refresh_Electric();
			break;
		case SALESTORE.ItemPack:
			Go_ItemPackItems.SetActive( true );
			Refresh_Item();
            Go_HotRibbon.SetActive(true);
            break;
		case SALESTORE.SATI4Pack:
			Go_SATIPackItems.SetActive( true );
			// Refresh_SATI takes 3, 4 or 5 for the SATI packs and 0 for gold. These numbers are
			// also the SATI Type values that IsHaveSATI compares against.
			Refresh_SATI( 3 );
			Go_HotRibbon.SetActive( true );
			break;
		case SALESTORE.SATI5Pack:
			Go_SATIPackItems.SetActive( true );
			Refresh_SATI( 4 );
			break;
		case SALESTORE.SATI6Pack:
			Go_SATIPackItems.SetActive( true );
			Refresh_SATI( 5 );
			break;
		case SALESTORE.GoldPack:
			Go_SATIPackItems.SetActive( true );
			Refresh_SATI( 0 );
			break;
		}
		
		// This runs after the refresh, so the Go_NoAds position checks inside Refresh_SATI see the
		// badge's earlier active state. Only the electric and item packs keep the badge as it was.
		if( saleStore != SALESTORE.ElectricPack && saleStore != SALESTORE.ItemPack )
		{
			Go_NoAds.SetActive( false );
		}
	}
	
	void Refresh_Electric()
	{
		// Row 0 of CV.SaleStoreItem holds the electric pack: column 0 is the item count, column 1
		// the gold count and column 2 the price. Counts get N0 digit grouping, so 1500 shows as
		// x1,500 under an English culture.
		Fnt_ElecCount.Text = string.Format( "x{0}" , CV.SaleStoreItem[ 0 , 0 ].ToString( "N0" ) );
		Fnt_ElecGoldCount.Text = string.Format( "x{0}" , CV.SaleStoreItem[ 0 , 1 ].ToString( "N0" ) );
		
		Fnt_ElecPrice.Text = CV.SaleStoreItem[ 0 , 2 ].ToString();
		Btn_Action.methodToInvoke = "BuyElecPackage";
	}
	
	void Refresh_Item()
	{
		// Same column layout as Refresh_Electric, read from row 1.
		Fnt_ItemCount.Text = string.Format( "x{0}" , CV.SaleStoreItem[ 1 , 0 ].ToString( "N0" ) );
		Fnt_ItemGoldCount.Text = string.Format( "x{0}" , CV.SaleStoreItem[ 1 , 1 ].ToString( "N0" ) );

        Fnt_ItemPrice.Text = CV.SaleStoreItem[1, 2].ToString();
		Btn_Action.methodToInvoke = "BuyItemPackage";
	}
	
	/// <summary>
	/// Each branch sets the store item ID, reads the package's purchase flag and names the button
	/// method. Any type other than 3, 4 or 5 falls into the gold package.
	/// </summary>
	void Refresh_SATI(int type )
	{
        CurrentStoreItemID = StoreItemID.None;
		string methodName = string.Empty;
		int isBought = 0;
		if( type == 3 )
		{
            CurrentStoreItemID = StoreItemID.LimitedPackage_SATI4;
            isBought = GameData.userinfo.IsCheckPurchaseLimitedPackage_sati4.get();
			methodName = "ShowLimitedPackage4";
		}
		else if( type == 4 )
		{
            CurrentStoreItemID = StoreItemID.LimitedPackage_SATI5;
            isBought = GameData.userinfo.IsCheckPurchaseLimitedPackage_sati5.get();
			methodName = "ShowLimitedPackage5";
		}
		else if( type == 5 )
		{
            CurrentStoreItemID = StoreItemID.LimitedPackage_SATI6;
            isBought = GameData.userinfo.IsCheckPurchaseLimitedPackage_sati6.get();
			methodName = "ShowLimitedPackage6";
		}
		else
		{
            CurrentStoreItemID = StoreItemID.LimitedPackage_Gold;
            isBought = GameData.userinfo.IsCheckPurchaseLimitedPackage_gold.get();
			methodName = "ShowLimitedPackageGold";
		}
		
		Btn_Action.methodToInvoke = methodName;
		
		// Only the SATI packs show the SATI sprite and the ticket. Gold (type 0) uses the two-icon
		// layout in the else branch.
		if( type > 0 )
		{
			//Sati
			int newType = type-3; //이미지에 따라 0, 1, 2 이므로.
			
			// newType is 0, 1 or 2 for types 3, 4 and 5 and selects the SATI animation. In
			// CV.LimitedPackageItem the same packs use rows newType+1, that is 1 to 3, while row 0
			// belongs to the gold package.
			if( 0 <= newType )
			{
				Ps_SATIs.PlayAnim( newType );
			}

			//Txt 갱신 - 1 for none satipackage , 0 for havesatipackage
			int oneOrZero = 0;
			
			// If the player already owns this SATI, the SATI sprite is hidden, the remaining icons
			// are enlarged and spread out, and oneOrZero selects column 0 of the item table.
			// Otherwise column 1 is used, the SATI stays shown and the icons shrink to 0.75.
			if( IsHaveSATI( type ) )
			{
				Ps_SATIs.gameObject.SetActive( false );
				Go_SATIGem.transform.localScale = Vector3.one * 0.9f;
				Go_SATITicket.transform.localScale = Vector3.one * 0.9f;
				Go_SATIGold.transform.localScale = Vector3.one * 0.9f;
				
				Go_SATIGem.transform.localPosition = new Vector3( -18.2f , 13.8f , 0.1f );
				Go_SATITicket.transform.localPosition = new Vector3( 80 , 3.8f , 0.1f );
				Go_SATIGold.transform.localPosition = new Vector3( 170.6f , 20.4f , 0.1f );
				
				if( Go_NoAds.activeInHierarchy )
				{
					Go_NoAds.transform.localPosition = new Vector3( 113f , 35f , 0.5f );
				}
				
				oneOrZero = 0;
			}
			else
			{
				Go_SATIGem.transform.localScale = Vector3.one * 0.75f;
				Go_SATITicket.transform.localScale = Vector3.one * 0.75f;
				Go_SATIGold.transform.localScale = Vector3.one * 0.75f;
				
				Go_SATIGem.transform.localPosition = new Vector3( -48.9f , 13.8f , 0.1f );
				Go_SATITicket.transform.localPosition = new Vector3( 15.9f , -2.9f , 0.1f );
				Go_SATIGold.transform.localPosition = new Vector3( 87.5f , 16.2f , 0.1f );
				
				if( Go_NoAds.activeInHierarchy )
				{
					Go_NoAds.transform.localPosition = new Vector3( 40.3f , 32.9f , 0.5f );
				}
				
				oneOrZero = 1;
			}
			
			SpriteText gemText = Go_SATIGem.GetComponentInChildren<SpriteText>();
			
			if( gemText != null )
			{
				// The last index of CV.LimitedPackageItem is 0 for gems, 1 for gold and 2 for
				// tickets. For example, the SATI5 pack for a player without that SATI reads
				// [2,1,0] for its gem count.
				gemText.Text = string.Format( "x{0}" , CV.LimitedPackageItem[ newType+1 , oneOrZero , 0 ] );
			}
			
			SpriteText ticketText = Go_SATITicket.GetComponentInChildren<SpriteText>();
			
			if( ticketText != null )
			{
				ticketText.Text = string.Format( "x{0}" , CV.LimitedPackageItem[ newType+1 , oneOrZero , 2 ] );
			}

			
			SpriteText goldText = Go_SATIGold.GetComponentInChildren<SpriteText>();
			
			if( goldText != null )
			{
				goldText.Text = string.Format( "x{0}" , CV.LimitedPackageItem[ newType+1 , oneOrZero , 1 ] );
			}
		}
		else
		{
		
			//Gold
			Ps_SATIs.gameObject.SetActive( false );
			
			//Ticket
			Go_SATITicket.SetActive( false );
			
			Go_SATIGem.transform.localScale = Vector3.one;
			Go_SATIGold.transform.localScale = Vector3.one;
			
			Go_SATIGem.transform.localPosition = new Vector3( -9.2f , 17.7f , 0.1f );
			Go_SATIGold.transform.localPosition = new Vector3( 117.6f , 21f , 0.1f );
			
			if( Go_NoAds.activeInHierarchy )
			{
				Go_NoAds.transform.localPosition = new Vector3( 185 , 21.0f , 0.5f );
			}
			
			SpriteText gemText = Go_SATIGem.GetComponentInChildren<SpriteText>();
			
			if( gemText != null )
			{
				// The gold package always reads column 1 of row 0, since there is no owned SATI to
				// check.
				gemText.Text = string.Format( "x{0}" , CV.LimitedPackageItem[ 0 , 1 , 0 ] );
			}
			
			SpriteText goldText = Go_SATIGold.GetComponentInChildren<SpriteText>();
			
			if( goldText != null )
			{
				goldText.Text = string.Format( "x{0}" , CV.LimitedPackageItem[ 0 , 1 , 1 ] );
			}
		}
        // Called last so that CurrentStoreItemID is already set for this pack.
        SetPrice();
	}
	
	bool IsHaveSATI( int checkType )
	{
		bool result = false;
		
		// Linear scan of the owned SATIs. It returns true on the first entry whose Type equals
		// checkType, and false for an empty list.
		for( int i = 0; i < GameData.satis.Count; ++i )
		{
			if( checkType == GameData.satis[ i ].Type.get() )
			{
				result = true;
				break;
			}
		}
		
		return result;
	}

    public void SetPrice()
    {
        if (CurrentStoreItemID != StoreItemID.None )
        { 
            // The not-sale price label always shows the TestGem240 product's price, whatever the
            // pack. The sale price comes from the current pack's product.
            Fnt_NotSaleSATIPrice.Text = StoreKitXFruitAttacks.GetProductInfo(StoreItemID.TestGem240).Price;
            Fnt_SATIPrice.Text = StoreKitXFruitAttacks.GetProductInfo(CurrentStoreItemID).Price;
        }
    }
}
