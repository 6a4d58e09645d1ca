/*
 * Drives a shared tutorial pointer (the finger) and a speech balloon, both assigned in the
 * Inspector, which stay hidden until a caller shows them. Other code reaches the manager through
 * Instance. It calls CreateFinger or CreateTalkBalloon to show a cue, and EndFinger or
 * EndTalkBalloon to hide it. Showing the finger runs a coroutine that places and hides the finger,
 * waits to the end of the frame, then starts its animation and reveals it. NotBlockCreateFinger
 * and NotBlockEndFinger form a pair: the first disables the finger's block and click buttons and
 * attaches it to a target, and the second restores both only if the first ran.
 */
using UnityEngine;
using System.Collections;
using Spine;


public class Mng_CreateTutorialItem : MonoBehaviour
{
    /// <summary>
    /// Cached after the first lookup; FindObjectOfType runs again only while the cache compares as
    /// null, for example after the cached object has been destroyed.
    /// </summary>
    private static Mng_CreateTutorialItem _instance;
    public static Mng_CreateTutorialItem Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Mng_CreateTutorialItem)) as Mng_CreateTutorialItem;
            }
            return _instance;
        }
    }
    public GameObject Finger;
    public GameObject TalkBalloon;
    /// <summary>
    /// Cleared whenever a finger is created; nothing in this class sets it back to true.
    /// </summary>
    [HideInInspector]
    public bool NextFlag;

    /// <summary>
    /// Set by NotBlockCreateFinger so that NotBlockEndFinger restores the buttons and parent only
    /// when a non-blocking finger is active.
    /// </summary>
    bool NotBlockCreateFingerFlag;
    void Start()
    {
        // Assigning a parent keeps the world scale, so localScale is reset to one afterwards to
        // take on the parent's scale.
        ResolutionController r = FindObjectOfType(typeof(ResolutionController)) as ResolutionController;
        if (r != null)
        {
            transform.parent = r.transform;
            transform.localScale = Vector3.one;
        }
        /*multi instance prevention*/
        Mng_CreateTutorialItem[] scripts = FindObjectsOfType(typeof(Mng_CreateTutorialItem)) as Mng_CreateTutorialItem[];
        if (scripts != null && scripts.Length > 1)
        {
            for (int i = 0; i < scripts.Length; ++i)
            {
                if (scripts[i] != this)
                {
                    Destroy(scripts[i].gameObject);
                }
            }
        }

        if (Finger != null)
        {
            // Both cues are sized by the screen height factor and start inactive until a Create
            // call turns them on.
            Finger.transform.localScale = Vector3.one * ResolutionController.heightRevision;
            Finger.SetActive(false);
        }

        if (TalkBalloon != null)
        {
            TalkBalloon.transform.localScale = Vector3.one * ResolutionController.heightRevision;
            TalkBalloon.SetActive(false);
        }
    }

    void OnLevelWasLoaded(int Level)
    {
        // Loading scene index 3 closes both cues; EndTalkBalloon plays no click sound in that
        // scene.
        if (Level == 3)
        {
            EndFinger();
            EndTalkBalloon();
        }
    }

    public void NotBlockCreateFinger(GameObject target, bool IsLocalPos)
    {
        if (Finger != null)
        {
            TutoItem_Finger f = Finger.GetComponent<TutoItem_Finger>();
            if (f != null)
            {
                // With both buttons off, the finger follows the target because it becomes the
                // target's child.
                f.Btn_Block.gameObject.SetActive(false);
                f.Btn_Click.gameObject.SetActive(false);
                f.transform.parent = target.transform;
            }
        }
        else
        {
            FADebug.Log("Error : There is no finger !!!!");
        }

        if (target != null)
        {
            Vector3 Pos = target.transform.position;
            // Local mode puts the finger at the target's origin with z -8 in the target's space;
            // otherwise it uses the target's world position with z forced to -30.
            if (IsLocalPos)
            {
                Pos = new Vector3(0, 0, -8);
            }
            else
            {
                Pos.z = -30;
            }

            NotBlockCreateFingerFlag = true;
            StartCoroutine(CreateFingerCoroutine(Pos, "index_animation_01", true, IsLocalPos));
        }
        else
        {
            FADebug.Log("Error : There is no finger !!!!");
        }
    }

    public void NotBlockEndFinger()
    {
        // Returns early when no non-blocking finger was created, so the buttons and parent are not
        // touched twice.
        if (NotBlockCreateFingerFlag == false)
        {
            return;
        }

        NotBlockCreateFingerFlag = false;

        if (Finger != null)
        {
            TutoItem_Finger f = Finger.GetComponent<TutoItem_Finger>();
            if (f != null)
            {
                f.Btn_Block.gameObject.SetActive(true);
                f.Btn_Click.gameObject.SetActive(true);
                // Reattaching to the manager undoes the parenting from NotBlockCreateFinger before
                // the finger is hidden.
                f.transform.parent = this.transform;
            }

            EndFinger();
        }
        else
        {
            FADebug.Log("Error : There is no finger !!!!");
        }
    }

    public void CreateFinger(GameObject target, string animName, bool loop)
    {
        if (target != null)
        {
            // Only the target's x and y are used; the coroutine sets z to -110.
            StartCoroutine(CreateFingerCoroutine(target.transform.position.x, target.transform.position.y, animName, loop));
        }
    }

    public void CreateFinger(float x, float y, string animName, bool loop)
    {
        StartCoroutine(CreateFingerCoroutine(x, y, animName, loop));
    }

    /// <summary>
    /// The finger is hidden before the end-of-frame wait and shown again only after FingerAnimation
    /// has been called.
    /// </summary>
    IEnumerator CreateFingerCoroutine(float x, float y, string animName, bool loop)
    {
        NextFlag = false;
        if (Finger != null)
        {
            Finger.SetActive(true);
            Finger.transform.position = new Vector3(x, y, -110);

            HideFinger(true);
        }
        else
        {
            FADebug.Log("Error : There is no finger !!!!");
        }

        yield return new WaitForEndOfFrame();
        if (Finger != null)
        {
            TutoItem_Finger finger = Finger.GetComponent<TutoItem_Finger>();

            if (finger != null)
            {
                finger.FingerAnimation(animName, loop);
            }

            HideFinger(false);
        }
        else
        {
            FADebug.Log("Error : There is no finger !!!!");
        }
    }

    /// <summary>
    /// Same sequence as the x/y overload, but takes a full position and can write it as a local
    /// position relative to the finger's current parent.
    /// </summary>
    IEnumerator CreateFingerCoroutine(Vector3 v3, string animName, bool loop, bool IsLocalPos)
    {
        NextFlag = false;
        if (Finger != null)
        {
            Finger.SetActive(true);
            if (IsLocalPos)
            {
                Finger.transform.localPosition = v3;
            }
            else
            {
                Finger.transform.position = v3;
            }
            HideFinger(true);
        }
        else
        {
            FADebug.Log("Error : There is no finger !!!!");
        }

        yield return new WaitForEndOfFrame();
        if (Finger != null)
        {
            TutoItem_Finger finger = Finger.GetComponent<TutoItem_Finger>();

            if (finger != null)
            {
                finger.FingerAnimation(animName, loop);
            }
            HideFinger(false);
        }
        else
        {
            FADebug.Log("Error : There is no finger !!!!");
        }
    }

    public void HideFinger(bool state)
    {
        if (Finger != null)
        {
            TutoItem_Finger f = Finger.GetComponent<TutoItem_Finger>();
            if (f != null)
            {
                f.HideFinger(state);
            }
        }
        else
        {
            Debug.Log(" !!!! No Finger Error !!! ");
        }
    }

    public void EndFinger()
    {
        if (Finger != null)
        {
            // Moves the finger back to the world origin before deactivating it.
            Finger.transform.position = Vector3.zero;
            Finger.SetActive(false);
        }
        else
        {
            Debug.Log(" !!!! No Finger Error !!! ");
        }
    }

    public void CreateTalkBalloon(float yPosition, int charState, string message)
    {
        // The balloon is always centred at x 0 and placed at z -110, like the finger.
        Vector3 v3 = new Vector3(0, yPosition, -110);
        if (TalkBalloon != null)
        {
            TalkBalloon.SetActive(true);
            TalkBalloon.transform.position = v3;

            TutoItem_TalkBalloon speech = TalkBalloon.GetComponent<TutoItem_TalkBalloon>();

            if (speech != null)
            {
                // Init runs before the character state and the message are applied.
                speech.Init();
                speech.AnimationAndName(charState);
                speech.PlayMessage(message);
            }
        }
    }

    public void EndTalkBalloon()
    {
        // No click sound plays in scene 3, so the close triggered from OnLevelWasLoaded is silent.
        if (Application.loadedLevel != 3)
        {
            FrequencyFunction.OneShotAudio("Sounds/UI/Main/Dictionary_ClickPage");
        }

        if (TalkBalloon != null)
        {
            TalkBalloon.transform.position = Vector3.zero;
            TalkBalloon.SetActive(false);
        }
    }
}
