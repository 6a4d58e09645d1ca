/*
 * Keeps an energy meter (GameData.userinfo.Fatigability) and its recharge clock in step with every
 * registered count and timer label. Screens register SpriteText labels through AddUICount and
 * AddUITimer. Each change, whether consume, charge, full charge or free time, updates GameData,
 * rewrites the count labels as "current/MAX_COUNT" and saves. One coroutine counts down to
 * FatigabilityLastChargingTime plus five minutes, and ChargedProcess then grants one unit per
 * elapsed 300 seconds. TimerStart is the only coroutine this class starts, so calling
 * StopAllCoroutines before each restart keeps at most one countdown running.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using BlackJack.BJBase.CommonData;

public class Mng_Fatigability : MonoBehaviour
{
    //싱글톤
    static Mng_Fatigability s_Instance = null;
    /// <summary>
    /// Falls back to a scene search when nothing is cached, so a caller that runs before Start can
    /// still find the object.
    /// </summary>
    public static Mng_Fatigability Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(Mng_Fatigability)) as Mng_Fatigability;
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Registered labels are held by reference and are never unregistered. Destroyed labels are
    /// pruned lazily in SetUICount and SetUITimer.
    /// </summary>
    List<SpriteText> listCount = new List<SpriteText>();
    List<SpriteText> listTimer = new List<SpriteText>();

    //로드 하면 가장 먼저 호출되는 함수
    void Start()
    {
        // Reparents under the ResolutionController when one exists, and resets the scale so the
        // object is not distorted by the new parent's scale.
        ResolutionController lNewParent = FindObjectOfType(typeof(ResolutionController)) as ResolutionController;


        if (lNewParent != null)
        {
            transform.parent = lNewParent.transform;
            transform.localScale = Vector3.one;
        }

        //싱글톤
        Mng_Fatigability[] instances = FindObjectsOfType(typeof(Mng_Fatigability)) as Mng_Fatigability[];
        // The first instance to start is kept. A later copy destroys itself, and the kept one
        // destroys any other copy. Because the Instance getter caches
        // whichever object it found first, it may still point at a destroyed copy.
        if (s_Instance == null) s_Instance = this;
        if (s_Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        // Reached only by the kept instance, which removes every other copy still in the scene.
        if (instances != null && instances.Length > 1)
        {
            for (int i = 0; i < instances.Length; i++)
            {
                if (instances[i] != this)
                {
                    Destroy(instances[i].gameObject);
                }
            }
        }
    }

    //리소스 로드 되면 호출되는 함수
    void OnLevelWasLoaded(int Level)
    {
        // Only the scene with build index 2 triggers a refresh. Other loads leave the labels and
        // the timer alone.
        if (Level == 2)
        {
            InformationRefresh();
        }
    }

    //UI(Count) 추가
    public void AddUICount(SpriteText Lbl)
    {
        // Refreshes at once so a newly registered label shows the current value rather than its
        // placeholder text.
        listCount.Add(Lbl);
        InformationRefresh();
    }

    //UI(Timer) 추가 
    public void AddUITimer(SpriteText Lbl)
    {
        listTimer.Add(Lbl);
        InformationRefresh();
    }

    //UI(Count) 값 설정
    public void SetUICount(string TmpStr)
    {
        // Removes one destroyed label per pass and rescans from the start after each removal,
        // because RemoveAt shifts later indices. The loop ends on the first pass that finds no
        // null entry.
        while (true)
        {
            bool Check = true;
            for (int i = 0; i < listCount.Count; i++)
            {
                if (listCount[i] == null)
                {
                    Check = false;
                    listCount.RemoveAt(i);
                    break;
                }
            }
            if (Check == true) break;
        }
        // After pruning, every remaining entry is non-null, and each one gets the same text.
        for (int i = 0; i < listCount.Count; i++)
        {
            if (listCount[i] != null)
                listCount[i].Text = TmpStr;
        }
    }

    //UI(Timer) 값 설정
    public void SetUITimer(string TmpStr)
    {
        while (true)
        {
            bool Check = true;
            for (int i = 0; i < listTimer.Count; i++)
            {
                if (listTimer[i] == null)
                {
                    Check = false;
                    listTimer.RemoveAt(i);
                    break;
                }
            }
            if (Check == true) break;
        }
        for (int i = 0; i < listTimer.Count; i++)
        {
            if (listTimer[i] != null)
                listTimer[i].Text = TmpStr;
        }
    }

    //피로도 시작 시 설정 함수
    public void Init(SpriteText fnt_Timer, SpriteText fnt_Count)
    {
        // Each Add call runs InformationRefresh, so the refresh happens twice: the first time with
        // only the timer label registered.
        AddUITimer(fnt_Timer);
        AddUICount(fnt_Count);
    }

    //피로도 UI(Count) 카운트 정보 설정
    public void CountRefresh(SpriteText fnt_Count)
    {
        StringBuilder strBuilder = new StringBuilder();
        // Writes only to the label passed in. Labels registered in listCount are not touched.
        strBuilder.AppendFormat("{0}/{1}", GameData.userinfo.Fatigability.get(), FatigabilityForm.MAX_COUNT);

        fnt_Count.Text = strBuilder.ToString();
    }

    //피로도 갱신 정보 함수
    public void InformationRefresh()
    {
        // Below the maximum, the countdown is (re)started. At or above it, the clock is stamped
        // and the labels show "UIMax". The count labels are rewritten only when some are
        // registered.
        if (GameData.userinfo.Fatigability.get() != 0)
        {
            if (GameData.userinfo.Fatigability.get() < FatigabilityForm.MAX_COUNT)
            {
                RenewTimer();
            }
            else
            {
                StopTimer();
                SetUITimer(Localization.instance.Get("UIMax"));
            }
            if (listCount.Count > 0)
            {
                StringBuilder strBuilder = new StringBuilder();

                strBuilder.AppendFormat("{0}/{1}", GameData.userinfo.Fatigability.get(), FatigabilityForm.MAX_COUNT);
                SetUICount(strBuilder.ToString());
            }
        }
        else
        {
            // At zero, only the countdown is restarted. TimerStart then writes the remaining time
            // into the count labels in place of "0/MAX".
            RenewTimer();
        }
    }

    //피로도 감소 처리 함수
    public void ConsumeFatigability(int fCount, SkeletonAnimation sk)
    {
        // When the meter is full, no recharge clock is running, so the clock is stamped now.
        // Without this, a stale timestamp would grant units for time spent at full.
        if (GameData.userinfo.Fatigability.get() >= FatigabilityForm.MAX_COUNT)
        {
            GameData.userinfo.FatigabilityLastChargingTime = GameData.GetCurrentServerTime();
        }

        if (sk != null)
        {
            if (sk.gameObject.activeInHierarchy == false)
            {
                sk.gameObject.SetActive(true);
            }

            // Plays a one-shot "electrocity_use" animation at 0.8× speed on the supplied skeleton,
            // activating it first if it is hidden.
            sk.timeScale = 0.8f;
            sk.state.SetAnimation(0, "electrocity_use", false);

            //사운드 삽입
            FrequencyFunction.OneShotAudio("Sounds/UI/battery_burn");
        }

        // The cost is subtracted as a negative Add. This method does not restart the countdown.
        GameData.userinfo.Fatigability.Add(-fCount);

        //Kochava 이벤트 
        KochavaManager.CheckKochava_SpendBattery();

        //UI(Count) 정보 갱신
        StringBuilder strBuilder = new StringBuilder();

        strBuilder.AppendFormat("{0}/{1}", GameData.userinfo.Fatigability.get(), FatigabilityForm.MAX_COUNT);

        SetUICount(strBuilder.ToString());


        // Lets the ready screen react to the spend when it is present in the scene.
        MB_Ready_Start inGameUIMgr = FindObjectOfType(typeof(MB_Ready_Start)) as MB_Ready_Start;
        if (inGameUIMgr != null)
        {
            inGameUIMgr.SpendElec();
        }

        GameData.SaveGameData();
    }

    //피로도 충전 함수
    public void ChargedFatigability(int fCount)
    {
        // Only adds units and refreshes the count labels. Timer handling is left to the caller
        // (ChargedProcess calls RenewTimer next).
        GameData.userinfo.Fatigability.Add(fCount);

        //UI(Count) 정보 갱신
        StringBuilder strBuilder = new StringBuilder();

        strBuilder.AppendFormat("{0}/{1}", GameData.userinfo.Fatigability.get(), FatigabilityForm.MAX_COUNT);

        SetUICount(strBuilder.ToString());

        GameData.SaveGameData();
    }

    //피로도 풀 충전 함수
    public void FullChargedFatigability()
    {
        // Does nothing when the meter is already at or above MAX_COUNT, so StopTimer does not
        // restamp the clock in that case.
        if (GameData.userinfo.Fatigability.get() < FatigabilityForm.MAX_COUNT)
        {
            GameData.userinfo.Fatigability.set(FatigabilityForm.MAX_COUNT);

            //UI(Count) 정보 갱신
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.AppendFormat("{0}/{1}", GameData.userinfo.Fatigability.get(), FatigabilityForm.MAX_COUNT);

            SetUICount(strBuilder.ToString());

            StopTimer();
            GameData.SaveGameData();
        }
    }

    //피로도 특정 시간 무료 제공 함수
    public void FatigabilityFreeTime(int plusTime)
    {
        // plusTime is not read. The meter is filled and the labels are refreshed for a full
        // meter.
        StopAllCoroutines();

        GameData.userinfo.Fatigability.set(FatigabilityForm.MAX_COUNT);
        // With the meter now at MAX_COUNT, InformationRefresh takes the StopTimer path, which
        // stamps the clock and shows "UIMax".
        InformationRefresh();

        GameData.SaveGameData();
    }

    //피로도 충전 타이머 시작 함수
    void StartTimer()
    {
        // Not called within this class. It stamps the clock to now, so the next unit arrives a
        // full five minutes later.
        GameData.userinfo.FatigabilityLastChargingTime = GameData.GetCurrentServerTime();
        GameData.SaveGameData();

        RenewTimer();
    }

    //피로도 충전 타이머 중지 함수
    void StopTimer()
    {
        // Stamping the clock at the moment the meter becomes full means that a later consume
        // starts a fresh five-minute wait.
        GameData.userinfo.FatigabilityLastChargingTime = GameData.GetCurrentServerTime();
        GameData.SaveGameData();

        StopAllCoroutines();
        SetUITimer(Localization.instance.Get("UIMax"));
    }

    //피로도 충전 타이머 갱신 함수
    public void RenewTimer()
    {
        // Stopping first guarantees that the new countdown replaces any running one rather than
        // running alongside it.
        StopAllCoroutines();
        StartCoroutine(TimerStart());
    }

    //피로도 충전 타이머 시작
    private IEnumerator TimerStart()
    {
        // Each unit takes five minutes from the last charge time. A non-negative remainTimes means
        // that moment has already passed (for example, after the app was closed), so charging is
        // handled at once without a countdown.
        DateTime standardTime = GameData.userinfo.FatigabilityLastChargingTime.AddMinutes(5);
        double remainTimes = (GameData.GetCurrentServerTime() - standardTime).TotalSeconds;

        if (remainTimes < 0)
        {
            while (true)
            {
                // Recomputed every tick from server time, so the display does not drift even
                // though WaitForSeconds(1) is not exact.
                TimeSpan ResultTime = standardTime - GameData.GetCurrentServerTime();
                try
                {
                    int M = ResultTime.Minutes;
                    int S = ResultTime.Seconds;

                    // Formatted as two-digit minutes and seconds. For example, 3 min 7 s remaining
                    // shows "03:07".
                    SetUITimer(string.Format("{0:D2}:{1:D2}", M, S));

                    // While the meter is empty, the count labels also show the countdown.
                    if (GameData.userinfo.Fatigability.get() <= 0)
                    {
                        SetUICount(string.Format("{0:D2}:{1:D2}", M, S));
                    }
                }
                catch { }

                // When the countdown reaches zero, the meter is charged.
                if (ResultTime.TotalSeconds <= 0)
                {
                    // If one more unit would reach the maximum, the meter is filled outright.
                    // FullChargedFatigability then calls StopTimer, which stops this coroutine.
                    if (GameData.userinfo.Fatigability.get() >= FatigabilityForm.MAX_COUNT - 1)
                    {
                        FullChargedFatigability();
                    }
                    else
                    {
                        ChargedProcess(standardTime);
                    }
                }

                // The next tick recomputes ResultTime from the current server time.
                yield return new WaitForSeconds(1);
            }
        }
        else
        {
            // The unit came due while no countdown was running, so it is granted immediately.
            ChargedProcess(standardTime);
        }
    }

    private void ChargedProcess(DateTime standardTime)
    {
        // Counts seconds since the first unit came due and adds one unit per further 300 s. For
        // example, with the last charge 12 min 30 s ago, RemainSec = 450, so tmpCount = 2 and
        // tmpSec = 150. The small offset is added before the int cast truncates.
        int RemainSec = Mathf.Abs((int)((GameData.GetCurrentServerTime() - standardTime).TotalSeconds + 0.001f));
        int tmpCount = RemainSec / 300 + 1;
        double tmpSec = RemainSec % 300;

        // If the earned units would reach the cap, the meter is filled, and the clock and label
        // are reset for a full meter.
        if (tmpCount + GameData.userinfo.Fatigability.get() >= FatigabilityForm.MAX_COUNT)
        {
            FullChargedFatigability();
            GameData.userinfo.FatigabilityLastChargingTime = GameData.GetCurrentServerTime();
            SetUITimer(Localization.instance.Get("UIMax"));
        }
        else
        {
            // Backdates the clock by the leftover seconds so partial progress carries over. In the
            // example, the next unit arrives 150 s from now rather than 300 s.
            GameData.userinfo.FatigabilityLastChargingTime = GameData.GetCurrentServerTime().AddSeconds(-tmpSec);
            // Granted units go through ChargedFatigability, and RenewTimer then starts the
            // countdown for the next one.
            if (GameData.userinfo.Fatigability.get() >= FatigabilityForm.MAX_COUNT)
            {
                FullChargedFatigability();
            }
            else
            {
                ChargedFatigability(tmpCount);
                KochavaManager.CheckKochava_GetBattery("Auto Charge", tmpCount);
                RenewTimer();
            }
        }
    }
}
