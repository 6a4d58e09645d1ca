/*
 * Shows a one-time hint message box when the player's level reaches one of fourteen milestone
 * levels, and separately a hard-mode notice. The highest milestone already handled is kept in
 * PlayerPrefs under "OpenForAccordingToLevel" and is only ever raised, so each hint is offered
 * once. The hint coroutine waits while the main tutorial runs or while the hard-mode box is open
 * (IsOpendAlert). It then either opens a box or, when it decides not to, asks Mng_MessageBoxStack
 * for the next queued popup. A milestone is also marked handled when its hint is skipped because
 * the player already has what it points to.
 */
using UnityEngine;
using System.Collections;

public class Mng_OpenAlert : MonoBehaviour {

    private static Mng_OpenAlert s_Instance = null;
    /// <summary>
    /// Finds the scene instance on first use and caches it; it returns null while no Mng_OpenAlert
    /// exists.
    /// </summary>
    public static Mng_OpenAlert Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(Mng_OpenAlert)) as Mng_OpenAlert;
            }

            return s_Instance;
        }
    }

    private bool IsOpendAlert = false;
    private bool IsDoingShowPopup = false;

    // Use this for initialization
    void Start()
    {
        // Parents this object under the ResolutionController with its scale reset. It then
        // destroys the game objects of any other Mng_OpenAlert, keeping this one.
        ResolutionController rc = FindObjectOfType(typeof(ResolutionController)) as ResolutionController;
        if (rc != null)
        {
            transform.parent = rc.transform;
            transform.localScale = Vector3.one;
        }

        Mng_OpenAlert[] managers = FindObjectsOfType(typeof(Mng_OpenAlert)) as Mng_OpenAlert[];
        if (managers != null && managers.Length > 1)
        {
            for (int i = 0; i < managers.Length; i++)
            {
                if (managers[i] != this)
                {
                    Destroy(managers[i].gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Maps milestone levels 5, 7, 9, 12, 15, 17, 19, 21, 23, 25, 26, 27, 28 and 29 to states 1 to
    /// 14, the same table the coroutine uses. It writes the state only if it is above the stored
    /// one. With 3 stored, level 12 writes 4, while a later call for level 9 writes nothing; any
    /// other level leaves the key untouched.
    /// </summary>
    private void SaveStateForAccordingToLevel(int level)
    {
        int TmpData = 0;
        int curState = PlayerPrefs.GetInt("OpenForAccordingToLevel", 0);

        switch (level)
        {
            case 5:
                if (curState < 1)
                {
                    TmpData = 1;
                }
                break;

            case 7:
                if (curState < 2)
                {
                    TmpData = 2;
                }
                break;

            case 9:
                if (curState < 3)
                {
                    TmpData = 3;
                }
                break;

            case 12:
                if (curState < 4)
                {
                    TmpData = 4;
                }
                break;

            case 15:
                if (curState < 5)
                {
                    TmpData = 5;
                }
                break;

            case 17:
                if (curState < 6)
                {
                    TmpData = 6;
                }
                break;

            case 19:
                if (curState < 7)
                {
                    TmpData = 7;
                }
                break;

            case 21:
                if (curState < 8)
                {
                    TmpData = 8;
                }
                break;

            case 23:
                if (curState < 9)
                {
                    TmpData = 9;
                }
                break;

            case 25:
                if (curState < 10)
                {
                    TmpData = 10;
                }
                break;

            case 26:
                if (curState < 11)
                {
                    TmpData = 11;
                }
                break;

            case 27:
                if (curState < 12)
                {
                    TmpData = 12;
                }
                break;

            case 28:
                if (curState < 13)
                {
                    TmpData = 13;
                }
                break;

            case 29:
                if (curState < 14)
                {
                    TmpData = 14;
                }
                break;
        }

        if (TmpData > 0)
        {
            PlayerPrefs.SetInt("OpenForAccordingToLevel", TmpData);
        }
    }

    public void OpenForAccordingToLevel()
    {
        // Clearing the flag lets the next coroutine that finishes waiting show a hint. If several
        // coroutines are waiting, only the first one past the wait shows a hint; the rest find the
        // flag set and go to the next queued popup.
        IsDoingShowPopup = false;
        FADebug.Log("Start According to level");
        StartCoroutine(OpenForAccordingToLevelCoroutine());
    }

    private IEnumerator OpenForAccordingToLevelCoroutine()
    {
        bool IsNext = false;
        FADebug.Log("Start OpenForAccordingToLevelCoroutine");

        // Polls every 0.2 s, so a hint waits until the tutorial is over and the hard-mode box has
        // closed.
        while(Mng_MainTutorial.Instance.IsTutorial || IsOpendAlert)
        {
            FADebug.Log("Start According to level : wait...");
            yield return new WaitForSeconds(0.2f);    // 지연시간
        }

        if (!IsDoingShowPopup)
        {
            IsDoingShowPopup = true;
            FADebug.Log("Wait end OpenForAccordingToLevelCoroutine");

            int level = GameData.userinfo.Level.get();
            FADebug.Log("Cur Level : " + level);
            int state = 0;
            int curState = PlayerPrefs.GetInt("OpenForAccordingToLevel", 0);
            FADebug.Log("curState : " + curState);
            string msg = string.Empty;
            switch (level)
            {
                case 5:
                    state = 1;
                    break;

                case 7:
                    state = 2;
                    break;

                case 9:
                    state = 3;
                    break;

                case 12:
                    state = 4;
                    break;

                case 15:
                    state = 5;
                    break;

                case 17:
                    state = 6;
                    break;

                case 19:
                    state = 7;
                    break;

                case 21:
                    state = 8;
                    break;

                case 23:
                    state = 9;
                    break;

                case 25:
                    state = 10;
                    break;

                case 26:
                    state = 11;
                    break;

                case 27:
                    state = 12;
                    break;

                case 28:
                    state = 13;
                    break;

                case 29:
                    state = 14;
                    break;
            }
            FADebug.Log("curState 2 : " + curState);
            FADebug.Log("state : " + state);

            // Hint text keys are one above the level, so reaching level 5 reads
            // Level_Description6. The text is looked up only when the stored state is below this
            // level's state. A level outside the table gives state 0, which is never above the
            // stored value, so msg stays empty.
            string key = string.Format("Level_Description{0}", level + 1);
            if (curState < state)
            {
                msg = Localization.instance.Get(key);
            }

            // An empty text goes straight to the next popup without saving the milestone.
            if (!string.IsNullOrEmpty(msg))
            {
                FADebug.Log(msg);
                if (IsValiedOpenMessage(state))
                {
                    FADebug.Log("Open");
                    yield return new WaitForSeconds(0.2f);    // 지연시간
                    if (Mng_MessageBox.instance != null)
                    {
                        Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0, 0, -150), msg);
                    }
                }
                else
                {
                    IsNext = true;
                }
                // Saving happens whether the box opened or the hint was judged not to apply, so a
                // skipped milestone is not offered again.
                SaveStateForAccordingToLevel(level);
            }
            else
            {
                IsNext = true;
            }
        }
        else
        {
            IsNext = true;
        }

        // When a box has been opened, the next popup is not requested here.
        if (IsNext)
        {
            if (Mng_MessageBoxStack.Instance != null)
            {
                Mng_MessageBoxStack.Instance.ShowNextPopup(false);
            }
        }
    }

    /// <summary>
    /// Decides whether a milestone hint still applies. States 3, 7 and 14 always apply, and state 2
    /// applies only while IsOpenedMiniSATISlot is 0 or less. The others apply only while the player
    /// lacks a given cat (states 1, 5, 8, 11, 13) or SATI type (states 4, 6, 9, 10, 12). State 0
    /// and unknown states return false.
    /// </summary>
    private bool IsValiedOpenMessage(int state)
    {
        bool IsValid = false;

        switch (state)
        {
            case 0:
                break;

            case 1:
                if (!IsHaveCat(1))
                {
                    IsValid = true;
                }
                break;

            case 2:
                if (GameData.userinfo.IsOpenedMiniSATISlot.get() <= 0)
                {
                    IsValid = true;
                }
                break;

            case 3:
                IsValid = true;
                break;

            case 4:
                if (!IsHaveSATI(1))
                {
                    IsValid = true;
                }
                break;

            case 5:
                if (!IsHaveCat(2))
                {
                    IsValid = true;
                }
                break;

            case 6:
                if (!IsHaveSATI(2))
                {
                    IsValid = true;
                }
                break;

            case 7:
                IsValid = true;
                break;

            case 8:
                if (!IsHaveCat(4))
                {
                    IsValid = true;
                }
                break;

            case 9:
                if (!IsHaveSATI(3))
                {
                    IsValid = true;
                }
                break;

            case 10:
                if (!IsHaveSATI(4))
                {
                    IsValid = true;
                }
                break;

            case 11:
                if (!IsHaveCat(5))
                {
                    IsValid = true;
                }
                break;

            case 12:
                if (!IsHaveSATI(5))
                {
                    IsValid = true;
                }
                break;

            case 13:
                if (!IsHaveCat(7))
                {
                    IsValid = true;
                }
                break;

            case 14:
                IsValid = true;
                break;
        }

        FADebug.Log("Return IsValiedOpenMessage : " + IsValid);

        return IsValid;
    }

    /// <summary>
    /// A cat counts as owned when any furniture entry has Number 2 and Index equal to type; the
    /// scan stops at the first match.
    /// </summary>
    private bool IsHaveCat(int type)
    {
        bool IsHave = false;
        for (int i = 0; i < GameData.furniture.Count; i++)
        {
            if (GameData.furniture[i].Number == 2 && GameData.furniture[i].Index == type)
            {
                IsHave = true;
                break;
            }
        }
        return IsHave;
    }

    /// <summary>
    /// Owned when any entry in GameData.satis has Type equal to type; the scan stops at the first
    /// match.
    /// </summary>
    private bool IsHaveSATI(int type)
    {
        bool IsHave = false;
        for (int i = 0; i < GameData.satis.Count; i++)
        {
            if (GameData.satis[i].Type.get() == type)
            {
                IsHave = true;
                break;
            }
        }
        return IsHave;
    }

    /// <summary>
    /// The flag is set before the coroutine starts, so a hint coroutine started in the same frame
    /// already waits for this box.
    /// </summary>
    public void OpenHardModeMessageBox()
    {
        IsOpendAlert = true;
        StartCoroutine(HardModeMessageboxCoroutine());
    }

    private IEnumerator HardModeMessageboxCoroutine()
    {
        GameObject messagebox = Mng_MessageBox.instance.GetPooledObject("MessageBox_Yes", new Vector3(0, 0, -150));
        // GetComponent runs only after the null check.
        if (messagebox != null)
        {
            MessageBox_Yes mb = messagebox.GetComponent<MessageBox_Yes>();
            mb.Init(Localization.instance.Get("UIMsgOpenHardMode"));

            // Unity compares a destroyed object as equal to null, so this loop polls every fixed
            // step until the box is destroyed. If no pooled box was returned, the wait is skipped
            // and the flag is cleared at once.
            while (true)
            {
                yield return new WaitForFixedUpdate();

                if (messagebox == null)
                {
                    IsOpendAlert = false;
                    break;
                }
            }
        }

        // The tutorial hook runs once the flag is cleared, whether the box was shown or not.
        IsOpendAlert = false;

        if (Mng_MainTutorial.Instance != null)
            Mng_MainTutorial.Instance.TUTO_OpenHardMode();
    }
}
