/*
 * Labels a blueprint with its episode and act range, read from the CV.SATI_GetEpisode row at type
 * minus 1, so type is one-based. The PackedSprite on the same object shows the episode frame, or
 * its last frame for wormhole entries, whose act label becomes the survival-level text.
 */
using UnityEngine;

public class UI_Blueprint_EpisodeSetting : MonoBehaviour 
{
	public SpriteText Fnt_Episode;
	public SpriteText Fnt_Act;
	
	public void Refresh(int type)
	{
		int tmp_epi = GetSATITypeOfEpisode(type);
		PackedSprite ps = GetComponent<PackedSprite>();
		// Without a PackedSprite on this object nothing is updated, not even the labels.
		if (ps != null)
		{
			Fnt_Episode.Text = string.Format(Localization.instance.Get("TextGoal_Episode"), tmp_epi + 1);
			if (IsWormHole(type))
			{
				ps.PlayAnim(ps.animations.Length - 1);
				Fnt_Act.Text = Localization.instance.Get("UISurvivalLevel");
			}
			else
			{
				ps.PlayAnim(tmp_epi);
				
				int[] tmp_act = GetSATITypeOfAct(type);
				if (tmp_act.Length > 0 && tmp_act != null)
				{
					if (tmp_act[0] == tmp_act[1])	//예) type이 0, 32인 경우 에피소드 번호와 act 번호가 같은 경우
						Fnt_Act.Text = string.Format(Localization.instance.Get("UIAct0"), tmp_act[0] + 1);
					else	//예) type이 0, 33인 경우 에피소드 번호는 같지만 act 번호는 다른 경우
						Fnt_Act.Text = string.Format(Localization.instance.Get("UIAct0_Act1"), tmp_act[0] + 1, tmp_act[1] + 1);
				}
			}
		}
	}
	
	private int GetSATITypeOfEpisode(int type)
	{
		int ret = CV.SATI_GetEpisode[type - 1, 0];
		return ret;
	}
	
	private int[] GetSATITypeOfAct(int type)
	{
		int[] ret = new int[2];
		//Start, End InAct
		ret[0] = CV.SATI_GetEpisode[type - 1, 1];
		ret[1] = CV.SATI_GetEpisode[type - 1, 2];
		return ret;
	}
	
	/// <summary>
	/// Column 3 above zero marks a normal episode; zero or below marks a wormhole.
	/// </summary>
	private bool IsWormHole(int type) 
	{
		bool ret = false;
		if (CV.SATI_GetEpisode[type - 1, 3] > 0) 
		{
			ret = false;
		}
		else 
		{
			ret = true;
		}
		return ret;
	}
}
