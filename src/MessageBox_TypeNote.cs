/*
 * Popup that explains a play type. Init takes a type number, plays the Ps_Type animation with that
 * index, and fills the title and note from localization keys chosen by Title and Note. Closing
 * plays the quit sound and destroys the box.
 */
using UnityEngine;

public class MessageBox_TypeNote : MessageBoxParent
{
    
	public PackedSprite Ps_Type;
	public SpriteText Fnt_Title;
	public SpriteText Fnt_Note;    

    /// <param name="Type">Type.</param>
    public void Init(int Type)
    {
		// Type is passed straight to PlayAnim as an animation index, so the sprite's animations
		// must follow the same numbering as the switches below.
		Ps_Type.PlayAnim(Type);	
        Fnt_Title.Text = Title(Type);
        Fnt_Note.Text = Note(Type);
        
        Show(this, MessageBoxParent.BoxSize.Short);
        
    }

	private string Title(int Type)
    {
		// Type 3 and any number outside 0–8 match no case, so the result stays empty. Note uses
		// the same case set, and both switches must change together to keep title and note paired.
		string Result = string.Empty;
		
		switch (Type)
		{
			case 0:
			{
				//일반
				Result = Localization.instance.Get("PlayTypeNormalTitle");	
				break;
			}
			case 1:
			{
				// 우주 영웅
				Result = Localization.instance.Get("PlayTypeOceanHeroTitle");	
				break;
			}
			case 2:
			{
				// 해피엔딩
				Result = Localization.instance.Get("PlayTypeSafeReturnTitle");			
				break;
			}
			case 4:
			{
				// 진격
				Result = Localization.instance.Get("PlayTypeRockTheRockTitle");
				break;
			}
			case 5:
			{
				// 찬스
				Result = Localization.instance.Get("PlayTypeLimitedChanceTitle");			
				break;
			}
			case 6:
			{
				// 런 런
				Result = Localization.instance.Get("PlayTypeRunAndRunTitle");			
				break;
			}
			case 7:
			{
				// 보스러시
				Result = Localization.instance.Get("PlayTypeBossTitle");			
				break;
			}
			case 8:
			{
				// 서바이벌
				Result = Localization.instance.Get("PlayTypeSurvivalTitle");			
				break;
			}
		}

		return Result;
	}

	private string Note(int Type)
	{
		string Result = string.Empty;
		
		switch (Type)
		{
			case 0:
			{
				//일반
				Result = Localization.instance.Get("PlayTypeNormalNote");					
				break;
			}
			case 1:
			{
				// 우주 영웅
				Result = Localization.instance.Get("PlayTypeOceanHeroNote");					
				break;
			}
			case 2:
			{
				// 해피엔딩
				Result = Localization.instance.Get("PlayTypeSafeReturnNote");							
				break;
			}
			case 4:
			{
				// 진격
				Result = Localization.instance.Get("PlayTypeRockTheRockNote");					
				break;
			}
			case 5:
			{
				// 찬스
				Result = Localization.instance.Get("PlayTypeLimitedChanceNote");					
				break;
			}
			case 6:
			{
				// 런 런
				Result = Localization.instance.Get("PlayTypeRunAndRunNote");					
				break;
			}
			case 7:
			{
				// 보스러시
				Result = Localization.instance.Get("PlayTypeBossNote");					
				break;
			}
			case 8:
			{
				// 서바이벌
				Result = Localization.instance.Get("PlayTypeSurvivalNote");					
				break;
			}
		}

		return Result;
	}

   
    public override void DieListener()
    {
        // Destroys the box directly, without the Mng_UIMoving scale-down that the state, timer and
        // coupon boxes use.
        FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");
        Destroy(gameObject);
    }           
}
