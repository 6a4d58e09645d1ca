/*
 * Fills one leaderboard row with a medal, name, score and picture, for either a player entry or a
 * bot entry.
 */
using UnityEngine;

public class LIC_RankInfo : MonoBehaviour 
{
	public PackedSprite Ps_Image;
	public PackedSprite Ps_Medal;	// rank
	public SpriteText Fnt_Name;
	public SpriteText Fnt_Score;
	
	public void Information( int rank, int score, string id, string name, bool HidePicture )
	{
		// Information receives a one-based rank and converts it to zero-based; BotInformation
		// passes its rank to Rank unchanged.
		Rank( rank - 1 );
		
		// An empty name leaves whatever text the label already has.
		if( !string.Equals( name, string.Empty ) )
		{
			Fnt_Name.Text = name;
		}
		
		// "N0" adds digit grouping and no decimals, so 12345 shows as "12,345" in an English
		// culture.
		Fnt_Score.Text = score.ToString( "N0" );
		
		// Frame 0 is shown first; when HidePicture is false, SetImage is given the id to load a
		// 70x70 picture.
		Ps_Image.PlayAnim( 0 );
		if( HidePicture == false )
			Android_Facebook.Instance.SetImage( Ps_Image, id, 70, 70 );
	}
	
	public void BotInformation( int rank, int score, string name )
	{
		Rank( rank );
		Fnt_Score.Text = score.ToString( "N0" );
		
		int animIndex = -1;
		// Bot names "0" to "4" map to frames 0 to 4 and the text keys UIBot1 to UIBot5. "MyBMK"
		// uses frame 5 and shows the player's name and picture only when both the server and
		// Facebook logins are active; otherwise it shows "Me!". Any other name is shown as given
		// and no frame is chosen.
		switch( name )
		{
			// 거주민
			case "0":
			animIndex = 0;
			name = Localization.instance.Get( "UIBot1" );
			break;
			case "1":
			animIndex = 1;
			name = Localization.instance.Get( "UIBot2" );
			break;
			case "2":
			animIndex = 2;
			name = Localization.instance.Get( "UIBot3" );
			break;
			case "3":
			animIndex = 3;
			name = Localization.instance.Get( "UIBot4" );
			break;
			case "4":
			animIndex = 4;
			name = Localization.instance.Get( "UIBot5" );
			break;
			case "MyBMK":
			animIndex = 5;
			// singleTon을 통한 이름
			if (Mng_Server.Instance.OnLogin == false || Android_Facebook.Instance.FB_IsLogin() == false)
			{
				name = "Me!";
			}
			else
			{
				name = Mng_Server.Instance.UserName;
				Android_Facebook.Instance.SetImage( Ps_Image, Mng_Server.Instance.UserID, 128, 128 );
			}
			break;
		}
		
		// Plays the chosen frame only if Ps_Image has that many animations.
		if( animIndex >= 0 && animIndex < Ps_Image.animations.Length  )
			Ps_Image.PlayAnim( animIndex );
		
		Fnt_Name.Text = name;
	}
	
	private void Rank( int index )
	{
		// Indices 0 to 2 get their own medal frames and anything above 2 gets frame 3; a negative
		// index plays no frame. For example, index 4 plays frame 3 and its label shows "5".
		switch( index )
		{
			case 0:
			case 1:
			case 2:
			Ps_Medal.PlayAnim( index );
			break;
		}
		
		if( index > 2 )
		{
			Ps_Medal.PlayAnim( 3 );
		}
		
		// The first SpriteText under the medal, inactive ones included, holds the displayed rank.
		SpriteText[] list = Ps_Medal.GetComponentsInChildren< SpriteText >( true );
		if( list[0] != null )
		{
			list[0].Text = ( index + 1 ).ToString();
		}
	}
}
