/*
 * Fills the survival ready panel with the episode subtitle and the stage's best score. When the
 * Facebook login is active it hides the Facebook prompt and requests the rank list from the
 * server. Otherwise it shows the prompt with a reward marker.
 */
using UnityEngine;

public class MB_Ready_SurvivalReady : MonoBehaviour
{
    public SpriteText fnt_Score;
    public SpriteText fnt_SubTitle;
    
    public void Init(int missionLevel, int episode, int stage)
    {
        StageRecord stageReord = StageManager.GetStageRecord(missionLevel, episode, stage);

        string episodeText = string.Empty;

        switch(episode)
        {
            // Episodes other than 0, 1 and 2 leave the subtitle empty.
            case 0: episodeText = Localization.instance.Get("MainTitleNote00"); break;
            case 1: episodeText = Localization.instance.Get("MainTitleNote01"); break;
            case 2: episodeText = Localization.instance.Get("MainTitleNote02"); break;
        }
        
		fnt_SubTitle.Text = episodeText;
        
        int BestScore = stageReord.GetBestScore();
		// "N0" adds digit grouping and no decimals, so 12345 shows as 12,345 under an English
		// culture.
		fnt_Score.Text = BestScore.ToString("N0");

		bool LevelSettingFlag = false;

		// LevelSettingFlag is true only when build scene 3 is loaded, and it is passed on to
		// GetRankAndScore.
		if (Application.loadedLevel == 3)
		{
			LevelSettingFlag = true;
		}

		MessageBox_Ready.instance.BlockOff();

		if (Android_Facebook.Instance.FB_IsLogin())
        {
			MessageBox_Ready.instance.FacebookItems.SetActive(false);

			MessageBox_Ready.instance.BlockOn();

			Mng_Server.Instance.GetRankAndScore(missionLevel, episode, stage, MessageBox_Ready.instance.ScList_Rank, LevelSettingFlag, true);
        }
		else
        {
			MessageBox_Ready.instance.FacebookItems.SetActive(true);

            // The reward marker is shown only while the Facebook reward has not yet been claimed.
            if (GameData.userinfo.IsGetFBReward())
            {
				MessageBox_Ready.instance.SetFacebookReward(false);
            }
            else
            {
				MessageBox_Ready.instance.SetFacebookReward(true);
            }
        }
    }
}
