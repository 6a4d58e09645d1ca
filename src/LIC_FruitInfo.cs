/*
 * Shows a fruit icon and its level label. A missionLevel above 0 uses the hard sprite and hides
 * the normal one; 0 or below does the reverse.
 */
using UnityEngine;
using System.Text;

public class LIC_FruitInfo : MonoBehaviour 
{
	public PackedSprite Ps_Fruits;
	public PackedSprite Ps_Fruits_Hard;
	
	public SpriteText Fnt_Level;
	
	public void Information( int missionLevel, int index, int level )
	{
		PackedSprite fruit = null;
		Vector3 fntPos = Fnt_Level.transform.localPosition;
		if( missionLevel > 0 )
		{
			fruit = Ps_Fruits_Hard;
			Ps_Fruits.gameObject.SetActive( false );
			// The label's z is set one unit in front of the sprite that was just hidden.
			fntPos.z = (Ps_Fruits.transform.localPosition.z - 1f);
		}
		else
		{
			fruit = Ps_Fruits;
			Ps_Fruits_Hard.gameObject.SetActive( false );
			fntPos.z = (Ps_Fruits_Hard.transform.localPosition.z - 1f);
		}
		
		Fnt_Level.transform.localPosition = fntPos;
		
		if( fruit != null )
			fruit.PlayAnim( index );
		
		StringBuilder levelTxt = new StringBuilder();
		levelTxt.AppendFormat( Localization.instance.Get( "ShowLevel_space" ), level );
		Fnt_Level.Text = levelTxt.ToString();
	}
}
