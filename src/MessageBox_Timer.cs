/*
 * Shows a one-second countdown to a stored open time for one of two slots, 0 and 1, each read from
 * its own PlayerPrefs key through Mng_Reward. When the time is reached, the coroutine resets that
 * key and closes the timer box. Closing also asks any MB_Select_GetGemSeed found in the scene to
 * run BlockRestore before scaling the box down.
 */
using UnityEngine;
using System.Collections;

public class MessageBox_Timer : MessageBoxParent
{
	
	public SpriteText Fnt_Hour;
	public SpriteText Fnt_Minute;
	public SpriteText Fnt_Second;
	public SpriteText Fnt_Ment;

    public void Init(int index)
    {
        Refresh(index);     
        Show(this, MessageBoxParent.BoxSize.Short);
    }

    void Refresh(int index)
    {
		// Indexes other than 0 and 1 start no countdown, so the digit texts keep their prefab
		// values while the message text is still set.
		switch (index)
		{
			case 0:
			{
				// 젬 시드
				WaitFreeGemBtn();
				break;
			}
			case 1:
			{
				// 배터리
				WaitFreeBatteryBtn();
				break;
			}
		}
        Fnt_Ment.Text = Localization.instance.Get("AdcolonyGemSeedWaitMsg");
    }

	// 젬 시드
	void WaitFreeGemBtn()
	{
		this.StartCoroutine(WaitFreeCoroutine(0, Mng_Reward.Instance.LoadTimePlayerprefs("AdcolonyOpenTime")));		
	}

	// 배터리
	void WaitFreeBatteryBtn()
	{
		this.StartCoroutine(WaitFreeCoroutine(1, Mng_Reward.Instance.LoadTimePlayerprefs("AdcolonyOpenTime1")));
	}

	IEnumerator WaitFreeCoroutine(int index, System.DateTime OpenTime)
	{
        while( true )
		{
			// Remaining time is measured against server time. TimeSpan.Hours is only the hours
			// part within a day, so 1 day and 2 hours left shows 2, with minutes and seconds
			// padded to two digits.
			System.TimeSpan ResultTime = OpenTime - GameData.GetCurrentServerTime();			

			try
			{
				int H = ResultTime.Hours;
				int M = ResultTime.Minutes;
				int S = ResultTime.Seconds;

				Fnt_Hour.Text = H.ToString("0");
				Fnt_Minute.Text = M.ToString("00");
				Fnt_Second.Text = S.ToString("00");
			}
			catch
			{
			}

            // At zero or less, the slot's key is set to an empty string, the first
            // MessageBox_Timer found in the scene is closed, and the loop exits. Until then the
            // texts update once per second.
            if (ResultTime.TotalSeconds <= 0)
            {
				FADebug.Log("Timer end.");
                switch (index)
				{
					case 0:
					{
						// 젬 시드
						PlayerPrefs.SetString("AdcolonyOpenTime",string.Empty);
						break;
					}
					case 1:
					{
						// 배터리
						PlayerPrefs.SetString("AdcolonyOpenTime1",string.Empty);
						break;
					}
				}

				MessageBox_Timer TmpMessageBox = (MessageBox_Timer)FindObjectOfType(typeof(MessageBox_Timer));

                if (TmpMessageBox != null)
                {
					TmpMessageBox.Die();
                }
                break;
            }
			yield return new WaitForSeconds(1.0f);
        }
    }

    public override void DieListener()
    {
        MB_Select_GetGemSeed TmpRestore = (MB_Select_GetGemSeed)FindObjectOfType(typeof(MB_Select_GetGemSeed));
        
       if (TmpRestore != null)
       {
            TmpRestore.BlockRestore();
       }

	   if (Mng_UIMoving.Instance != null)
	   {
		   Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
	   }
    } 
}
