/*
 * Draws one fusion-lab slot. Init clears it to an empty look, and Setting fills it with a
 * creature's type, grade colour, grade, icon and level.
 */
using UnityEngine;
using System.Text;

public class MB_FusionLab_Setting : MonoBehaviour
{
	public PackedSprite Ps_Back;
	public PackedSprite Ps_Type;
	public PackedSprite Ps_ClassBack;
	public PackedSprite Ps_Grade;
	public SpriteText 	Fnt_Level;
	public PackedSprite Ps_MiniSATI;
	public SpriteText 	Fnt_Note;
	
	public void Init()
	{
		Ps_Type.Color 		= new Color(0, 0, 0, 0);
		
		Ps_Back.PlayAnim(1);
		
		Fnt_Note.Text		= string.Empty;
		
		Ps_ClassBack.Color 	= new Color(0, 0, 0, 0);
		
		Ps_Grade.gameObject.SetActive(false);
		
		Fnt_Level.Text		= string.Empty;
		
		Ps_MiniSATI.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// A negative myNumber returns before Init, so the slot keeps whatever it was showing.
	/// </summary>
	public void Setting(int properties, int grade, int level, int myNumber)
	{
		if(myNumber < 0)
		{
			return;
		}
		
		Init();
		
		Ps_Back.PlayAnim(0);
		
		Ps_Type.Color = Color.white;
		Ps_Type.PlayAnim(properties);
		
		Color gradeColor = Color.white;
		// Grades 0 to 3 tint the class backing; any other grade leaves it white.
		switch(grade)
		{
		case 0:
			gradeColor = new Color(0.8705f, 0.9294f, 0.9451f);
			break;
		case 1:
			gradeColor = new Color(0.6471f, 0.8078f, 0.9922f);
			break;
		case 2:
			gradeColor = new Color(0.9923f, 0.9529f, 0.5137f);
			break;
		case 3:
			gradeColor = new Color(0.9294f, 0.7961f, 0.502f);
			break;
		}
		Ps_ClassBack.Color = gradeColor;
		
		Ps_MiniSATI.gameObject.SetActive(true);

		// Numbers of 10000 or more skip the GameData.pets lookup and use icon frame 2 when
		// properties is 1, otherwise 4. Lower numbers index GameData.pets directly.
		if(myNumber >= 10000)
		{
			if(properties == 1)
			{
				Ps_MiniSATI.PlayAnim(2);
			}
			else
			{
				Ps_MiniSATI.PlayAnim(4);
			}
		}
		else
		{
			Ps_MiniSATI.PlayAnim(GameData.pets[myNumber].Type.get());
		}
		
		
		
		Ps_Grade.gameObject.SetActive(true);		Ps_Grade.PlayAnim(grade);
		
		StringBuilder sbLevel = new StringBuilder();
		// The level is shown one higher, so level 0 reads as 1.
		sbLevel.AppendFormat(Localization.instance.Get("ShowLevel"), level + 1);
		
		Fnt_Level.Text = sbLevel.ToString();
	}
	
	public void FontRestore()
	{
		Fnt_Note.Text = Localization.instance.Get("UIStuff");
	}
}
