/*
 * Fills the mini SATI panel of the dictionary popup: the number, grade and property icons,
 * set-bonus texts, damage texts for the given level, and the pet sprite tinted by whether it was
 * found. It finishes by having the parent MiniBox_Dictionary set the title and note.
 */
using UnityEngine;
using System.Text;

public class MiniDictionary_MiniSATI : MonoBehaviour {

	public PackedSprite Ps_Pets;

	//번호 = 타입 +1
	public SpriteText Fnt_Number;
	public PackedSprite Ps_Grade;
	public PackedSprite Ps_Type;
	public SpriteText Fnt_Type;	//타입 진정한 이름 (열정 등)
	public SpriteText Fnt_80perPower;
	public SpriteText Fnt_100perPower;
	
	//SET IF ICON 세트
	public GameObject Go_SetIcon;
	public SpriteText Fnt_SoloSetEffect;
	public SpriteText Fnt_BothSetEffect;

	//-------------------------------------------------------//

	private void Init()
	{
		Fnt_Type.Text = string.Empty;
		Fnt_80perPower.Text = string.Empty;
		Fnt_100perPower.Text = string.Empty;
		Go_SetIcon.SetActive(false);
	}

	public void DictionaryInfo (int type, bool isFind, int curLevel)
	{
		
		StringBuilder Sb = new StringBuilder();
		// Numbers are one-based, so type 0 is shown as number 1.
		Sb.AppendFormat(Localization.instance.Get("ShowNumber"), type+1);
		Fnt_Number.Text = Sb.ToString();
		
		Sb.Remove(0, Sb.Length);
		
		//class, type
		int classType = GameData.GetClassForType(type);
		int propertiesType = GameData.GetPropertiesForType(type);
		// The property value is appended to "miniSATIType0", so property 2 uses the key
		// "miniSATIType02".
		string name = string.Format("miniSATIType0{0}", propertiesType);
		Fnt_Type.Text = Localization.instance.Get(name);
		Ps_Grade.PlayAnim(classType);
		Ps_Type.PlayAnim(propertiesType);
		
		//효과
		GameObject ST1 = Fnt_BothSetEffect.transform.parent.gameObject;
		if(GameData.IsSetMiniSATI(type))
		{
			//세트 꾸미기
			Go_SetIcon.SetActive(true);
			int setType = 0;
			// Looks for the type in either column of each set row. A match in column 0 picks text
			// key suffix 0 and column 1 picks suffix 1, while the row index picks both texts.
			// setType stays 0 if no row matches.
			for (int i = 0; i < CV.SATI_SetMiniSATIType.Length; i++) {
				if(CV.SATI_SetMiniSATIType[i,0] == type)
				{
					setType = i;
					Fnt_SoloSetEffect.Text = Localization.instance.Get(string.Format("UISATI{0}SetEffect0" , i));
					break;
				}
				else if(CV.SATI_SetMiniSATIType[i,1] == type)
				{
					setType = i;
					Fnt_SoloSetEffect.Text = Localization.instance.Get(string.Format("UISATI{0}SetEffect1" , i));
					break;
				}
			}
			Fnt_BothSetEffect.Text = Localization.instance.Get(string.Format("UISATI{0}SetEffect2", setType));
		}
		else
		{
			// The parent of the both-set text is hidden for pets outside any set.
			ST1.SetActive(false); 
			Go_SetIcon.SetActive(false);		
		}

		//MiniSATI Step1, MiniSATI Step2 Damage
		string[] damageText = GameData.GetPetDamageForDictionary(classType, curLevel);
		Fnt_80perPower.Text = damageText[0];
		Fnt_100perPower.Text = damageText[1];
		
		Ps_Pets.PlayAnim(type);
		
		if(isFind)
		{
			Ps_Pets.Color = Color.white;
		}
		else
		{
			Ps_Pets.Color = Color.black;
		}
		
		MiniBox_Dictionary parent = transform.parent.GetComponent<MiniBox_Dictionary>();
		if(parent != null)
		{
			parent.SetTitle(CV.Dictionary.MINISATI, type, isFind);
			parent.SetNote(CV.Dictionary.MINISATI, type);
		}
	}
}
