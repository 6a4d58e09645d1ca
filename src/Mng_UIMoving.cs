/*
 * Plays iTween-driven open, close and button-press animations for UI objects from one scene-wide
 * manager that Instance finds lazily. Opening scales an object up from a reduced size. One variant
 * also flies it from an opening point to the screen centre and adds a punch once that move
 * completes. Closing locks input and shrinks the object. After a fixed delay it either destroys
 * the object, or parks it far off screen, resets its scale, strips its tweens and deactivates it,
 * and then unlocks input. Click motions reset each target to unit scale, wait one frame, then
 * animate it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Mng_UIMoving
/// </summary>
public class Mng_UIMoving : MonoBehaviour
{
    static Mng_UIMoving _instance;

    /// <summary>
    /// Looks up the first Mng_UIMoving in the scene on first access and caches it; the result is
    /// null when none exists, so callers must check before use.
    /// </summary>
    public static Mng_UIMoving Instance { get{
            if (_instance == null) {
                _instance =  FindObjectOfType(typeof(Mng_UIMoving)) as Mng_UIMoving;
            }
            return _instance;
        } }

    /// <summary>
    /// Sets up resolution.
    /// </summary>
    void Start()
    {
        ResolutionController resoCon = FindObjectOfType(typeof(ResolutionController)) as ResolutionController;

        // Reparents under the ResolutionController so this manager follows its scaling; local
        // scale is set back to one because the parent setter keeps the old world scale.
        if (resoCon != null) {
            transform.parent = resoCon.transform;
            transform.localScale = Vector3.one;
        }

        // Keeps a single manager: the first one whose Start runs destroys the GameObject of every
        // other Mng_UIMoving in the scene.
        Mng_UIMoving[] managersInScene = FindObjectsOfType(typeof(Mng_UIMoving)) as Mng_UIMoving[];
        if (managersInScene != null && managersInScene.Length > 1)
        {
            for (int i = 0; i < managersInScene.Length; i++) {
                if (managersInScene[i] != this) {
                    // Disabled so its own Start, if still pending this frame, does not run.
                    managersInScene[i].enabled = false;
                    Destroy(managersInScene[i].gameObject);
                }
            }
        }
    }

    //scaleanimation

    #region CreateAndDestroy
    /// <summary>
    /// UIMove_ScaleUp
    /// </summary>
    /// <param name="go">Go.</param>
    public void UIMove_ScaleUp(GameObject go, float animTime, bool IsPosNotControl)
    {
        go.SetActive(true);

        // ポジションをコントロールするかしないのかの判断
        if (!IsPosNotControl) {
            go.transform.position = new Vector3(0f, 0f, go.transform.position.z);
        }

        // The current scale is the target: the object drops to half size and bounces back with
        // easeOutElastic, e.g. a (2,2,1) panel starts at (0.5,0.5,0.5) and returns to (2,2,1).
        Vector3 scale = go.transform.localScale;
        go.transform.localScale = Vector3.one * 0.5f;

        iTween.ScaleTo(go, iTween.Hash("scale", scale, "easeType", iTween.EaseType.easeOutElastic, "time", animTime));
        // Sets the exact stored scale once animTime has passed, whatever state the elastic tween
        // left the object in.
        StartCoroutine(ScaleUpEndAction(go, scale, animTime));
    }

    IEnumerator ScaleUpEndAction(GameObject go, Vector3 scale, float animTime)
    {
        yield return new WaitForSeconds(animTime);

        // Skips the final scale if the object was destroyed during the wait.
        if (go != null) {
            go.transform.localScale = scale;
        }
    }

    /// <summary>
    /// UIMove_ScaleUp_WithOpeningVector
    /// </summary>
    /// <param name="go">Go.</param>
    /// <param name="opendVector">Opend vector.</param>
    public void UIMove_ScaleUp(GameObject go, Vector3 opendVector, float animTime)
    {
        go.SetActive(true);

        // The object starts at opendVector at one tenth of its scale, then scales and moves
        // linearly to the centre, keeping opendVector.z, over the same animTime.
        go.transform.position = opendVector;

        Vector3 scale = go.transform.localScale;
        go.transform.localScale = Vector3.one * 0.1f;

        iTween.ScaleTo(go, iTween.Hash("scale", scale, "easeType", iTween.EaseType.linear, "time", animTime));
        // oncomplete calls DelayFlagChange on this manager's GameObject, which releases the
        // waiting PunchedEndAction.
        iTween.MoveTo(go, iTween.Hash("position", new Vector3(0f, 0f, opendVector.z), "easeType", iTween.EaseType.linear, "time", animTime,
                                      "oncomplete", "DelayFlagChange", "oncompletetarget", gameObject));

        StartCoroutine(PunchedEndAction(go, scale, animTime));
    }

    /// <summary>
    /// One flag shared by every pending PunchedEndAction; the move's completion callback sets it
    /// and the coroutine that acts on it clears it.
    /// </summary>
    private bool delayFlag = false;
    void DelayFlagChange()
    {
        delayFlag = true;
    }

    /// <summary>
    /// Checks the shared flag and waits between checks, resuming no sooner than the next frame,
    /// then adds a 0.5 s punch of 20% on top of the settled scale.
    /// </summary>
    IEnumerator PunchedEndAction(GameObject go, Vector3 scale, float animTime)
    {
        while (true) {
            if (delayFlag) {
                break;
            }

            yield return new WaitForSeconds(0.001f);
        }

        iTween.PunchScale(go, iTween.Hash("amount", Vector3.one * 0.2f,
                                          "easeType", iTween.EaseType.easeOutElastic, "time", 0.5f));

        // Cleared so the next opening waits for its own move to finish.
        delayFlag = false;
    }

    /// <summary>
    /// Mngs the U imoving_ customization_ deactivation.
    /// </summary>
    /// <param name="go">Go.</param>
    public void UIMove_ScaleDown(GameObject go, bool IsDestroy, GameObject back = null)
    {
        // Input stays locked until ScaleRestoration unlocks it after the delay.
        UIManager.instance.LockInput();

        // Shrinks to zero over 0.15 s; onstart sends ButtonDisabled to this manager's GameObject
        // as the tween begins.
        FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");
        iTween.ScaleTo(go, iTween.Hash("scale", Vector3.zero, "easeType", iTween.EaseType.linear, "time", 0.15f,
                                       "onstart", "ButtonDisabled", "onstarttarget", gameObject));

        // The 0.2 s restore delay is longer than the 0.15 s shrink, so the object is parked only
        // after it has vanished; the parking point is five screen widths and heights out, at the
        // object's current z.
        StartCoroutine(ScaleRestoration(go, new Vector3(Screen.width * 5, Screen.height * 5, go.transform.position.z), 0.2f, IsDestroy, back));
    }

    /// <summary>
    /// Mngs the U imoving_ customization_ deactivation_ with closing vector.
    /// </summary>
    /// <param name="go">Go.</param>
    /// <param name="closedVector">Closed vector.</param>
    public void UIMove_ScaleDown(GameObject go, Vector3 closedVector, GameObject back)
    {
        // Works like the other close, plus a 0.15 s move toward closedVector, and this variant
        // always keeps the object instead of destroying it.
        UIManager.instance.LockInput();

        FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");
        iTween.ScaleTo(go, iTween.Hash("scale", Vector3.zero, "easeType", iTween.EaseType.linear, "time", 0.15f,
                                       "onstart", "ButtonDisabled", "onstarttarget", gameObject));

        iTween.MoveTo(go, iTween.Hash("position", closedVector, "easeType", iTween.EaseType.linear, "time", 0.15f));

        StartCoroutine(ScaleRestoration(go, new Vector3(Screen.width * 5, Screen.height * 5, go.transform.position.z), 0.2f, false, back));
    }

    /// <summary>
    /// Runs after delayTime: destroys go when IsDestroy is true, otherwise readies it for reuse;
    /// input is unlocked in every case, even if go was destroyed elsewhere in the meantime.
    /// </summary>
    IEnumerator ScaleRestoration(GameObject go, Vector3 endPosition, float delayTime, bool IsDestroy, GameObject back)
    {
        yield return new WaitForSeconds(delayTime);

        if (go != null) {
            if (IsDestroy) {
                Destroy(go);
            } else {
                go.transform.position = endPosition;
                // Scale returns to the ResolutionController's heightRevision factor, since the
                // shrink left it at zero.
                go.transform.localScale = Vector3.one * ResolutionController.heightRevision;

                // Removing every iTween on the object stops any unfinished tween from moving or
                // scaling it after it is parked.
                iTween[] its = go.GetComponents<iTween>();
                for (int i = 0; i < its.Length; i++) {
                    if (its[i] != null) {
                        Destroy(its[i]);
                    }
                }

                // back is destroyed only on the keep-alive path; when IsDestroy is true it is left
                // in place.
                if (back != null) {
                    Destroy(back);
                }

                go.SetActive(false);
            }
        }

        UIManager.instance.UnlockInput();
    }
    #endregion

    public void UIBtnClickMotion(List<GameObject> go, CV.ClickMotion clickMotion)
    {
        // The enum is switched on its numeric value; any value other than 0, 1 or 2 plays no
        // motion.
        int enSaClickMotion = System.Convert.ToInt32(clickMotion);

        switch (enSaClickMotion) {
            case 0: // ElasticityScale

                StartCoroutine(ElasticityScaleMotion(go, 0.8f));
                break;

            case 1: // Soft

                StartCoroutine(SoftMotion(go, 0.8f));
                break;

            case 2: // Punch
                StartCoroutine(PunchScaleMotion(go, 0.8f));
                break;
        }
    }

    IEnumerator ElasticityScaleMotion(List<GameObject> go, float motionTime)
    {
        // Copies the targets and clears the caller's list at once, so the caller can refill it
        // while the coroutine works on the copy.
        List<GameObject> Go = new List<GameObject>(go);
        go.Clear();

        // clean up first.
        for (int i = 0; i < Go.Count; i++) {
            // Removes an iTween per object and resets it to unit scale, so repeated clicks always
            // start from the same size.
            iTween it = Go[i].GetComponent<iTween>();
            if (it != null) {
                Destroy(it);
            }

            Go[i].transform.localScale = Vector3.one;
        }

        // Waits for the end of the frame so the destroyed tweens are gone before new ones are
        // added.
        yield return new WaitForEndOfFrame();

        Vector3[] scale = new Vector3[Go.Count];
        for (int i = 0; i < Go.Count; i++) {
            scale[i] = Go[i].transform.localScale;
            // Shrinks x and y to 90% and sets z to 1, then springs back; from unit scale that is
            // (0.9,0.9,1) to (1,1,1) over motionTime.
            Go[i].transform.localScale = new Vector3(scale[i].x * 0.9f, scale[i].y * 0.9f, 1f);

            iTween.ScaleTo(Go[i], iTween.Hash("scale", scale[i], "easeType", iTween.EaseType.easeOutElastic, "time", motionTime));
        }
    }

    IEnumerator PunchScaleMotion(List<GameObject> go, float motionTime)
    {
        List<GameObject> Go = new List<GameObject>(go);
        go.Clear();

        for (int i = 0; i < Go.Count; i++) {
            iTween it = Go[i].GetComponent<iTween>();
            if (it != null) {
                Destroy(it);
            }

            Go[i].transform.localScale = Vector3.one;
        }

        yield return new WaitForEndOfFrame();

        for (int i = 0; i < Go.Count; i++) {
            // The punch amount is half the current x and y, which is 0.5 after the reset to unit
            // scale; no time is passed, so iTween's default applies.
            iTween.PunchScale(Go[i], iTween.Hash("amount", new Vector3(Go[i].transform.localScale.x * 0.5f, Go[i].transform.localScale.y * 0.5f, 1f) ,
                                                 "easeType", iTween.EaseType.easeInBack));
        }
    }

    IEnumerator SoftMotion(List<GameObject> go, float motionTime)
    {
        // Unlike the other motions, this one works on the caller's list directly and clears it
        // only after the tweens have started.
        for (int i = 0; i < go.Count; i++) {
            iTween it = go[i].GetComponent<iTween>();
            if (it != null) {
                Destroy(it);
            }

            go[i].transform.localScale = Vector3.one;
        }

        yield return new WaitForEndOfFrame();

        Vector3[] scale = new Vector3[go.Count];
        for (int i = 0; i < go.Count; i++) {
            scale[i] = go[i].transform.localScale;
            go[i].transform.localScale = new Vector3(scale[i].x * 0.9f, scale[i].y * 0.9f, 1f);

            iTween.ScaleTo(go[i], iTween.Hash("scale", scale[i], "easeType", iTween.EaseType.easeOutBack, "time", motionTime));
        }

        go.Clear();
    }

    public void RepeatPunchScale(GameObject go, float delay)
    {
        Transform goTrs = go.transform;

        // Loops a punch of 20% of the current x and y scale after delay seconds; it keeps looping
        // until the iTween is removed.
        iTween.PunchScale(go, iTween.Hash("amount", new Vector3(goTrs.localScale.x * 0.2f, goTrs.localScale.y * 0.2f, 1f) ,
                                          "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.loop, "delay", delay));
    }
}
