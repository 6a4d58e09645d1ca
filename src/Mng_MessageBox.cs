/*
 * Manages the game's message box popups from one scene object. Box prefabs are loaded from
 * Resources and kept as inactive children. The CreateMessageBox_ and CreateMiniBox_ methods fetch
 * a box by name, position it and call its Init. Popups that should dim what lies behind them are
 * registered with PopupStart_BlackScreenPosition and released with PopupEnd_BlackScreenPosition.
 * Two parallel lists, kept sorted by z, decide where the shared Effect_Fade screen sits and which
 * script it targets. Some creators first check the server connection and may replace the requested
 * box with a limited package offer on a one-in-two roll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mng_MessageBox : MonoBehaviour
{
    /// <summary>
    /// CreateMessageBox_Select compares selectNumber against 3 directly, which is the value of
    /// BOX_SELECT_CASH here.
    /// </summary>
    public enum E_SelectType { BOX_SELECT_MONEY = 2, BOX_SELECT_CASH = 3 }
    /// <summary>
    /// Selects which pool list PoolCoroutine records clones in: Common goes to GamePoolObject,
    /// which PoolOutObject clears with its IsDestroy_InGame flag; Main goes to MainPoolObject and
    /// Home to HomePoolObject.
    /// </summary>
    public enum BoxLocation
    {
        Common,
        Main,
        Home,
    }

    /// <summary>
    /// Filled lazily by the instance getter and cleared in OnApplicationQuit; Start never assigns
    /// it.
    /// </summary>
    private static Mng_MessageBox s_Instance = null;

    public static Mng_MessageBox instance
    {
        get
        {
            // The scene search runs only while the cache compares equal to null, which also
            // happens after the cached manager is destroyed, so a destroyed copy triggers a fresh
            // search. If no manager exists in the scene, the getter returns null.
            if (s_Instance == null)
            {
                s_Instance =
                  FindObjectOfType(typeof(Mng_MessageBox)) as Mng_MessageBox;
            }

            return s_Instance;
        }
    }

    /* 메세지 박스 팝업 리스트 */
    private List<GameObject> listPopup = new List<GameObject>();

    /* 메세지 박스 팝업 리스트의 부모스크립트 */
    /* 메세지 박스가 생성 될 때 부모스크립트를 어둡게 합니다. */
    private List<MonoBehaviour> listScript = new List<MonoBehaviour>();

    /// <summary>
    /// Holds clones made by PoolCoroutine, grouped by BoxLocation so PoolOutObject can destroy one
    /// group at a time. GetPooledObject never reads these lists; it finds boxes by searching this
    /// object's children by name.
    /// </summary>
    List<GameObject> GamePoolObject = new List<GameObject>();
    List<GameObject> MainPoolObject = new List<GameObject>();
    List<GameObject> HomePoolObject = new List<GameObject>();

    void Start()
    {
        ResolutionController rc =
             FindObjectOfType(typeof(ResolutionController)) as ResolutionController;

        // Assigning transform.parent keeps the current world scale, so localScale is set back to
        // one afterwards to adopt the parent's scale as it is.
        if (rc != null)
        {
            transform.parent = rc.transform;
            transform.localScale = Vector3.one;
        }

        Mng_MessageBox[] m = FindObjectsOfType(typeof(Mng_MessageBox)) as Mng_MessageBox[];
        // Every other Mng_MessageBox found is destroyed and this one is kept. The static cache is
        // not updated here, so instance may still name a destroyed copy until that copy compares
        // equal to null and the getter searches again.
        if (m != null && m.Length > 1)
        {
            for (int i = 0; i < m.Length; i++)
            {
                if (m[i] != this)
                    Destroy(m[i].gameObject);
            }
        }
    }

    void OnApplicationQuit()
    {
        // Clearing the cache here means any later access searches the scene again instead of
        // returning the old reference.
        s_Instance = null;
    }

    /// <summary>
    /// Registers popup mb under the fade screen. alpha is the fade target handed to Effect_Fade,
    /// and script is stored at the same index as mb. IsNotAddedBackBtnStack set to true skips the
    /// back button stack. Each call pairs with a later PopupEnd_BlackScreenPosition, which removes
    /// the lowest-z entry.
    /// </summary>
    public void PopupStart_BlackScreenPosition(GameObject mb, float alpha, MonoBehaviour script = null, bool IsNotAddedBackBtnStack = false)
    {
        // Destroyed popups are purged first, so the duplicate check and the z comparisons below
        // never read a dead entry.
        CheckEmptyListPopup();

        bool IsCheckRestart = false;
        for (int i = 0; i < listPopup.Count; i++)
        {
            if (mb == listPopup[i])
            {
                IsCheckRestart = true;
                break;
            }
        }

        // A popup that is already registered is ignored entirely: it gets no second back stack
        // entry, no extra list slot and no fade change.
        if (IsCheckRestart)
            return;

        if (!IsNotAddedBackBtnStack)
        {
            // Each new popup gets a BackState of type "Off" on the back button stack unless the
            // caller opts out. Nothing is pushed when BackButtonManager has no instance.
            string type = "Off";

            // 백버튼 스택에 추가.
            if (BackButtonManager.Instance != null)
                BackButtonManager.Instance.AddStack(new BackState(mb, type));
        }

        //리스트에 게임 오브젝트를 담습니다.
        listPopup.Add(mb);
        // listPopup and listScript are parallel lists, so index i in one always pairs with index i
        // in the other. That is why every add, swap and removal in this class touches both lists.
        // script defaults to null.
        listScript.Add(script);

        // Z값 순으로 정렬시킵니다.
        {
            GameObject tmp;
            MonoBehaviour tmpScript;
            // Sorts into descending z, so the last entry has the lowest z. Trace with z values 5,
            // 2, 8: at i 0, the comparison 5 < 8 swaps to give 8, 2, 5; at i 1, the comparison 2 <
            // 5 swaps to give 8, 5, 2.
            for (int i = 0; i < listPopup.Count; i++)
            {
                for (int j = i; j < listPopup.Count; j++)
                {
                    if (listPopup[i].transform.position.z < listPopup[j].transform.position.z)
                    {
                        tmp = listPopup[i];
                        listPopup[i] = listPopup[j];
                        listPopup[j] = tmp;

                        tmpScript = listScript[i];
                        listScript[i] = listScript[j];
                        listScript[j] = tmpScript;
                    }
                }
            }
        }

        //리스트에 추가한 오브젝트가 최초일 경우 Effect_Fade의 FadeIn 함수를 호출합니다.
        if (listPopup.Count == 1 || alpha > 0.3f)
        {
            // The fade runs when this is the only popup, or when more than 0.3 alpha is requested
            // over existing popups. For example, a second popup with alpha 0.5 fades in again to
            // 0.5, while one with alpha 0.2 leaves the current fade alone.
            if(Effect_Fade.Instance != null)
                Effect_Fade.Instance.StartFadeIn(0.3f, alpha);
        }

        // 가장 낮은 z축값을 가진 오브젝트의 스크립트로 이징을 걸 대상을 변경합니다.
        float lowestZ = listPopup[0].transform.position.z;
        Effect_Fade.Instance.SetScript(listScript[0]);
        // Keeps the smallest z seen. Because the test is >=, a tie goes to the later index, and
        // after the sort the final SetScript target is the last entry's script. With popups at z
        // -2 and -5, lowestZ ends at -5 and the fade moves to z -4.9, which is 0.1 above the
        // lowest popup.
        if (listPopup.Count > 1)
            for (int i = 1; i < listPopup.Count; i++)
            {

                if (lowestZ >= listPopup[i].transform.position.z)
                {
                    lowestZ = listPopup[i].transform.position.z;
                    Effect_Fade.Instance.SetScript(listScript[i]);
                }
            }

        //fade 오브젝트를 가장 낮은 z축값의 오브젝트 바로 뒤로 옮깁니다.
        if (Effect_Fade.Instance != null)
            Effect_Fade.Instance.transform.position = new Vector3(0f, 0f, lowestZ + 0.1f);
    }

    /// <summary>
    /// Drops the last entry of the sorted lists, which after PopupStart_BlackScreenPosition's sort
    /// is the popup with the lowest z. The closing popup is not passed in, so this suits a caller
    /// closing that popup. If the lists are empty after purging destroyed entries, the call does
    /// nothing.
    /// </summary>
    public void PopupEnd_BlackScreenPosition()
    {
        CheckEmptyListPopup();
        if (listPopup.Count <= 0)
            return;

        /* 리스트의 마지막 원소를 지웁니다. */
        listPopup.RemoveAt(listPopup.Count - 1);
        // Both lists are shortened together to keep their indexes paired.
        listScript.RemoveAt(listScript.Count - 1);


        //리스트에서 삭제해도 아직 오브젝트가 남아 있을 경우, 맨 뒤에 있는 오브젝트의 z 축 값에 Fade를 변경합니다.
        if (listPopup.Count <= 0)
        {
            // With no popups left, the fade goes to zero alpha over 0.1 and loses its script
            // target.
            if(Effect_Fade.Instance != null)
                Effect_Fade.Instance.StartFadeOut(0.1f, 0.0f);

            Effect_Fade.Instance.ClearScript();
        }
        else
        {
            // 가장 낮은 z축값을 가진 오브젝트의 스크립트로 이징을 걸 대상을 변경합니다.
            float lowestZ = listPopup[0].transform.position.z;
            // Recomputes the lowest z and its script for the popups still registered, exactly as
            // PopupStart_BlackScreenPosition does, then moves the fade 0.1 above that z.
            Effect_Fade.Instance.SetScript(listScript[0]);
            if (listPopup.Count > 1)
                for (int i = 1; i < listPopup.Count; i++)
                {
                    if (lowestZ >= listPopup[i].transform.position.z)
                    {
                        lowestZ = listPopup[i].transform.position.z;
                        Effect_Fade.Instance.SetScript(listScript[i]);
                    }
                }
            //fade 오브젝트를 가장 낮은 z축값의 오브젝트 바로 뒤로 옮깁니다.
            if (Effect_Fade.Instance != null)
                Effect_Fade.Instance.transform.position = new Vector3(0f, 0f, lowestZ + 0.1f);
        }
    }


    /* BackButtonManager가 clearStack을 한 후 리스트에 oncllickcallback이 없는 뒷 쪽 물체들이 리스트에서 없어지지 않는 것을 방지 */
    private void CheckEmptyListPopup()
    {
        // Removes one null entry per pass and then rescans, because RemoveAt shifts later items
        // down and a continued loop would skip the next one. The loop ends on the first pass that
        // finds nothing. Destroyed GameObjects compare equal to null in Unity, so this catches
        // popups destroyed without a PopupEnd_BlackScreenPosition call.
        while (true)
        {
            bool b = false;
            for (int i = 0; i < listPopup.Count; i++)
            {
                if (listPopup[i] == null)
                {
                    b = true;
                    listPopup.RemoveAt(i);
                    listScript.RemoveAt(i);
                    break;
                }
            }

            if (b == false)
                break;
        }
    }

    /// <summary>
    /// Forgets every registered popup and the fade's script target, without fading out and without
    /// touching the back button stack.
    /// </summary>
    public void ListPopupClear()
    {
        listPopup.Clear();
        listScript.Clear();
        Effect_Fade.Instance.ClearScript();
    }

    public void ObjectPooling(string path, BoxLocation box)
    {
        // path is relative to Prefabs/MessageBox/; for example, "2" loads the same folder that
        // GetPooledObject falls back to. The call returns at once, and the clones appear over the
        // following frames.
        StartCoroutine(PoolCoroutine("Prefabs/MessageBox/" + path, box));
    }

    // 인게임에서 사용됐던 오브젝트 모두 파괴. true는 파괴, false는 유지
    public void PoolOutObject(bool IsDestroy_InGame, bool IsDestroy_InMain, bool IsDestroy_InHome)
    {
        // Each flag handles its own list independently: every object in the list is destroyed,
        // then entries that compare equal to null are dropped.
        if (IsDestroy_InGame)
        {
            for (int i = 0; i < GamePoolObject.Count; i++)
            {
                Destroy(GamePoolObject[i]);
            }

            // Removes one null entry per pass and rescans after each RemoveAt, so items shifted
            // down by a removal are not skipped.
            while (true)
            {
                bool flag = false;
                for (int i = 0; i < GamePoolObject.Count; i++)
                {
                    if (GamePoolObject[i] == null)
                    {
                        flag = true;
                        GamePoolObject.RemoveAt(i);
                        break;
                    }
                }

                if (!flag)
                    break;
            }
        }

        // Applies the same destroy and prune steps to MainPoolObject, which holds clones pooled
        // with BoxLocation.Main.
        if (IsDestroy_InMain)
        {
            for (int i = 0; i < MainPoolObject.Count; i++)
            {
                Destroy(MainPoolObject[i]);
            }

            while (true)
            {
                bool flag = false;
                for (int i = 0; i < MainPoolObject.Count; i++)
                {
                    if (MainPoolObject[i] == null)
                    {
                        flag = true;
                        MainPoolObject.RemoveAt(i);
                        break;
                    }
                }

                if (!flag)
                    break;
            }
        }

        // Applies the same destroy and prune steps to HomePoolObject, which holds clones pooled
        // with BoxLocation.Home.
        if (IsDestroy_InHome)
        {
            for (int i = 0; i < HomePoolObject.Count; i++)
            {
                Destroy(HomePoolObject[i]);
            }

            while (true)
            {
                bool flag = false;
                for (int i = 0; i < HomePoolObject.Count; i++)
                {
                    if (HomePoolObject[i] == null)
                    {
                        flag = true;
                        HomePoolObject.RemoveAt(i);
                        break;
                    }
                }

                if (!flag)
                    break;
            }
        }
    }

    /// <summary>
    /// Loads every GameObject prefab under path and clones one per 0.2 seconds of scaled time.
    /// Pooling N prefabs therefore takes about N × 0.2 seconds; for example, 10 prefabs take about
    /// 2 seconds.
    /// </summary>
    IEnumerator PoolCoroutine(string path, BoxLocation box)
    {
        UnityEngine.Object[] objs = Resources.LoadAll(path, typeof(GameObject));

        for (int i = 0; i < objs.Length; i++)
        {
            GameObject poolObj = Instantiate(objs[i]) as GameObject;
            // Copying the prefab name removes the "(Clone)" suffix, which is what lets
            // GetPooledObject find this clone by the prefab's name.
            poolObj.name = objs[i].name;
            Transform tf = poolObj.transform;

            tf.parent = transform;
            // The new x is built from the old y and the new y from the old x, each multiplied by
            // ResolutionController.heightRevision; z is unchanged. For example, a prefab scaled 1
            // by 1 with heightRevision 1.2 ends at 1.2 by 1.2.
            tf.localScale = new Vector3(tf.localScale.y * ResolutionController.heightRevision, tf.localScale.x * ResolutionController.heightRevision, tf.localScale.z);

            // The clone stays active during this wait and is recorded and hidden only afterwards.
            yield return new WaitForSeconds(0.2f);

            // Exactly one of the three lists receives the clone, chosen by box.
            if (box == BoxLocation.Common)
            {
                GamePoolObject.Add(poolObj.gameObject);
            }
            if (box == BoxLocation.Main)
            {
                MainPoolObject.Add(poolObj.gameObject);
            }
            if (box == BoxLocation.Home)
            {
                HomePoolObject.Add(poolObj.gameObject);
            }

            poolObj.SetActive(false);
        }


        // Runs after the last clone, or immediately when the folder is empty. stayFlag is set on
        // the first Mng_Preloading found, if there is one.
        Mng_Preloading mp =
            FindObjectOfType(typeof(Mng_Preloading)) as Mng_Preloading;

        if (mp != null)
        {
            mp.stayFlag = true;
        }
    }

    /// <summary>
    /// Wraps the name lookup below and moves the result to the given world position; the position
    /// is ignored only when the lookup returns null.
    /// </summary>
    public GameObject GetPooledObject(string Name, Vector3 position)
    {
        GameObject tmp;

        tmp = GetPooledObject(Name);

        if (tmp != null)
        {
            tmp.transform.position = position;
        }

        return tmp;
    }

    GameObject GetPooledObject(string Name)
    {
        // Passing true includes inactive objects, which is how hidden pooled boxes are found. The
        // result also contains this object's own transform and searches all descendants, not only
        // direct children.
        Transform[] tfs = GetComponentsInChildren<Transform>(true);
        GameObject ret = null;

        bool flag = true;

        // 풀링되어 있는 오브젝트를 검색합니다.
        for (int i = 0; i < tfs.Length; i++)
        {
            // The first exact, case-sensitive name match wins and is activated even if it is
            // already active. Two requests for the same name in a row therefore return the same
            // object, not a second copy.
            if (tfs[i].name.Equals(Name))
            {
                flag = false;
                tfs[i].gameObject.SetActive(true);
                ret = tfs[i].gameObject;
                break;
            }
        }

        // 없을 경우 추가로 생성합니다.
        if (flag)
        {
            // Falls back to the 2 subfolder only. A box pooled from any other folder must already
            // exist as a child to be found.
            string path = "Prefabs/MessageBox/2/" + Name;

            GameObject tmp;
            // If no prefab exists at this path, Instantiate receives null and throws.
            tmp = Instantiate(Resources.Load(path, typeof(GameObject))) as GameObject;

            // 사이즈 조정.
            tmp.transform.localScale = new Vector3(tmp.transform.localScale.y * ResolutionController.heightRevision, tmp.transform.localScale.x * ResolutionController.heightRevision, tmp.transform.localScale.z);

            // Here scale is set before parenting, while PoolCoroutine parents first. Because
            // assigning parent keeps world scale, the two orders store the same local scale only
            // when this object's world scale is one.
            tmp.transform.parent = this.transform;

            ret = tmp;
        }

        return ret;
    }

    public void CreateMessageBox_Ready(Vector3 createPoint, int myMissionLevel,
                                    int myEpisode, int myStage, Vector3 animPos)
    {
        GameObject newbox = GetPooledObject("MessageBox_Ready", createPoint);

        MessageBox_Ready mReady = newbox.GetComponent<MessageBox_Ready>();

        // This creator and the next two call Init only when the prefab carries the matching
        // component. Otherwise the box is shown and positioned but left uninitialized.
        if (mReady != null)
        {
            mReady.Init(myMissionLevel, myEpisode, myStage, animPos);
        }
    }

    public void CreateMessageBox_IsHardLevel(Vector3 createPoint, int myMissionLevel,
                                    int myEpisode, int myStage, Vector3 animPos)
    {
        GameObject newbox = GetPooledObject("MessageBox_IsHardLevel", createPoint);

        MessageBox_IsHardLevel MIHL = newbox.GetComponent<MessageBox_IsHardLevel>();

        if (MIHL != null)
        {
            MIHL.Init(myMissionLevel, myEpisode, myStage, animPos);
        }
    }

    public void CreateMessageBox_SelfSelectLevel(Vector3 createPoint, GameObject callback,
                                      int normalEpisode, int normalStage, int hardEpisode, int hardStage)
    {
        GameObject newbox = GetPooledObject("MessageBox_SelfSelectLevel", createPoint);
        MessageBox_SelfSelectLevel mSelect = newbox.GetComponent<MessageBox_SelfSelectLevel>();

        if (mSelect != null)
        {
            mSelect.Init(callback, normalEpisode, normalStage, hardEpisode, hardStage);
        }
    }

    public void CreateMessageBox_Select(Vector3 createPoint, int selectNumber, GameObject nowGameObject = null)
    {
        bool IsCreate = true;
        // selectNumber 3 requires both a working network and OnServerStatus; any other number
        // always creates the box.
        if (selectNumber == 3)
        {
            // 서버와 연결되어 있을 때만 생성합니다.
            IsCreate = Mng_Server.Instance.CheckNetworkState() && Mng_Server.Instance.OnServerStatus;
        }

        // When the check fails, no MessageBox_Select is taken from the pool. Instead, a
        // MessageBox_Yes warning appears at x 0, y 0 and the requested z.
        if (IsCreate)
        {
            GameObject newbox = GetPooledObject("MessageBox_Select", createPoint);
            MessageBox_Select mSelect = newbox.GetComponent<MessageBox_Select>();

            if (newbox != null)
            {
                mSelect.Init(selectNumber, nowGameObject, true);
            }
        }
        else
        {
            // 서버가 꺼져 있으니 다음에 하라는 팝업 출력
            CheckNetworkMessageBox(createPoint.z);
        }
    }

    /// <summary>
    /// Uses the same server gate as the single-object overload; the two objects are passed to Init
    /// in order.
    /// </summary>
    public void CreateMessageBox_Select(Vector3 createPoint, int selectNumber, GameObject nowGameObject1, GameObject nowGameObject2)
    {
        bool IsCreate = true;
        if (selectNumber == 3)
        {
            // 서버와 연결되어 있을 때만 생성합니다.
            IsCreate = Mng_Server.Instance.CheckNetworkState() && Mng_Server.Instance.OnServerStatus;
        }

        if (IsCreate)
        {
            GameObject newbox = GetPooledObject("MessageBox_Select", createPoint);
            MessageBox_Select mSelect = newbox.GetComponent<MessageBox_Select>();

            if (newbox != null)
            {
                mSelect.Init(selectNumber, nowGameObject1, nowGameObject2, true);
            }
        }
        else
        {
            // 서버가 꺼져 있으니 다음에 하라는 팝업 출력
            CheckNetworkMessageBox(createPoint.z);
        }
    }


    public void CreateMessageBox_SATI_MINISATI(Vector3 createPoint, CV.POPUP popup)
    {
        GameObject newbox = GetPooledObject("MessageBox_SATI_MINISATI", createPoint);
        MessageBox_SATI_MINISATI SM = newbox.GetComponent<MessageBox_SATI_MINISATI>();

        if (newbox != null)
        {
            SM.Init(popup);
        }
    }

    public void CreateMessageBox_State(Vector3 createPoint)
    {
        GameObject newbox = GetPooledObject("MessageBox_State", createPoint);

        MessageBox_State mState = newbox.GetComponent<MessageBox_State>();

        if (newbox != null)
        {
            mState.Init();
        }
    }

    public void CreateMessageBox_Option(Vector3 createPoint, MessageBox_Option.STATE state)
    {
        GameObject newbox = GetPooledObject("MessageBox_Option", createPoint);
        MessageBox_Option mOption = newbox.GetComponent<MessageBox_Option>();

        if (newbox != null)
        {
            mOption.Init(state, true);
        }
    }

    /// <summary>
    /// AnimationFlag defaults to true and is forwarded to Init. The overload below takes two slot
    /// numbers instead and, by name, reuses the same pooled MessageBox_Inventory object.
    /// </summary>
    public void CreateMessageBox_Inventory(Vector3 createPoint, GameObject callbackObject, string baseFunction, int slotIndex, bool AnimationFlag = true)
    {
        GameObject newbox = GetPooledObject("MessageBox_Inventory", createPoint);
        MessageBox_Inventory mb = newbox.GetComponent<MessageBox_Inventory>();

        if (newbox != null)
        {
            mb.Init(callbackObject, baseFunction, slotIndex, AnimationFlag);
        }
    }

    public void CreateMessageBox_Inventory(Vector3 createPoint, GameObject callbackObject, string baseFunction, int slot0, int slot1)
    {
        GameObject newbox = GetPooledObject("MessageBox_Inventory", createPoint);
        MessageBox_Inventory mb = newbox.GetComponent<MessageBox_Inventory>();

        if (newbox != null)
        {
            mb.Init(callbackObject, baseFunction, slot0, slot1);
        }
    }

    public void CreateMessageBox_MiniSATIPickUp(Vector3 createPoint, GameObject callbackObject)
    {
        GameObject newbox = GetPooledObject("MessageBox_MiniSATIPickUp", createPoint);
        MessageBox_MiniSATIPickUp mb = newbox.GetComponent<MessageBox_MiniSATIPickUp>();

        if (newbox != null)
        {
            mb.Init(callbackObject);
        }
    }

    public void CreateMessageBox_MiniSATIInfo(Vector3 createPoint, int MiniSATIIndex)
    {
        GameObject newbox = GetPooledObject("MessageBox_MiniSATIInfo", createPoint);
        MessageBox_MiniSATIInfo mb = newbox.GetComponent<MessageBox_MiniSATIInfo>();

        if (newbox != null)
        {
            mb.Init(MiniSATIIndex);
        }
    }

    public void CreateMessageBox_FusionLab(Vector3 createPoint, GameObject callbackObject)
    {
        GameObject newbox = GetPooledObject("MessageBox_FusionLab", createPoint);
        MessageBox_FusionLab mb = newbox.GetComponent<MessageBox_FusionLab>();

        if (newbox != null)
        {
            mb.Init(callbackObject);
        }
    }

    public void CreateMessageBox_Dictionary(Vector3 createPoint, int selectNumber, GameObject nowGameObject, bool AnimationFlag)
    {
        GameObject newbox = GetPooledObject("MessageBox_Dictionary", createPoint);
        MessageBox_Dictionary Md = newbox.GetComponent<MessageBox_Dictionary>();

        if (newbox != null)
        {
            Md.Init(selectNumber, nowGameObject, AnimationFlag);
        }
    }

    public void CreateMessageBox_Refrigerator(Vector3 createPoint, GameObject callbackObject)
    {
        GameObject newbox = GetPooledObject("MessageBox_Refrigerator", createPoint);
        MessageBox_Refrigerator mb = newbox.GetComponent<MessageBox_Refrigerator>();

        if (newbox != null)
        {
            mb.Init(callbackObject);
        }
    }

    public void CreateMessageBox_Furniture(Vector3 createPoint, int selectNumber, GameObject callbackObject)
    {
        GameObject newbox = GetPooledObject("MessageBox_Furniture", createPoint);
        MessageBox_Furniture mb = newbox.GetComponent<MessageBox_Furniture>();

        if (newbox != null)
        {
            mb.Init(selectNumber, callbackObject);
        }
    }

    public void CreateMessageBox_Yes(Vector3 createPoint, string message)
    {
        GameObject newbox = GetPooledObject("MessageBox_Yes", createPoint);
        MessageBox_Yes mYes = newbox.GetComponent<MessageBox_Yes>();

        if (newbox != null)
        {
            mYes.Init(message);
        }
    }

    public void CreateMessageBox_YesNo(Vector3 createPoint, string message,
                            GameObject nowGameObject, string callBackFuntion, int packedState = 0)
    {
        // Set only when every offer condition below holds. When it is set, the YesNo box is not
        // shown at all, and message, nowGameObject and callBackFuntion go unused.
        bool IsCreateLimitedPackage = false;

        if (Mng_Server.Instance.CheckNetworkState() && Mng_Server.Instance.OnServerStatus)
        {
            // Only packedState 1 or 2 can trigger the offer; the default of 0 never does. The
            // user's gold package flag must read 0.
            if (packedState == 1 || packedState == 2)
            {
                if (GameData.userinfo.IsCheckPurchaseLimitedPackage_gold.get() == 0 &&
                    CV.LimitedPackage_Probability[0] > 0)
                {
                    // Random.Range with int bounds excludes the upper bound, so random is 0 or 1,
                    // giving one chance in two. The probability entry only gates the roll: any
                    // positive value gives the same odds.
                    int random = UnityEngine.Random.Range(0, 2);

                    if (random == 1)
                        IsCreateLimitedPackage = true;
                }
            }
        }

        if (IsCreateLimitedPackage)
            CreateMessageBox_LimitedPackage(createPoint, 0);
        else
        {
            GameObject newbox = GetPooledObject("MessageBox_YesNo", createPoint);
            MessageBox_YesNo mYesNo = newbox.GetComponent<MessageBox_YesNo>();

            if (newbox != null)
            {
                mYesNo.Init(message, nowGameObject, callBackFuntion, packedState);
            }
        }
    }

    /// <summary>
    /// Runs the same offer check as the overload above. Value reaches MessageBox_YesNo.Init only
    /// when no offer replaces the box.
    /// </summary>
    public void CreateMessageBox_YesNo(Vector3 createPoint, string message,
                        GameObject nowGameObject, string callBackFuntion, int packedState, int Value)
    {
        bool IsCreateLimitedPackage = false;

        if (Mng_Server.Instance.CheckNetworkState() && Mng_Server.Instance.OnServerStatus)
        {
            if (packedState == 1 || packedState == 2)
            {
                if (GameData.userinfo.IsCheckPurchaseLimitedPackage_gold.get() == 0 &&
                    CV.LimitedPackage_Probability[0] > 0)
                {
                    int random = UnityEngine.Random.Range(0, 2);

                    if (random == 1)
                        IsCreateLimitedPackage = true;
                }
            }
        }

        if (IsCreateLimitedPackage)
            CreateMessageBox_LimitedPackage(createPoint, 0);
        else
        {
            GameObject newbox = GetPooledObject("MessageBox_YesNo", createPoint);
            MessageBox_YesNo mYesNo = newbox.GetComponent<MessageBox_YesNo>();

            if (newbox != null)
            {
                mYesNo.Init(message, nowGameObject, callBackFuntion, packedState, Value);
            }
        }
    }

    public void CreateMessageBox_BuyBattery(Vector3 createPoint)
    {
        GameObject newbox = GetPooledObject("MessageBox_BuyBattery", createPoint);
        MessageBox_BuyBattery mBuy = newbox.GetComponent<MessageBox_BuyBattery>();

        if (newbox != null)
        {
            mBuy.Init();
        }
    }

    public void CreateMiniBox_SATI(Vector3 createPoint)
    {
        GameObject newbox = GetPooledObject("MiniBox_SATI", createPoint);
        MiniBox_SATI mini = newbox.GetComponent<MiniBox_SATI>();

        if (newbox != null)
        {
            mini.Init();
        }
    }

    public void CreateMiniBox_MiniSATI(Vector3 createPoint, string function, int slotIndex)
    {
        GameObject newbox = GetPooledObject("MiniBox_MiniSATI", createPoint);
        MiniBox_MiniSATI mini = newbox.GetComponent<MiniBox_MiniSATI>();

        if (newbox != null)
        {
            mini.Init(function, slotIndex);
        }
    }

    public void CreateMiniBox_Dictionary(Vector3 createPoint, bool isFind, CV.Dictionary dType, int type)
    {
        GameObject newbox = GetPooledObject("MiniBox_Dictionary", createPoint);
        MiniBox_Dictionary mini = newbox.GetComponent<MiniBox_Dictionary>();

        if (newbox != null)
        {
            mini.Init(isFind, dType, type);
        }
    }

    public void CreateMessageBox_CatReward(Vector3 createPoint, int catIndex, bool TrueIsGoldFalseIsCash)
    {
        GameObject newbox = GetPooledObject("MessageBox_CatReward", createPoint);
        MessageBox_CatReward mb = newbox.GetComponent<MessageBox_CatReward>();

        if (newbox != null)
        {
            mb.Init(catIndex, TrueIsGoldFalseIsCash);
        }
    }

    public void CreateMessageBox_CatRemainTimer(Vector3 createPoint)
    {
        // Reuses the MessageBox_CatReward prefab and calls ShowTimer instead of Init. Because
        // lookup is by name, this is the same object CreateMessageBox_CatReward uses.
        GameObject newbox = GetPooledObject("MessageBox_CatReward", createPoint);
        MessageBox_CatReward mb = newbox.GetComponent<MessageBox_CatReward>();

        if (newbox != null)
        {
            mb.ShowTimer();
        }
    }

    public void CreateMessageBox_TypeNote(Vector3 createPoint, int PlayType)
    {
        GameObject newbox = GetPooledObject("MessageBox_TypeNote", createPoint);
        MessageBox_TypeNote mb = newbox.GetComponent<MessageBox_TypeNote>();

        if (newbox != null)
        {
            mb.Init(PlayType);
        }
    }

    public void CreateMessageBox_MinisatiState(Vector3 createPoint, BoxState boxState, GameObject callBackObject, string callBackFuntion, int mIndex)
    {
        GameObject newbox = GetPooledObject("MessageBox_MinisatiState", createPoint);
        MessageBox_MinisatiState mb = newbox.GetComponent<MessageBox_MinisatiState>();

        if (newbox != null)
        {
            mb.Init(boxState, callBackObject, callBackFuntion, mIndex);
        }
    }

    public void CreateMessageBox_PassiveChange(Vector3 createPoint, int mIndex)
    {
        GameObject newbox = GetPooledObject("MessageBox_PassiveChange", createPoint);
        MessageBox_PassiveChange mb = newbox.GetComponent<MessageBox_PassiveChange>();

        if (newbox != null)
        {
            mb.Init(mIndex);
        }
    }

    public void CreateMessageBox_Timer(Vector3 createPoint, int index)
    {
        GameObject newbox = GetPooledObject("MessageBox_Timer", createPoint);
        MessageBox_Timer mb = newbox.GetComponent<MessageBox_Timer>();

        if (newbox != null)
        {
            mb.Init(index);
        }
    }

    public void CreateMessageBox_PassiveInfo(Vector3 createPoint, int satiType)
    {
        GameObject newbox = GetPooledObject("MessageBox_PassiveInfo", createPoint);
        MessageBox_PassiveInfo mb = newbox.GetComponent<MessageBox_PassiveInfo>();

        if (newbox != null)
        {
            mb.Init(satiType);
        }
    }

    public void CreateMessageBox_PassiveList(Vector3 createPoint, GameObject myObj)
    {
        GameObject newbox = GetPooledObject("MessageBox_PassiveList", createPoint);
        MessageBox_PassiveList mb = newbox.GetComponent<MessageBox_PassiveList>();

        if (newbox != null)
        {
            mb.Init(myObj);
        }
    }

    public void CreateMessageBox_DailyGift(Vector3 createPoint, bool IsNew)
    {
        GameObject newbox = GetPooledObject("MessageBox_DailyGift", createPoint);
        MessageBox_DailyGift mb = newbox.GetComponent<MessageBox_DailyGift>();

        if (newbox != null)
        {
            mb.Init(IsNew);
        }
    }

    public void CreateMiniBox_DailyGift(Vector3 createPoint, int giftNumber, int value, int FurnitureState, int ItemState)
    {
        GameObject newbox = GetPooledObject("MiniBox_DailyGift", createPoint);
        MiniBox_DailyGift mini = newbox.GetComponent<MiniBox_DailyGift>();

        if (newbox != null)
        {
            mini.Init(giftNumber, value, FurnitureState, ItemState);
        }
    }

    public void CreateMessageBox_AppRating(Vector3 createPoint)
    {
        GameObject newbox = GetPooledObject("MessageBox_AppRating", createPoint);
        MessageBox_AppRating mb = newbox.GetComponent<MessageBox_AppRating>();

        if (newbox != null)
        {
            mb.Init();
        }
    }

    public void CreateMessageBox_BuySlot(Vector3 createPoint)
    {
        GameObject newbox = GetPooledObject("MessageBox_BuySlot", createPoint);
        MessageBox_BuySlot mb = newbox.GetComponent<MessageBox_BuySlot>();

        if (newbox != null)
        {
            mb.Init();
        }
    }

    /// <summary>
    /// Before showing the box, may swap it for a limited package tied to the play type, but only
    /// while the network and server are up.
    /// </summary>
    public void CreateMessageBox_PowerPlaying(Vector3 createPoint, PlayType pType)
    {
        bool IsCreateLimitedPackage = false;
        int satiType = 0;

        if (Mng_Server.Instance.CheckNetworkState() && Mng_Server.Instance.OnServerStatus)
        {
            // free_Limited starts at -1 and probability at 0, so a play type that matches no
            // branch can never pass the offer test below.
            int free_Limited = -1;
            int probability = 0;

            switch (pType)
            {
                case PlayType.OceanHero:
                    satiType = 4;
                    free_Limited = GameData.userinfo.IsCheckPurchaseLimitedPackage_sati5.get();
                    probability = CV.LimitedPackage_Probability[2];
                    break;

                case PlayType.SafeReturn:
                    satiType = 5;
                    free_Limited = GameData.userinfo.IsCheckPurchaseLimitedPackage_sati6.get();
                    probability = CV.LimitedPackage_Probability[3];
                    break;

                default:
                    // The default branch offers the satiType 3 package only in episode index 0
                    // from stage index 10 on. For example, stage 12 with the sati4 flag at 0 and
                    // Probability[1] at 5 reaches the roll, while stage 9 leaves satiType at 0.
                    if(GameManager.EpisodeIndex.get() == 0 && GameManager.StageIndex.get() >= 10)
                    {
                        satiType = 3;
                        free_Limited = GameData.userinfo.IsCheckPurchaseLimitedPackage_sati4.get();
                        probability = CV.LimitedPackage_Probability[1];
                    }
                    break;
            }

            // All three conditions are needed: a mapped type, a package flag of exactly 0 and a
            // positive probability. The roll then succeeds one time in two.
            if (satiType > 0 && free_Limited == 0 && probability > 0)
            {
                int random = UnityEngine.Random.Range(0, 2);

                if (random == 1)
                    IsCreateLimitedPackage = true;
            }
        }

        if (IsCreateLimitedPackage)
            CreateMessageBox_LimitedPackage(createPoint, satiType);
        else
        {
            GameObject newbox = GetPooledObject("MessageBox_PowerPlaying", createPoint);
            MessageBox_PowerPlaying mb = newbox.GetComponent<MessageBox_PowerPlaying>();

            // Init runs before RandomCreate, so the box is reset before contents are chosen for
            // pType.
            if (newbox != null)
            {
                mb.Init();
                mb.RandomCreate(pType);
            }
        }
    }

    /// <summary>
    /// Uses the same offer logic as the PlayType overload: SATI05 maps to satiType 4 and SATI06 to
    /// 5, and other values follow the episode and stage rule. The box is then filled with Create
    /// for this specific power up.
    /// </summary>
    public void CreateMessageBox_PowerPlaying(Vector3 createPoint, PowerUp pUp)
    {
        bool IsCreateLimitedPackage = false;
        int satiType = 0;

        if (Mng_Server.Instance.CheckNetworkState() && Mng_Server.Instance.OnServerStatus)
        {
            int free_Limited = -1;
            int probability = 0;

            switch (pUp)
            {
                case PowerUp.SATI05:
                    satiType = 4;
                    free_Limited = GameData.userinfo.IsCheckPurchaseLimitedPackage_sati5.get();
                    probability = CV.LimitedPackage_Probability[2];
                    break;

                case PowerUp.SATI06:
                    satiType = 5;
                    free_Limited = GameData.userinfo.IsCheckPurchaseLimitedPackage_sati6.get();
                    probability = CV.LimitedPackage_Probability[3];
                    break;

                default:
                    if (GameManager.EpisodeIndex.get() == 0 && GameManager.StageIndex.get() >= 10)
                    {
                        satiType = 3;
                        free_Limited = GameData.userinfo.IsCheckPurchaseLimitedPackage_sati4.get();
                        probability = CV.LimitedPackage_Probability[1];
                    }
                    break;
            }

            if (satiType > 0 && free_Limited == 0 && probability > 0)
            {
                int random = UnityEngine.Random.Range(0, 2);

                if (random == 1)
                    IsCreateLimitedPackage = true;
            }
        }

        if (IsCreateLimitedPackage)
            CreateMessageBox_LimitedPackage(createPoint, satiType);
        else
        {
            GameObject newbox = GetPooledObject("MessageBox_PowerPlaying", createPoint);
            MessageBox_PowerPlaying mb = newbox.GetComponent<MessageBox_PowerPlaying>();

            if (newbox != null)
            {
                mb.Init();
                mb.Create(pUp);
            }
        }
    }

    public void CreateMiniBox_ClearReward(Vector3 createPoint)
    {
        GameObject newbox = GetPooledObject("MiniBox_ClearReward", createPoint);
        MiniBox_ClearReward mb = newbox.GetComponent<MiniBox_ClearReward>();

        if (newbox != null)
        {
            mb.Init();
        }
    }

    /// <summary>
    /// satiType 0 comes from the YesNo offer and 3 to 5 from the PowerPlaying offers. Init always
    /// receives true as its second argument here.
    /// </summary>
    public void CreateMessageBox_LimitedPackage(Vector3 createPoint, int satiType)
    {
        GameObject newbox = GetPooledObject("MessageBox_LimitedPackage", createPoint);
        MessageBox_LimitedPackage mb = newbox.GetComponent<MessageBox_LimitedPackage>();

        if (newbox != null)
        {
            mb.Init(satiType, true);
        }
    }

    public void CreateMessageBox_CheckSlot(Vector3 createPoint, int index)
    {
        GameObject newbox = GetPooledObject("MessageBox_CheckSlot", createPoint);
        MessageBox_CheckSlot mb = newbox.GetComponent<MessageBox_CheckSlot>();

        if (newbox != null)
        {
            mb.Init(index);
        }
    }

    public void CreateMiniBox_Cupon(Vector3 createPoint)
    {
        GameObject newbox = GetPooledObject("MiniBox_Cupon", createPoint);
        MiniBox_Cupon mb = newbox.GetComponent<MiniBox_Cupon>();

        if (newbox != null)
        {
            mb.Init();
        }
    }

    public void CreateMessageBox_PurchaseErrorItem(Vector3 createPoint)
    {
        GameObject newbox = GetPooledObject("MessageBox_PurchaseErrorItem", createPoint);
        MessageBox_PurchaseErrorItem mb = newbox.GetComponent<MessageBox_PurchaseErrorItem>();

        if (newbox != null)
        {
            mb.Init();
        }
    }

    public void CreateMessageBox_SaleStore(Vector3 createPoint)
    {
        GameObject newbox = GetPooledObject("MessageBox_SaleStore", createPoint);
        MessageBox_SaleStore mb = newbox.GetComponent<MessageBox_SaleStore>();

        if (newbox != null)
        {
            mb.Init();
        }
    }

    public void CreateMessageBox_SelectFurnitureList(Vector3 createPoint)
    {
        GameObject newbox = GetPooledObject("MessageBox_SelectFurnitureList", createPoint);
        MessageBox_SelectFurnitureList mb = newbox.GetComponent<MessageBox_SelectFurnitureList>();

        if (newbox != null)
        {
            mb.Init();
        }
    }

    public void CreateMessageBox_Advertise(Vector3 createPoint, bool IsShowRemoveAd)
    {
        GameObject newbox = GetPooledObject("MessageBox_Advertise", createPoint);
        MessageBox_Advertise mb = newbox.GetComponent<MessageBox_Advertise>();

        if (newbox != null)
        {
            mb.Init(IsShowRemoveAd);
        }
    }

    public void CreateMessageBox_SpecialPurchase(Vector3 createPoint)
    {
        GameObject newbox = GetPooledObject("MessageBox_SpecialPurchase", createPoint);
        MessageBox_SpecialPurchase mb = newbox.GetComponent<MessageBox_SpecialPurchase>();

        if (newbox != null)
        {
            mb.Init();
        }
    }

    public void CreateMessageBox_DailyMission(Vector3 createPoint)
    {
        GameObject newbox = GetPooledObject("MessageBox_DailyMission", createPoint);
        MessageBox_DailyMission mb = newbox.GetComponent<MessageBox_DailyMission>();

        if (newbox != null)
        {
            mb.Init();
        }
    }

    public void CreateMessageBox_DailyMissionReward(Vector3 createPoint, MissionReward mr, int value)
    {
        GameObject newbox = GetPooledObject("MessageBox_DailyMissionReward", createPoint);
        MessageBox_DailyMissionReward mb = newbox.GetComponent<MessageBox_DailyMissionReward>();

        if (newbox != null)
        {
            mb.Init(mr, value);
        }
    }

    public void CreateMessageBox_Invite(Vector3 createPoint)
    {
        GameObject newbox = GetPooledObject("MessageBox_Invite", createPoint);
        MessageBox_Invite mb = newbox.GetComponent<MessageBox_Invite>();

        if (newbox != null)
        {
            mb.InviteInit();
        }
    }

    /// <summary>
    /// Shares the MessageBox_Invite object with CreateMessageBox_Invite but calls InviteReward with
    /// newCount instead of InviteInit.
    /// </summary>
    public void CreateMessageBox_InviteReward(Vector3 createPoint, int newCount)
    {
        GameObject newbox = GetPooledObject("MessageBox_Invite", createPoint);
        MessageBox_Invite mb = newbox.GetComponent<MessageBox_Invite>();

        if (newbox != null)
        {
            mb.InviteReward(newCount);
        }
    }

    public void CreateMessageBox_SocialLogin(Vector3 createPoint)
    {
        GameObject newbox = GetPooledObject("MessageBox_SocialLogin", createPoint);
        MessageBox_SocialLogin mb = newbox.GetComponent<MessageBox_SocialLogin>();

        if (newbox != null)
        {
            mb.Init();
        }
    }

    public void CreateMessageBox_PickupContinueResult(Vector3 createPoint, string retryMethod)
    {
        // FindObjectOfType skips inactive objects, so this finds only a result box that is already
        // showing and re-initializes it instead of opening a second one. A hidden pooled copy goes
        // through GetPooledObject below.
        MessageBox_PickupContinueResult mb =
            FindObjectOfType(typeof(MessageBox_PickupContinueResult)) as MessageBox_PickupContinueResult;
        if (mb != null)
        {
            mb.Init(retryMethod);
            return;
        }

        GameObject newbox = GetPooledObject("MessageBox_PickupContinueResult", createPoint);
        MessageBox_PickupContinueResult mSelect = newbox.GetComponent<MessageBox_PickupContinueResult>();

        if (newbox != null)
        {
            mSelect.Init(retryMethod);
        }
    }

    public void CheckNetworkMessageBox(float zPos)
    {
        // Starts a coroutine on this component, so the wait and the later server status refresh
        // stop if this object is disabled or destroyed.
        StartCoroutine(CheckNetworkWaitCoroutine(zPos));
    }

    IEnumerator CheckNetworkWaitCoroutine(float zPos)
    {
        // The warning is always placed at x 0 and y 0; only z comes from the caller.
        GameObject messagebox = GetPooledObject("MessageBox_Yes", new Vector3(0f, 0f, zPos));
        MessageBox_Yes mb = messagebox.GetComponent<MessageBox_Yes>();
        if (messagebox != null)
        {
            mb.Init(Localization.instance.Get("CheckNetwork"));
            // Polls once per fixed update until the box reference compares equal to null. Only
            // destroying the box ends the wait; deactivating it and returning it to the pool does
            // not.
            while (true)
            {
                yield return new WaitForFixedUpdate();
                if (messagebox == null)
                    break;
            }

            // Asks the server for its status again after the warning closes, so a later
            // CreateMessageBox_Select can recheck OnServerStatus.
            if (Mng_Server.Instance != null)
                Mng_Server.Instance.GetServerStatus();
        }
    }

    public void LockInput(float AnimTime)
    {
        // 딜레이를 넣어 랜덤 뽑기 특수뽑기의 화면 효과를 마무리 한 다음 조작할 수 있도록 처리함
        StartCoroutine(BlockInCoroutine(AnimTime));
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so while Time.timeScale is 0 the unlock never arrives.
    /// Each LockInput call starts its own coroutine, and input stays locked if this coroutine is
    /// stopped before it finishes.
    /// </summary>
    IEnumerator BlockInCoroutine(float AnimTime)
    {
        UIManager.instance.LockInput();
        yield return new WaitForSeconds(AnimTime);
        UIManager.instance.UnlockInput();
    }
}
