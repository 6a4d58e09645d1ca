/*
 * Fills the earth shield panel from the stored shield level: the shown level, the shield HP
 * required at that level, the gain to the next level, and a gauge toward level 29. Refresh clears
 * the widgets through Init and then rewrites them, scaling HP values by 100 and rounding them for
 * display.
 */
using UnityEngine;

public class SetEarthInformation : MonoBehaviour
{
	public SpriteText Fnt_Level;		//지구방어막 Level			***************
	public SpriteText Fnt_CurrentHP;	//지구방어막 요구치(현재)	***************
	
	public SpriteText Fnt_IncreaseHP;	//지구방어막 Level에 따른 상승치 
	
    public UIProgressBar PgBar_HP;           //지구방어막 게이지
    public GameObject Go_PgBar;
	
	private void Init()
	{
		Fnt_Level.Text = string.Empty;
		Fnt_CurrentHP.Text = string.Empty;
		Fnt_IncreaseHP.Text = string.Empty;
		PgBar_HP.Value = 0f;
	}
	
	public void Refresh()
	{
		Init();
		int nextLevel = GameData.userinfo.EarthLevel.get();
        float current_HP = CVEarthShield.GetHP(nextLevel);	//지구방어 현재(다음 목표치)
        float after_HP = CVEarthShield.GetHP(nextLevel + 1);//지구방어 상승치
		
		Fnt_CurrentHP.Text = FixUISetting(current_HP).ToString("N0");
		
		string tmp_str = string.Empty;
		// Level 29 is the cap, the same value the gauge divides by, so from 29 on no next step
		// exists and the max label replaces the gain.
		if (nextLevel < 29)	//maxLevel 아니면 증감치 표시
		{
			// The difference is scaled after subtracting, e.g. HP 1.234 and 1.5 give 0.266, shown
			// as +27.
			tmp_str = string.Format("+{0}", FixUISetting(after_HP - current_HP)); 
		}
		else	//증감치를 maxLevel로 표시요청(KR)
		{
			tmp_str = string.Format("({0})", Localization.instance.Get("maxLevel"));
		}
		Fnt_IncreaseHP.Text = tmp_str;
		
		
		int tmp_level = 0;
		// The stored level is zero-based, e.g. stored 3 shows as level 4 while the gauge reads
		// 3/29.
		tmp_level = nextLevel + 1;;
		Fnt_Level.Text = string.Format(Localization.instance.Get("ShowLevel"), tmp_level);
        PgBar_HP.Value = GameData.userinfo.EarthLevel.get() / 29f;
	}
	
	/// <summary>
	/// Example: 0.256 becomes 25.6 and rounds to 26.
	/// </summary>
	private int FixUISetting(float value)
	{
		float tmp_data = value * 100;
		return Mathf.RoundToInt(tmp_data);
	}
	

}
