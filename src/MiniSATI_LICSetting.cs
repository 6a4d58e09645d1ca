/*
 * Fills one mini SATI list item: the base or evolved sprite by evolve stage, the localized level
 * text and the name.
 */
using UnityEngine;
using System.Text;

public class MiniSATI_LICSetting : MonoBehaviour {

	public PackedSprite Ps_MiniSATI;
	public PackedSprite Ps_Evolve1MiniSATI;
	public SpriteText Fnt_Title;
	public SpriteText Fnt_Level;

	/// <summary>
	/// Only stages 0 and 1 are handled; any other value leaves both sprites unchanged.
	/// </summary>
	public void Setting(int mNumber, int mLevel, int mEvolve)
	{
		//미니 슈니 세팅
		if(mEvolve == 0)
		{
			Ps_MiniSATI.PlayAnim(mNumber);
			Ps_Evolve1MiniSATI.gameObject.SetActive(false);
		}
		else if(mEvolve == 1)
		{
			Ps_MiniSATI.gameObject.SetActive(false);
			Ps_Evolve1MiniSATI.PlayAnim(mNumber);
		}
		
		//점수 레벨 표시
		StringBuilder Sb = new StringBuilder ();
		Sb.AppendFormat (Localization.instance.Get ("ShowLevel_space"), mLevel);
		Fnt_Level.Text = Sb.ToString ();
		
		Fnt_Title.Text = GameData.SetMiniSATIName(mNumber);
	}
}
