/*
 * Fills one cube reward slot from a drop type and a cube level of 0 to 2. Init first hides the
 * optional overlays. A switch then picks an icon name, label texts from Localization and CV
 * tables, label colors, and the rare or jackpot marks. SetOnImage activates only the child
 * PackedSprite under Images whose name matches the icon, and for coupon and furniture drops
 * SetImageAnimNum then sets that sprite's animation index.
 */
using UnityEngine;

public class CubeRewardItem : MonoBehaviour
{
	public GameObject Images;
	public PackedSprite Ps_GoldCash;
	public GameObject Go_RareMark;
	public PackedSprite Ps_FurnitureIcon;
	public GameObject Go_JackpotTitle;

	public SpriteText Fnt_0;
	public SpriteText Fnt_1;

	/// <summary>
	/// Expects cubeLevel in 0 to 2; any other value leaves the level-dependent texts untouched and
	/// nCash at 0. A state matched by no case keeps strIconName empty, so SetOnImage changes
	/// nothing.
	/// </summary>
	public void Init( CV.CUBEDROPITEM state, int cubeLevel )
	{
		// Reset the overlays so a slot reused for another drop keeps none from an earlier call;
		// the cases below switch back on only the ones they need.
		Ps_GoldCash.gameObject.SetActive(false);
		Ps_FurnitureIcon.gameObject.SetActive(false);
		Go_RareMark.SetActive(false);
		Go_JackpotTitle.SetActive(false);

		string strIconName = string.Empty;
		int furnitureLevel = 0;
		int nCash = 0;

		Color solidRed = new Color(0.9333f, 0.2627f, 0.1961f);
		Color textNavy = new Color(0.0314f, 0.1176f, 0.302f);
		Color textBlack = Color.black;

		switch( state )
		{
			case CV.CUBEDROPITEM.GEMSEEDJACKPOT:
				strIconName = "Jackpot";
				Go_JackpotTitle.SetActive(true);
				Ps_GoldCash.gameObject.SetActive(true);
				Ps_GoldCash.PlayAnim(1);
				// Only level 2 writes text here; levels 0 and 1 keep whatever both labels held
				// before, though the colors below are still set.
				switch( cubeLevel )
				{
					case 0:
						break;
					case 1:
						break;
					case 2:
						Fnt_0.Text = CV.GoldJackpot.ToString("N0");
						Fnt_1.Text = Localization.instance.Get( "UIGemSeed" );
						break;
				}
				Fnt_0.Color = solidRed;
				Fnt_1.Color = textNavy;
				break;
			case CV.CUBEDROPITEM.SEEDJACKPOT:
				strIconName = "Jackpot";
				Go_JackpotTitle.SetActive(true);
				Ps_GoldCash.gameObject.SetActive(true);
				Ps_GoldCash.PlayAnim(0);
				// The reverse of the gem jackpot: levels 0 and 1 show the bronze and silver
				// jackpot amounts, and level 2 writes no text.
				switch( cubeLevel )
				{
					case 0:
						Fnt_0.Text = CV.BronzeJackpot.ToString("N0");
						Fnt_1.Text = Localization.instance.Get( "UIGoldenSeed" );
						break;
					case 1:
						Fnt_0.Text = CV.SilverJackpot.ToString("N0");
						Fnt_1.Text = Localization.instance.Get( "UIGoldenSeed" );
						break;
					case 2:
						break;
				}
				Fnt_0.Color = solidRed;
				Fnt_1.Color = textNavy;
				break;
			case CV.CUBEDROPITEM.ELECTROCITY:
				strIconName = "Electrocity";
				// 전기 종류 상관없이 최대로 표시
				Fnt_0.Text = string.Format( Localization.instance.Get( "UIUpto" ), CV.BronzeElecs[CV.BronzeElecs.Length-1] );
				Fnt_1.Text = Localization.instance.Get( "UIBatteries" );
				Fnt_0.Color = textNavy;
				Fnt_1.Color = textNavy;
				break;
			case CV.CUBEDROPITEM.FURNITURE:
				strIconName = "Furniture";
				// The cube level doubles as the furniture tier; it picks the icon frame here and
				// again through SetImageAnimNum after SetOnImage.
				furnitureLevel = cubeLevel;
				Ps_FurnitureIcon.gameObject.SetActive(true);
				Ps_FurnitureIcon.PlayAnim(furnitureLevel);
				switch( cubeLevel )
				{
					case 0:
						Go_RareMark.SetActive(true);
						Fnt_0.Text = Localization.instance.Get( "UIFurnitureEthnic" );
						break;
					case 1:
						Go_RareMark.SetActive(true);
						Fnt_0.Text = Localization.instance.Get( "UIFurnitureProvence" );
						break;
					case 2:
						Fnt_0.Text = Localization.instance.Get( "UIFurnitureModern" );
						break;
				}
				Fnt_1.Text = Localization.instance.Get( "UIFurniture" );
				Fnt_0.Color = textBlack;
				Fnt_1.Color = textNavy;
				break;
			case CV.CUBEDROPITEM.GEMSEED:
				strIconName = "Cash";
				Go_RareMark.SetActive(true);
				switch( cubeLevel )
				{
					// Length-1 takes each table's last entry; an empty table would throw
					// IndexOutOfRangeException.
					case 0:	nCash = CV.BronzeCashs[CV.BronzeCashs.Length-1]; break;
					case 1:	nCash = CV.SilverCashs[CV.SilverCashs.Length-1]; break;
					case 2:	nCash = CV.GoldCashs[CV.GoldCashs.Length-1]; break;
				}
				Fnt_0.Text = string.Format( Localization.instance.Get( "UIUpto" ), nCash );
				Fnt_1.Text = Localization.instance.Get( "UIGemSeed" );
				Fnt_0.Color = textBlack;
				Fnt_1.Color = textNavy;
				break;
			case CV.CUBEDROPITEM.SEED:
				strIconName = "Gold";
				switch( cubeLevel )
				{
					case 0:	nCash = CV.BronzeGolds[CV.BronzeGolds.Length-1]; break;
					case 1:	nCash = CV.SilverGolds[CV.SilverGolds.Length-1]; break;
					case 2:	nCash = CV.GoldGolds[CV.GoldGolds.Length-1]; break;
				}
				// The shown figure is 1.2 times the table's last entry, truncated to int: a last
				// entry of 999 gives 1198.8 and shows 1198.
				Fnt_0.Text = string.Format( Localization.instance.Get( "UIUpto" ), (int)(nCash * 1.2f) );
				Fnt_1.Text = Localization.instance.Get( "UIGoldenSeed" );
				Fnt_0.Color = textBlack;
				Fnt_1.Color = textNavy;
				break;
			case CV.CUBEDROPITEM.GOLDCAT0:
				strIconName = "Cat0";
				Fnt_0.Text = Localization.instance.Get( "CAT3" );
				Fnt_1.Text = Localization.instance.Get( "UICubeCat" );
				Fnt_0.Color = textNavy;
				Fnt_1.Color = textNavy;
				break;
			case CV.CUBEDROPITEM.GOLDCAT1:
				strIconName = "Cat1";
				Go_RareMark.SetActive(true);
				Fnt_0.Text = Localization.instance.Get( "CAT6" );
				Fnt_1.Text = Localization.instance.Get( "UICubeCat" );
				Fnt_0.Color = textNavy;
				Fnt_1.Color = textNavy;
				break;
			case CV.CUBEDROPITEM.NORMALCUPON:
				strIconName = "Cupon";
				Go_RareMark.SetActive(true);
				// Coupons reuse furnitureLevel as the animation index, 0 for normal and 1 for
				// rare.
				furnitureLevel = 0;
				Fnt_0.Text = Localization.instance.Get( "UINormal" );
				Fnt_1.Text = Localization.instance.Get( "UIMinimaker" );
				Fnt_0.Color = textNavy;
				Fnt_1.Color = textNavy;
				break;
			case CV.CUBEDROPITEM.RARECUPON:
				strIconName = "Cupon";
				Go_RareMark.SetActive(true);
				furnitureLevel = 1;
				Fnt_0.Text = Localization.instance.Get( "UIRare" );
				Fnt_1.Text = Localization.instance.Get( "UIMinimaker" );
				Fnt_0.Color = textNavy;
				Fnt_1.Color = textNavy;
				break;
			case CV.CUBEDROPITEM.ITEM:
				strIconName = "Items";
				switch( cubeLevel )
				{
					case 0:	nCash = 1; break;
					case 1:	nCash = 3; break;
					case 2:	nCash = 6; break;
				}
				Fnt_0.Text = string.Format( Localization.instance.Get( "UIUpto" ), nCash );
				Fnt_1.Text = Localization.instance.Get( "UIPowerItem" );
				Fnt_0.Color = textBlack;
				Fnt_1.Color = textNavy;
				break;
			case CV.CUBEDROPITEM.SATIPIECE:
				strIconName = "Piece";
				Go_RareMark.SetActive( true );
				Fnt_0.Text = Localization.instance.Get( "UIBlueprintPiece" );
				Fnt_1.Text = string.Format( Localization.instance.Get( "UIPiece" ), 1 );
				Fnt_0.Color = textBlack;
				Fnt_1.Color = textNavy;
				break;
		}


		SetOnImage( strIconName );

		// Runs after SetOnImage because SetImageAnimNum takes the first active PackedSprite, which
		// by then should be the one just switched on.
		switch( state )
		{
			case CV.CUBEDROPITEM.RARECUPON:
			case CV.CUBEDROPITEM.FURNITURE:
			case CV.CUBEDROPITEM.NORMALCUPON:
				SetImageAnimNum( furnitureLevel );
				break;
		}
	}


	/// <summary>
	/// A null or empty name returns without touching any image. Passing true includes inactive
	/// sprites, so a hidden image can be found and shown; every other PackedSprite under Images,
	/// including one on Images itself, is deactivated.
	/// </summary>
	void SetOnImage( string ImageName )
	{
		if( !string.IsNullOrEmpty(ImageName) ) {
			var imageObjects = Images.GetComponentsInChildren<PackedSprite>( true );
			for( int i=0; i<imageObjects.Length; i++ )
			{	
				if( imageObjects[i].name.Equals(ImageName) )
				{
					imageObjects[i].gameObject.SetActive(true);
				}
				else
				{
					imageObjects[i].gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Without the include-inactive flag this skips inactive objects and checks Images itself
	/// first, so it returns the first active PackedSprite; if none is active, nothing plays.
	/// </summary>
	void SetImageAnimNum( int level )
	{
		var packedSprite = Images.GetComponentInChildren<PackedSprite>();
		if ( packedSprite != null )
		{
			packedSprite.PlayAnim( level );
		}
	}
}
