/*
 * Fills the SATI panel of the dictionary popup. It shows the power at the given level, the special
 * and sonic skill icons and names, and the SATI sprite tinted by whether it was found. It then
 * sets the title and note through the parent MiniBox_Dictionary and starts the sonic effect
 * preview.
 */
using UnityEngine;

public class MiniDictionary_SATI : MonoBehaviour {

	public PackedSprite Ps_SATI;

	public SpriteText Fnt_Power;
	
	public PackedSprite Ps_SpecialSkill;
	public SpriteText Fnt_SpecialSkillName;
	
	public PackedSprite Ps_SonicSkill;
	public SpriteText Fnt_SonicSkillName;

	public GameObject Go_WaveBack;

	private GameObject sonic;

	//-------------------------------------------------------//

	private void Init()
	{
		Ps_SpecialSkill.PlayAnim((int)CV.SpecialSkill.Empty);
		Ps_SonicSkill.PlayAnim((int)CV.SonicSkill.Empty);
		
		Fnt_Power.Text = string.Empty;
	}

	public void DictionaryInfo(int type, bool isFind, int curLevel)
	{
		Init();

		float power = CVSATI.GetDefaultDamageSATI(type, curLevel);
		// For example, a power stored as 0.19999 gives 19.999 when multiplied by 100 and truncates
		// to 19, but 100.05 gives 20.009 and shows 20.
		Fnt_Power.Text = ((int)(power * 100.05f)).ToString();	//계산방식 ~ 20.04 + 0.05 995 -> 99.9%내림 될 걸 방지
		
		Ps_SpecialSkill.PlayAnim(type);
		Ps_SonicSkill.PlayAnim(type);
		
		Fnt_SpecialSkillName.Text = SpecialSkillName(type);
		Fnt_SonicSkillName.Text = SonicSkillName(type);



		Ps_SATI.PlayAnim(type);
		
		if(isFind)
		{
			Ps_SATI.Color = Color.white;
		}
		else
		{
			Ps_SATI.Color = Color.black;
		}
		
		MiniBox_Dictionary parent = transform.parent.GetComponent<MiniBox_Dictionary>();
		if(parent != null)
		{
			parent.SetTitle(CV.Dictionary.SATI, type, isFind);
			parent.SetNote(CV.Dictionary.SATI, type);
		}	
		
		UI_SonicEffect sonic = GetComponentInChildren<UI_SonicEffect>();
		// MiniBox_Dictionary.DieListener destroys this effect when the box closes.
		if(sonic != null)
			sonic.Create(type, 0, true);
	}

	private string SpecialSkillName(int type)
	{
		// Skill name keys are built from the type, so type 3 reads "UISATI3SpecialName".
		string name = string.Format("UISATI{0}SpecialName", type);
		string temp = Localization.instance.Get(name);

		return temp;
	}
	private string SonicSkillName(int type)
	{
		string name = string.Format("UISATI{0}SonicName", type);
		string temp = Localization.instance.Get(name);
		
		return temp;
	}
}
