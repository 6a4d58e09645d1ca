/*
 * Shows the detail card of one owned mini SATI pet, looked up in GameData.pets by its code string.
 * Refresh first resets the widgets through Init, then fills grade frame, damage, passive skill,
 * name, number and level from the first pet whose Code matches. When no pet matches, the card
 * keeps Init's blank state. Set members get a visible set icon and a green name.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class SetMiniSATIInformation : MonoBehaviour 
{
	public SpriteText Fnt_Name;
	public SpriteText Fnt_Number;
	public SpriteText Fnt_Level;	//레벨
	public PackedSprite Ps_Grade;	//등급
	
	public GameObject Go_SetIcon;	//세트효과 아이콘
	
	public SpriteText Fnt_CurrentDamage;	//공격력
	
	public PackedSprite Ps_Skill0;	//스킬0
	public SpriteText Fnt_SkillTitle0;	
	public SpriteText Fnt_Skill0Note;	
	
	private void Init()
	{
		if (Fnt_Name != null)
		{
			Fnt_Name.Text = string.Empty;
		}
		if (Fnt_Number != null)
		{
			Fnt_Number.Text = string.Empty;
		}
		if (Fnt_Level != null)
		{
			Fnt_Level.Text = string.Empty;
		}
		if (Ps_Grade != null)
		{
			Ps_Grade.PlayAnim(0);	//0
		}
		
		if (Ps_Skill0 != null)
		{
			// Frame 0 is the no-skill state, since Refresh plays the passive value plus one.
			Ps_Skill0.PlayAnim(0);	//0
		}
		if (Fnt_CurrentDamage != null)
		{
			Fnt_CurrentDamage.Text = string.Empty;
		}
		
		// The generic passive-skill title is set so a pet without a passive still shows a heading.
		Fnt_SkillTitle0.Text = Localization.instance.Get("UIPassiveSkill");
		if (Fnt_Skill0Note != null)
		{
			Fnt_Skill0Note.Text = string.Empty;
		}
		
	}
	
	public void Refresh(string code)
	{
		Init();
		if (GameData.pets.Count > 0)
		{
			for (int i = 0; i < GameData.pets.Count; ++i)
			{
				Pet data = GameData.pets[i];
				// The loop stops at the first match, so only one pet with a given code is shown.
				if (code.Equals(data.Code) )
				{
					int classIndex = GameData.pets[i].GetClass();	//등급(0~)
					Ps_Grade.PlayAnim(classIndex);
					
					// Damage is shown times 100 and rounded: 0.375 gives 38.
					int currentDamage = Mathf.RoundToInt(GameData.pets[i].GetDamage() * 100);	//공격력
					Fnt_CurrentDamage.Text = currentDamage.ToString();
					
					if (data.Passive != PetPassiveType.None)	//비패시브 항목 있으면 아래 구문 실행
					{
						Ps_Skill0.PlayAnim((int)data.Passive + 1);
						GameData.GetSkillName(data.Passive, data.PassiveLevelType.get(), Fnt_SkillTitle0);
						Fnt_Skill0Note.Text = GameData.GetSkillNote(data.Passive, data.PassiveLevel.get());
					}
					
					StringBuilder NameBuilder = new StringBuilder();
					Fnt_Name.Text = GameData.SetMiniSATIName(data.Type.get());
					if (GameData.IsSetMiniSATI(data.Type.get()))
					{
						int setMiniIndex = 0;
						for (int j = 0; j < CV.SATI_SetMiniSATIType.Length; ++j)
						{
							if (CV.SATI_SetMiniSATIType[j, 0] == data.Type.get())
							{
								setMiniIndex = j;
								break;
							}
							if (CV.SATI_SetMiniSATIType[j, 1] == data.Type.get())
							{
								setMiniIndex = j;
								break;
							}
						}
						
						Go_SetIcon.SetActive(true);
						// The color is set on both branches, so a reused card never keeps the
						// previous pet's color.
						Fnt_Name.Color = new Color(72/255f, 219/255f, 60/255f);
					}
					else
					{
						Go_SetIcon.SetActive(false);
						Fnt_Name.Color = new Color(3/255f, 36/255f, 49/255f);
					}
					
					// The builder is cleared before each format so the number and level strings
					// don't run together; both values are stored zero-based and shown plus one.
					NameBuilder.Remove(0,NameBuilder.Length);
					NameBuilder.AppendFormat(Localization.instance.Get("ShowNumber"), data.Type.get()+1);
					Fnt_Number.Text = NameBuilder.ToString();
					
					NameBuilder.Remove(0,NameBuilder.Length);
					NameBuilder.AppendFormat(Localization.instance.Get("ShowLevel"), data.Level.get()+1);
					Fnt_Level.Text = NameBuilder.ToString();
					break;
				}
			}
		}
	}
	
	
	private void OpenPassiveChange()
	{
	}
}
