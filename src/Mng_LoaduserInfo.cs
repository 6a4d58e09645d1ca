/*
 * Drives the world-map screen's progress locks and time-limited purchase button. Start sets the
 * lock skeletons to idle, starts the level display, hides or shows the home and mini-helper locks
 * from progress and inventory, parks the home menu off-screen and checks the special purchase. Act
 * lockers open by progress: three per cleared episode plus one each past rounds 9 and 19. Other
 * callers run ActLockerOpenAnim, CheckHomeOpen and CheckMiniSATIOpen to play the matching unlock
 * animations, using PlayerPrefs flags so each plays only once. A single countdown coroutine
 * updates the purchase button label and an optional second label until the offer expires.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using BlackJack.BJBase.CommonData;

public class Mng_LoaduserInfo : MonoBehaviour
{
    //싱글톤
    static Mng_LoaduserInfo _instance;
    public static Mng_LoaduserInfo Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Mng_LoaduserInfo)) as Mng_LoaduserInfo;
            }
            return _instance;
        }
    }

    public SkeletonAnimation Go_HomeLock;
    public SkeletonAnimation Go_MiniSATILock;

    public SkeletonAnimation[] Sk_ActLocker;

    public GameObject Go_HomeMenu;
    public GameObject Go_HomeBtn;

    public GameObject Go_CatBtnLocker;
    public GameObject Go_RefrigeratorBtnLocker;

    public GameObject Go_BtnSpecialPurchase;

    public GameObject Go_FriendsInviteAlert;
    public GameObject Go_FBLoginWoridmap;
    public GameObject Go_InviteFriends;

    public GameObject Go_BtnEveryplay;

    /// <summary>
    /// Cleared when an act-locker opening animation starts and set once it has finished, so other
    /// code can poll for the end of the animation.
    /// </summary>
    [HideInInspector]
    public bool LockerAnimCompleteFlag = false;

    //로드 하면 가장 먼저 호출되는 함수
    void Start()
    {
        // Order matters. Init resets both lock skeletons before LockSetting decides whether they
        // stay visible.
        Init();

        LevelSetting();

        LockSetting();

        HomeMenuSetting();

        ShowSpecialPurchaseBtn();
    }

    void Init()
    {
        Go_HomeLock.skeleton.SetToSetupPose();
        Go_MiniSATILock.skeleton.SetToSetupPose();

        Go_HomeLock.state.SetAnimation(0, "lock_idle", false);
        Go_MiniSATILock.state.SetAnimation(0, "lock_idle", false);
    }

    //레벨 세팅
    void LevelSetting()
    {
        UserEXP userEXP = FindObjectOfType(typeof(UserEXP)) as UserEXP;
        if (userEXP != null)
        {
            userEXP.Init();
        }
    }

    //튜토리얼 후 홈메뉴 처리 및 위치 이동 (화면 밖으로)
    void HomeMenuSetting()
    {
        // Each button locker is hidden once its tutorial counter is positive.
        if (GameData.tutorial.GetCat > 0)
        {
            Go_CatBtnLocker.SetActive(false);
        }
        else
        {
            Go_CatBtnLocker.SetActive(true);
        }

        if (GameData.tutorial.GetRefrigerator > 0)
        {
            Go_RefrigeratorBtnLocker.SetActive(false);
        }
        else
        {
            Go_RefrigeratorBtnLocker.SetActive(true);
        }

        //화면 밖으로 이동
        Go_HomeMenu.transform.position = new Vector3(5000, 5000, 0);
    }

    void LockSetting()
    {
        //홈 관련
        if (((GameData.userinfo.ClearRound.get() >= 6) && (GameData.userinfo.ClearEpisode.get() == 0))
            || (GameData.userinfo.ClearEpisode.get() > 0))
        {
            Go_HomeLock.gameObject.SetActive(false);
        }
        else
        {
            Go_HomeLock.gameObject.SetActive(true);
        }

        //미니 도우미 관련
        if (GameData.items.NormalCapsuleCupon.get() > 0 ||
            GameData.items.RareCapsuleCupon.get() > 0 ||
            GameData.pets.Count > 0)
        {
            Go_MiniSATILock.gameObject.SetActive(false);
        }
        else
        {
            Go_MiniSATILock.gameObject.SetActive(true);
        }
    }

    public void ActState()
    {
        int _tempfirstcount = 0;
        int _tempsecond = 0;

        // A positive MissionLevel switches to hard-mode progress.
        if (Setting.MissionLevel > 0)
        {
            _tempfirstcount = GameData.userinfo.ClearHardEpisode.get();
            _tempsecond = GameData.userinfo.ClearHardRound.get();
        }
        else
        {
            _tempfirstcount = GameData.userinfo.ClearEpisode.get();
            _tempsecond = GameData.userinfo.ClearRound.get();
        }

        // Example: episode 1 cleared and round 12 gives 3 + 1 = 4, so lockers 0–3 are hidden.
        // Sk_ActLocker must hold at least SetCount entries.
        int SetCount = 0;
        SetCount += _tempfirstcount * 3;


        if (_tempsecond > 9)
        {
            SetCount += 1;
        }
        if (_tempsecond > 19)
        {
            SetCount += 1;
        }

        if (SetCount > 0)
        {
            for (int i = 0; i < SetCount; i++)
            {
                Sk_ActLocker[i].gameObject.SetActive(false);
            }
        }
    }

    public void LockerReady(int SnapIndex)
    {
        // Out-of-range indices are ignored, but only the upper bound is checked.
        if(SnapIndex < Sk_ActLocker.Length)
        {
            Sk_ActLocker[SnapIndex].gameObject.SetActive(true);
            Sk_ActLocker[SnapIndex].state.SetAnimation(0, "stage_lock_idle", false);
        }
    }

    public void ActLockerOpenAnim(int SnapIndex)
    {
        LockerAnimCompleteFlag = false;

        StartCoroutine(ActLockerOpenAnimCoroutine(SnapIndex));
    }

    IEnumerator ActLockerOpenAnimCoroutine(int SnapIndex)
    {
        if (SnapIndex < Sk_ActLocker.Length)
        {
            LockerReady(SnapIndex);
            FrequencyFunction.OneShotAudio("Sounds/UI/lock_open");
            Sk_ActLocker[SnapIndex].state.SetAnimation(0, "stage_lock_open", false);
            // Waits for the length of the "stage_lock_open" track entry before marking the
            // animation complete.
            yield return new WaitForSeconds(Sk_ActLocker[SnapIndex].state.GetCurrent(0).EndTime);
        }

        LockerAnimCompleteFlag = true;

        int ScrollCounter = 0;

        if (GameData.userinfo.ClearEpisode.get() >= 3)
        {
            // 5, 10, 20 모두 클리어 했을 때 카메라 스크롤 갯수
            ScrollCounter = 9;
        }
        else
        {
            int setCount = 0;
            setCount += (GameData.userinfo.ClearEpisode.get() * 3);

            if (GameData.userinfo.ClearRound.get() > 9) //5
            {
                setCount += 1;
            }
            if (GameData.userinfo.ClearRound.get() > 19)//10
            {
                setCount += 1;
            }


            ScrollCounter = setCount;
        }

        // Re-applies progress so that every locker earned so far, including this one, ends up
        // hidden.
        ActState();
    }

    public void CheckHomeOpen()
    {
        // Fires only at exactly round 6. The PlayerPrefs flag limits the animation to once per
        // device.
        if (GameData.userinfo.ClearRound.get() == 6)
        {
            if (PlayerPrefs.GetInt("PlayAnim_HomeLockOut", 0) == 0)
            {
                PlayerPrefs.SetInt("PlayAnim_HomeLockOut", 1);

                Go_HomeLock.gameObject.SetActive(true);

                FrequencyFunction.OneShotAudio("Sounds/UI/lock_open");
                Go_HomeLock.state.SetAnimation(0, "lock_opne", false);
            }
        }
    }

    public void CheckMiniSATIOpen()
    {
        if (GameData.items.NormalCapsuleCupon.get() > 0 ||
            GameData.items.RareCapsuleCupon.get() > 0 ||
            GameData.pets.Count > 0 ||
            GameData.userinfo.ClearRound.get() >= 8 ||
            GameData.userinfo.ClearEpisode.get() > 0)
        {
            // The first qualifying call plays the unlock animation and sets the flag. Later calls
            // simply hide the lock.
            if (PlayerPrefs.GetInt("PlayAnim_MinisatiLockOut0", 0) == 0)
            {
                PlayerPrefs.SetInt("PlayAnim_MinisatiLockOut0", 1);

                Go_MiniSATILock.gameObject.SetActive(true);

                FrequencyFunction.OneShotAudio("Sounds/UI/lock_open");
                Go_MiniSATILock.state.SetAnimation(0, "lock_opne", false);
            }
            else
            {
                Go_MiniSATILock.gameObject.SetActive(false);
            }
        }
    }

    void ShowEveryplayBtn()
    {
        // The flag is fixed, so this method always hides the button.
        bool flag = false;
        Go_BtnEveryplay.SetActive(flag);
    }

    public void ShowInviteFriendSetting()
    {
        // On the China server type, the invite and login objects are left untouched.
        if (Mng_Server.Instance.serverType == Mng_Server.ServerType.China)
            return;

        bool flag = Android_Facebook.Instance.FB_IsLogin();
        Go_InviteFriends.SetActive(flag);
        Go_FBLoginWoridmap.SetActive(!flag);

        ShowInviteFriendsIcon();
    }

    public void ShowInviteFriendsIcon()
    {
        if (Go_InviteFriends.activeInHierarchy == false) return;

        bool flag = false;
        // The alert shows while fewer than 10 invites have been made, and only while the invite
        // button is active.
        flag = (GameData.userinfo.InviteCount.get() < 10);
        Go_FriendsInviteAlert.SetActive(flag);
    }

    public void ShowSpecialPurchaseBtn()
    {
        Go_BtnSpecialPurchase.SetActive(true);
        // Shows the button, then hides it if no offer is stored, if the stored level is negative,
        // or if the offer has expired.
        if (String.IsNullOrEmpty(PlayerPrefs.GetString("SpecialPurchase", string.Empty)) == true)
        {
            Go_BtnSpecialPurchase.SetActive(false);
            return;
        }

        int No = PlayerPrefs.GetInt("SpecialPurchaseLevel", 0) ;
        if (No < 0)
        {
            Go_BtnSpecialPurchase.SetActive(false);
            return;
        }

        DateTime tmptime = Mng_Reward.Instance.LoadTimePlayerprefs("SpecialPurchase");

        TimeSpan tmpSpan = tmptime - GameData.GetCurrentServerTime();
        System.Int32 tmpValue = (int)(tmpSpan.TotalSeconds);

        if (tmpValue <= 0)
        {
            Go_BtnSpecialPurchase.SetActive(false);
            return;
        }

        if (Go_BtnSpecialPurchase.activeInHierarchy == true)
        {
            // The button's child SpriteText is cached as the main timer label on the first visible
            // check.
            if (Fnt_MainTarget == null) Fnt_MainTarget = Go_BtnSpecialPurchase.GetComponentInChildren<SpriteText>();
            ShowTimer(null);
        }
    }

    SpriteText Fnt_MainTarget;
    SpriteText Fnt_BoxTarget;
    bool IsStartTimer = false;
    public void ShowTimer(SpriteText target)
    {
        if (Mng_Reward.Instance != null)
        {
            DateTime tmptime = Mng_Reward.Instance.LoadTimePlayerprefs("SpecialPurchase");

            TimeSpan tmpSpan = tmptime - GameData.GetCurrentServerTime();
            // Once the offer has expired, the label passed in gets the "UITimeOff" text and no
            // coroutine starts.
            if (tmpSpan.TotalSeconds <= 0)
            {
                if (target != null)
                {
                    target.Text = Localization.instance.Get("UITimeOff");
                }
                return;
            }
        }

        // Replaces any earlier secondary label and copies the main label's current text to it, so
        // the new label is filled before the next tick.
        Fnt_BoxTarget = target;

        if (Fnt_BoxTarget != null)
        {
            Fnt_BoxTarget.Text = Fnt_MainTarget.text;
        }

        // IsStartTimer is never cleared, so each instance runs this countdown at most once. Later
        // calls only change the secondary label.
        if (IsStartTimer == true)
        {
            return;
        }

        IsStartTimer = true;
        StartCoroutine(ShowTimerCoroutine());
    }

    IEnumerator ShowTimerCoroutine()
    {
        DateTime SaveTime;

        // The expiry time is read once. The loop compares it with server time each second.
        SaveTime = Mng_Reward.Instance.LoadTimePlayerprefs("SpecialPurchase");

        while (true)
        {
            TimeSpan span = SaveTime - GameData.GetCurrentServerTime();
            string timer = string.Empty;

            try
            {
                int M = span.Minutes;
                int S = span.Seconds;

                timer = string.Format("{0:D2}:{1:D2}", M, S);

                if (Fnt_BoxTarget != null)
                {
                    Fnt_BoxTarget.Text = timer;
                }

                if (Fnt_MainTarget != null)
                {
                    Fnt_MainTarget.Text = timer;
                }
            }
            catch { }

            if (span.TotalSeconds <= 0)
            {
                // Runs the checks again so the expired button hides itself, then marks the
                // secondary label as timed out and ends the loop.
                ShowSpecialPurchaseBtn();

                if (Fnt_BoxTarget != null)
                {
                    Fnt_BoxTarget.Text = Localization.instance.Get("UITimeOff");
                }
                break;
            }

            yield return new WaitForSeconds(1.0f);
        }
    }
}
