/*
 * Sets up the home screen when it loads. Awake registers the gold, cash and energy labels with the
 * shared managers, and Start resolves the background and which cats, furniture and TV are shown
 * from saved progress. Unlocks follow one rule: a given ClearRound reached in episode 0, or any
 * later episode. RewardSetting grants furniture numbers 7, 2 and 8 at rounds 6, 9 and 13 and
 * saves. SettingTV, SettingCat and CatItems let other code reveal or fetch these objects later.
 */
using DG.Tweening;
using System;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class Mng_Home : MonoBehaviour
{
    //싱글톤
    static Mng_Home _instance;
    /// <summary>
    /// Falls back to a scene search when nothing is cached. Unlike Mng_Fatigability, this class
    /// does not remove duplicates.
    /// </summary>
    public static Mng_Home Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Mng_Home)) as Mng_Home;
            }
            return _instance;
        }
    }

    public GameObject Day;
    public GameObject Night;
    public SpriteText Fnt_Gold;
    public SpriteText Fnt_Cash;
    public SpriteText Fnt_ElecCount;

    public SkeletonAnimation Go_FurnitureLock;

    public GameObject[] Go_Cats;
    public GameObject Go_TV;
    public GameObject Go_RefrigeratorBtn;

    void Awake()
    {
        // Every manager is optional. Each one is used only if its Instance is found in the scene.
        if (Mng_Sound.Instance != null)
        {
            Mng_Sound.Instance.Init("Sounds/UI/BGM/BGM_home");
        }


        if (Mng_Wallet.Instance != null)
        {
            Mng_Wallet.Instance.Init(Fnt_Gold, Fnt_Cash);
        }

        if (Mng_Fatigability.Instance != null)
        {
            // Only the count label is registered here. The home screen has no timer label.
            Mng_Fatigability.Instance.AddUICount(Fnt_ElecCount);
        }

        if (Mng_CheckNotification.Instance != null)
        {
            Mng_CheckNotification.Instance.CheckNoti();
        }
    }

    //로드 하면 가장 먼저 호출되는 함수
    void Start()
    {
        // Resets the lock skeleton to its setup pose before playing "lock_idle". LockSetting may
        // hide it right afterward.
        Go_FurnitureLock.skeleton.SetToSetupPose();
        Go_FurnitureLock.state.SetAnimation(0, "lock_idle", false);

        // Each setting reads GameData as already loaded. RewardSetting may add furniture and save.
        DayAndNightSetting();
        LockSetting();
        RewardSetting();
        LevelSetting();

        //튜토리얼 설정
        if (Mng_MainTutorial.Instance != null && !Setting.TUTORIAL_OFF_FLAG)
        {
            Mng_MainTutorial.Instance.NextFlagReturn();
        }

        if(Mng_FarmingHome.Instance != null)
        {
            Mng_FarmingHome.Instance.Init(false);
        }
    }

    //낮과 밤 배경 설정 함수
    void DayAndNightSetting()
    {
        // Uses the device's local clock, not server time. Hours 0–5 and 18–23 show night, and
        // hours 6–17 show day.
        int iTime = DateTime.Now.Hour;

        if (iTime >= 0 && iTime <= 5)
        {
            Day.SetActive(false);
            Night.SetActive(true);
        }
        else if (iTime >= 6 && iTime <= 17)
        {
            Day.SetActive(true);
            Night.SetActive(false);
        }
        else if (iTime >= 18 && iTime <= 23)
        {
            Day.SetActive(false);
            Night.SetActive(true);
        }
    }

    void CatState(bool state)
    {
        // Go_Cats is expected to hold at least three entries, because indices 0 and 2 are used
        // directly elsewhere.
        for (int i = 0; i < Go_Cats.Length; i++)
        {
            Go_Cats[i].SetActive(state);
        }
    }

    void LockSetting()
    {
        // A negative AvailableCatIndex result shows either no cats, or only index 1 if the cat
        // tutorial has been done.
        int cat = GameData.AvailableCatIndex();
        if (cat < 0)
        {
            if (GameData.tutorial.GetCat <= 0)
            {
                CatState(false);
            }
            else
            {
                CatState(true);
                Go_Cats[0].SetActive(false);
                Go_Cats[2].SetActive(false);
            }
        }
        else if (((GameData.userinfo.ClearRound.get() >= 9) && (GameData.userinfo.ClearEpisode.get() == 0))
            || (GameData.userinfo.ClearEpisode.get() > 0))
        {
            // Past the cat unlock point (round 9 of episode 0, or any later episode), all cats
            // show once GetCat is 1. Otherwise only the object named "Btn_Cat" stays visible.
            if (GameData.tutorial.GetCat == 1)
            {
                CatState(true);
            }
            else
            {
                for (int i = 0; i < Go_Cats.Length; i++)
                {
                    if (Go_Cats[i].name.Equals("Btn_Cat"))
                    {
                        Go_Cats[i].SetActive(true);
                    }
                    else
                    {
                        Go_Cats[i].SetActive(false);
                    }
                }
            }
        }
        else
        {
            CatState(false);
        }

        // Furniture stays locked until round 13 of episode 0, or any later episode.
        if (((GameData.userinfo.ClearRound.get() >= 13) && (GameData.userinfo.ClearEpisode.get() == 0))
            || (GameData.userinfo.ClearEpisode.get() > 0))
        {
            Go_FurnitureLock.gameObject.SetActive(false);
        }
        else
        {
            Go_FurnitureLock.gameObject.SetActive(true);
        }

        // The TV shows only when the tutorial flag GetTV is exactly 1.
        if (GameData.tutorial.GetTV == 1)
        {
            Go_TV.SetActive(true);
        }
        else
        {
            Go_TV.SetActive(false);
        }
    }

    public void SettingTV()
    {
        Go_TV.SetActive(true);
    }

    public void SettingCat()
    {
        // With the server offline, indices 0 and 2 are hidden again after all cats are shown.
        CatState(true);

        if (!Mng_Server.Instance.OnServerStatus)
        {
            Go_Cats[0].SetActive(false);
            Go_Cats[2].SetActive(false);
        }
        else if (Mng_Cat.Instance != null)
        {
            Mng_Cat.Instance.SetCatReturnTime(0);
        }
    }

    public GameObject CatItems(int index)
    {
        // Any index outside 0–2 returns null rather than throwing.
        if (index >= 0 && index < 3) return Go_Cats[index];
        return null;
    }


    void RewardSetting()
    {
        //냉장고 제공
        if (((GameData.userinfo.ClearRound.get() >= 6) && (GameData.userinfo.ClearEpisode.get() == 0))
            || (GameData.userinfo.ClearEpisode.get() > 0))
        {
            // Each grant checks for an existing entry with the same Number first. Repeated visits
            // therefore never duplicate it, and the game saves only when something was added.
            bool TmpFag = true;

            for (int i = 0; i < GameData.furniture.Count; i++)
            {
                FURNITURE fur = GameData.furniture[i];
                if (fur.Number == 7)
                {
                    TmpFag = false;
                    break;
                }
            }
            if (TmpFag)
            {
                GameData.furniture.Add(new FURNITURE(7, 0, 1));
                GameData.SaveGameData();
            }
        }

        //욕조 제공
        if (((GameData.userinfo.ClearRound.get() >= 9) && (GameData.userinfo.ClearEpisode.get() == 0))
            || (GameData.userinfo.ClearEpisode.get() > 0))
        {
            // Same check and grant as above, for furniture number 2 from round 9 onward.
            bool TmpFag = true;

            for (int i = 0; i < GameData.furniture.Count; i++)
            {
                FURNITURE fur = GameData.furniture[i];
                if (fur.Number == 2)
                {
                    TmpFag = false;
                    break;
                }
            }
            if (TmpFag)
            {
                GameData.furniture.Add(new FURNITURE(2, 0, 1));
                GameData.SaveGameData();
            }
        }

        //침대 제공
        if (((GameData.userinfo.ClearRound.get() >= 13) && (GameData.userinfo.ClearEpisode.get() == 0))
            || (GameData.userinfo.ClearEpisode.get() > 0))
        {
            // Same check and grant as above, for furniture number 8 from round 13 onward.
            bool TmpFag = true;

            for (int i = 0; i < GameData.furniture.Count; i++)
            {
                FURNITURE fur = GameData.furniture[i];
                if (fur.Number == 8)
                {
                    TmpFag = false;
                    break;
                }
            }
            if (TmpFag)
            {
                GameData.furniture.Add(new FURNITURE(8, 0, 1));
                GameData.SaveGameData();
            }
        }
    }

    //레벨 세팅
    void LevelSetting()
    {
        // Initializes the experience display when a UserEXP exists in the scene.
        UserEXP userEXP = FindObjectOfType(typeof(UserEXP)) as UserEXP;
        if (userEXP != null)
        {
            userEXP.Init();
        }
    }
}
