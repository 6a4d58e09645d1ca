/*
 * Fills the shared MinisatiState box for selling one creature. Fixed localized texts are set
 * first, then Refresh shows that creature's name, grade, level, sell price and Spine model.
 */
using UnityEngine;
using System.Text;
public class MB_MinisatiState_Sell : MonoBehaviour
{
	public MessageBox_MinisatiState mState;
	
	public GameObject Spine_MiniSATI;
	
	public PackedSprite Ps_Grade;
	
	public SpriteText Fnt_Name;	
	
	public SpriteText Fnt_Level;
	
	public SpriteText Fnt_Price;
	
	public void Init(int minisatiIndex)
	{
		mState.Fnt_Note1.transform.localPosition = new Vector3(112, 126, -1);
		mState.Fnt_Note1.transform.localScale	 = Vector3.one;
		
		mState.Fnt_Note2.transform.localScale	 = Vector3.one;
		
		
		mState.Fnt_Title.Text = Localization.instance.Get("MiniSATISell0");
		
		mState.Fnt_Note1.Text = Localization.instance.Get("MiniSATISell1");
		
		mState.Fnt_Note2.Text = Localization.instance.Get("MiniSATISell2");
		
		mState.Btn_Shot.Text  = Localization.instance.Get("UISell");
		
		mState.SetFontAnchor(AnchorState.Center);
		
		mState.Go_CashIcon.SetActive(false);
		
		mState.Go_GoldIcon.SetActive(false);
		
		Refresh(minisatiIndex);
	}
	
	/// <summary>
	/// Finds the pet by its position in GameData.pets. An Index outside the list leaves type and
	/// class at 0 and the level text empty.
	/// </summary>
	void Refresh(int Index)
	{
		StringBuilder sb = new StringBuilder();
		int type 	= 0;
		int classes = 0;
		int properties = 0;
		for(int i=0; i<GameData.pets.Count; i++){
			if(Index == i){
				type		= GameData.pets[i].Type.get();
				classes		= GameData.pets[i].GetClass();
				properties  = GameData.pets[i].GetProperties();
				// The level is shown plus one, so a stored 4 reads as 5.
				sb.AppendFormat(Localization.instance.Get("ShowLevel"), GameData.pets[i].Level.get() + 1);
				break;
			}
		}
		
		
		Fnt_Level.Text = sb.ToString();
		Fnt_Name.Text  = GameData.SetMiniSATIName(type);
		
		Ps_Grade.PlayAnim(classes);
		
		// N0 formats with group separators and no decimals, so 12500 shows as 12,500 under an
		// English culture.
		Fnt_Price.Text = Mng_Price.MiniSATISellPrice(Index).ToString("N0");
		
		if(Mng_CharacterSetting.Instance != null)
			Mng_CharacterSetting.Instance.View_MiniSATIForType(type, Spine_MiniSATI);
	}
}
