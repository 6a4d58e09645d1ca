/*
 * Fills one furniture row. It shows the matching item group with frame fIndex and turns the other
 * groups off. It then sets two ability bars from Mng_EditHome values and the label text from the
 * CV gold tables, reports those gold values to the open furniture list box, and tints every odd
 * row.
 */
using UnityEngine;

public class LIC_FurnitureInfo : MonoBehaviour 
{
	public GameObject[] FurniutreItems;
	
	// 단백질
	public UIProgressBar PgBar_Ability0;
	// 시간
	public UIProgressBar PgBar_Ability1;
	
	public SpriteText Fnt_Ability0;
	public SpriteText Fnt_Ability1;
	
	public PackedSprite Ps_AbilityIcon0;
	public PackedSprite Ps_AbilityIcon1;
	
	public SpriteText Fnt_Name;
	
	public GameObject Go_Case;
	
	public void Information( int fNum, int fIndex, int ListArrayIndex )
	{
		// Categories above 2 move down one group, so fNum 0, 1 and 2 use groups 0, 1 and 2, fNum 3
		// also uses group 2, and fNum 4 uses group 3.
		int removeIndex = fNum;
		if( fNum > 2 )
			removeIndex--;
		
		for( int i = 0 ; i < FurniutreItems.Length ; i++ )
		{
			if( i == removeIndex )	// activate 시킨다.
			{
				// Every PackedSprite under the chosen group, inactive ones included, plays frame
				// fIndex.
				PackedSprite[] children = FurniutreItems[ i ].GetComponentsInChildren< PackedSprite >( true );
				if( children != null )
				{
					for( int k = 0 ; k < children.Length ; k++ )
					{
						children[k].PlayAnim( fIndex );
					}
				}
				else
				{
					FurniutreItems[i].gameObject.SetActive( false );
				}
			}
			else
			{
				FurniutreItems[i].gameObject.SetActive( false );
			}
		}
		
		// 분당 단백질 획득량
		float value0 = Mng_EditHome.Instance.Ability0( fNum, fIndex ) / 2.93f;
	
		// 지속시간
		float value1 = Mng_EditHome.Instance.Ability1( fNum, fIndex ) / 725f;
		
		PgBar_Ability0.Value = value0;
		PgBar_Ability1.Value = value1;
		
		// 단위시간당 골드량 얻어옴
		float ability0 = 0f;
		float ability1 = 0f;
		
		string tempStr0 = string.Empty;
		string tempStr1 = string.Empty;
		
		// The bar text comes from the CV tables, not from the Mng_EditHome values used for the
		// fill; the per-minute value is shown as "{0}/m".
		ability0 = CV.Furniture_GetGoldPerMinute[ fNum, fIndex ];
		ability1 = CV.Furniture_GetGoldMaxValue[ fNum, fIndex ];
		
		tempStr0 = string.Format( "{0}/m", ability0 );
		tempStr1 = ability1.ToString();
		
		PgBar_Ability0.Text = tempStr0;
		PgBar_Ability1.Text = tempStr1;
		
		Fnt_Ability0.Text = Mng_EditHome.Instance.AbilityName( fNum, 0 );
		Fnt_Ability1.Text = Mng_EditHome.Instance.AbilityName( fNum, 1 );
		
		Mng_EditHome.Instance.AbilityIcon( Ps_AbilityIcon0, fNum );
		Mng_EditHome.Instance.AbilityIcon( Ps_AbilityIcon1, fNum );
		
		Fnt_Name.Text = Mng_EditHome.Instance.Title( fNum, fIndex );
		
		MessageBox_SelectFurnitureList myBox = GameObject.FindObjectOfType( typeof( MessageBox_SelectFurnitureList ) ) as MessageBox_SelectFurnitureList;
		if( myBox != null )
		{
			myBox.AddInformation( ability0, ability1 );
		}
		
		// Only odd ListArrayIndex values give 0 here, so row 1 ((1+1)%2 = 0) is tinted pale green
		// and row 0 keeps its colours.
		int bg = ( ListArrayIndex + 1 ) % 2;
		if( bg == 0 )
		{
			PackedSprite[] colorList = Go_Case.GetComponentsInChildren< PackedSprite >();
			if( colorList != null )
			{
				for( int i = 0 ; i < colorList.Length ; i++ )
				{
					colorList[ i ].Color = new Color( 0.9216f, 1f, 0.9216f );
				}
			}
		}
	}
}
