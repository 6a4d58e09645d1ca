/*
 * Checks on entry whether a daily gift is due by comparing server time with a check-in date saved
 * in PlayerPrefs as JSON. If a gift is due, it tracks a seven-day cycle and opens the gift message
 * box. SaveCurrentCheckInTime saves the new date once a gift is taken, and SetOnCube opens a
 * reward cube after a short delay.
 */
using UnityEngine;
using System.Collections;
using System;
using Procurios.Public;

public class Mng_DailyGift : MonoBehaviour
{
    public Mng_DailyGift()
    {
    }

    private static Mng_DailyGift s_Instance = null;

    public static Mng_DailyGift instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(Mng_DailyGift)) as Mng_DailyGift;
            }
            return s_Instance;
        }
    }

    public void Init()
    {
        // When the server is offline, no gift is checked and the popup queue simply moves on.
        if(!Mng_Server.Instance.OnServerStatus)
        {
            if(Mng_MessageBoxStack.Instance != null)
            {
                Mng_MessageBoxStack.Instance.ShowNextPopup(false);
            }
            return;
        }
        DateTime CurTime = GameData.GetCurrentServerTime();
        DateTime LastCheckIn = LoadLastCheckInTime();
        TimeSpan SpendTime = CurTime - LastCheckIn;

        // TotalDays is truncated. The saved date parses to midnight, so a check-in on the previous
        // calendar day gives at least 1 at any time today.
        if ((Int32)SpendTime.TotalDays > 0)
        {
            PlayerPrefs.SetInt("BatteryPriceScale",0);
            // The cycle restarts once the elapsed days plus the days already counted reach 8. For
            // example, 5 counted plus 3 elapsed gives 8, which clears both counters.
            Int32 c_Day = (Int32)SpendTime.TotalDays + GameData.userinfo.DailyGiftDayChecker.get();
            if(c_Day >= 8)
            {
                GameData.userinfo.DailyGiftDayChecker.set(0);
                GameData.userinfo.DailyGiftCount.set(0);
            }

            Reward(true);

            // A count of 0, either after a reset or before any gift was taken, advances the day
            // checker by 1. Otherwise it moves by the number of elapsed days.
            if (GameData.userinfo.DailyGiftCount.get() == 0)
            {
                GameData.userinfo.DailyGiftDayChecker.Add(1);
            }
            else
            {
                GameData.userinfo.DailyGiftDayChecker.Add((Int32)SpendTime.TotalDays);
            }
        }
        else
        {
            if(Mng_MessageBoxStack.Instance != null)
            {
                Mng_MessageBoxStack.Instance.ShowNextPopup(false);
            }
        }
    }

    void Reward(bool IsNew)
    {
        if (Mng_MessageBox.instance != null)
        {
            Mng_MessageBox.instance.CreateMessageBox_DailyGift(new Vector3(0, 0, -200f), IsNew);
        }
    }

    public static DateTime LoadLastCheckInTime()
    {
        DateTime retVal;

        try
        {
            string str = PlayerPrefs.GetString("DailyGift", string.Empty);
            Hashtable hash = JSON.JsonDecode(str) as Hashtable;
            if (hash != null)
            {
                // Throws if the key is missing or the text is not in yyyyMMdd form, and the catch
                // then uses the same fallback.
                retVal = DateTime.ParseExact(hash["DailyGift"].ToString(), "yyyyMMdd", null);
            }
            else
            {
                // Going back two days makes TotalDays at least 2, so a first run or unreadable
                // data always counts as a gift being due.
                retVal = GameData.GetCurrentServerTime().AddDays(-2);
            }
        }
        catch
        {
            retVal = GameData.GetCurrentServerTime().AddDays(-2);
        }
        return retVal;
    }

    void CheckDailyGift()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

        Reward(false);
    }

    public void SaveCurrentCheckInTime()
    {
        FADebug.Log("CurTime Save");
        // Only the date is saved, without a time, which is why Init measures whole days from
        // midnight.
        GameData.userinfo.DailyGiftCount.Add(1);
        Hashtable hash = new Hashtable();
        hash["DailyGift"] = GameData.GetCurrentServerTime().ToString("yyyyMMdd");
        string str = JSON.JsonEncode(hash);
        PlayerPrefs.SetString("DailyGift", str);
        FADebug.Log(str);

        GameData.SaveGameData();
    }

    public void SetOnCube(CV.CUBE cubeLevel)
    {
		StartCoroutine (WaitEndDailyGift (cubeLevel));
    }

	IEnumerator WaitEndDailyGift(CV.CUBE cubeLevel)
	{
		// Waits 0.2 seconds before opening the cube. The Create overload used here sets IsWait to
		// false.
		yield return new WaitForSeconds (0.2f);
        if (Mng_Cube.Instance != null)
		{
            Mng_Cube.Instance.Create(cubeLevel);
		}
		KochavaManager.CheckKochava_GetCube ("Daily gift", cubeLevel.ToString ());
	}
}
