/*
 * Shows one passive skill: the icon frame is the passive index plus one, the name is looked up at
 * class 3, and the note comes from GameData.GetSkillNoteMore.
 */
using UnityEngine;

public class LIC_PassiveInfo : MonoBehaviour 
{
	public PackedSprite Ps_Icon;
	
	public SpriteText Fnt_Name;
	public SpriteText Fnt_Note;
	
	public void Information( int index )
	{
		Ps_Icon.PlayAnim( index + 1 );
		GameData.GetSkillName( (PetPassiveType)index, 3, Fnt_Name );	// 3클래스 기준으로 가져옴.
		
		string note = GameData.GetSkillNoteMore( (PetPassiveType)index );
		Fnt_Note.Text = note;
	}
}
