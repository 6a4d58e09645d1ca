/*
 * A stage-ready panel that shows the stored best score and star count for a stage and passes the
 * stage record on to MessageBox_Ready so it can refresh the rank. It also opens gold or cash
 * selection boxes, owned by the parent object.
 */
using UnityEngine;

public class MB_Ready_Ready : MonoBehaviour {
    public      GameObject  Go_Score;
    public      SpriteText  fnt_Score;
    public      GameObject  Go_Stars;

    public void Init(int missionLevel, int episode, int stage)
    {
        StageRecord record = StageManager.GetStageRecord(missionLevel, episode, stage);
        int iScore = record.GetBestScore();
        // The "N0" format adds group separators with no decimals, so 12345 becomes "12,345" in
        // cultures that group with commas.
        fnt_Score.Text = iScore.ToString("N0");

        int iStarCount = 0;
        iStarCount = record.ScoreLevel;
        SetStarCount(iStarCount);

        bool bBackGround = false;
        // A background flag is passed to RenewRank only when scene index 3 is the loaded level.
        if (Application.loadedLevel == 3)
            bBackGround = true;

        if (MessageBox_Ready.instance != null)
        {
            MessageBox_Ready.instance.RenewRank(missionLevel, episode, stage, bBackGround, record);
        }
        Go_Score.transform.localPosition = new Vector3(0f, 200f, -2f);
    }

    /// <summary>
    /// Star objects are matched by child name, not by position. A count of 2 shows the children
    /// named "0" and "1". If starCount - 1 is not below the number of children, for example 4 with
    /// three children, the stars are left exactly as they were.
    /// </summary>
    private void SetStarCount(int starCount)
    {
        PackedSprite[] arrStars = Go_Stars.GetComponentsInChildren<PackedSprite>(true);

        if (starCount - 1 < arrStars.Length)
        {
            for (int i = 0; i < arrStars.Length; ++i)
            {
                arrStars[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < arrStars.Length; ++i)
            {
                for (int j = 0; j < starCount; ++j)
                {
                    if (arrStars[i].name.Equals(j.ToString()))
                    {
                        arrStars[i].gameObject.SetActive(true);
                        break;
                    }
                }
            }
        }
    }

    private void OpenGoldChargingPage()
    {
        if (Mng_MessageBox.instance != null)
        {
            // Selection type 2 is used here for gold, and 3 below for cash.
            Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0f, 0f, -85f), 2, transform.parent.gameObject);
        }
    }

    private void OpenCashChargingPage()
    {
        if (Mng_MessageBox.instance != null)
        {
            Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0f, 0f, -85f), 3, transform.parent.gameObject);
        }
    }
}
