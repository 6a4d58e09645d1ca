/*
 * Runs the loading screen between scenes. On start it mutes sound, locks UI input, keeps itself
 * alive through the scene change, and shows a random tip and an animated loading label. It then
 * picks one of two coroutines from Setting.NextSceneFlag. Each coroutine fills the progress bar in
 * stages, starting with a random 30–40% head start, and turns on the full-bar light at the end.
 * The play-scene path also calls GameManager Init, CheckCollection and ReadyGame in that order
 * between bar stages. Each path ends by destroying this object, which also stops the dot
 * animation.
 */
using UnityEngine;
using System;
using System.Collections;

public class Mng_Loading : MonoBehaviour
{
    public UIProgressBar PgBar_Loading;

    public SpriteText Fnt_Tip;
    public GameObject Go_100perLight;

    public PackedSprite Ps_TimImage;

    private void Start()
    {
        if (Mng_Sound.Instance != null)
        {
            Mng_Sound.Instance.Mute();
        }

        if (Mng_Server.Instance != null)
        {
            Mng_Server.Instance.GetServerStatus();
        }

        UIManager.instance.LockInput();
        // Keeping the loader alive lets its coroutines finish the bar after the new scene has
        // replaced the old one.
        DontDestroyOnLoad(gameObject);
        GameManager.LoadedByLoader = true;
        Go_100perLight.SetActive(false);

        StartCoroutine(DotDotDotMsg());
        TipNote();

        // Only flag 0 with FirstCartoonReplayFlag unset takes the play-scene path (scene 3). Every
        // other case goes through LoadOtherSceneInCoroutine with 5 as the fallback scene.
        bool isOtherSceneLoader = false;
        if (Setting.NextSceneFlag == 0)
        {
            if (Mng_MessageBox.instance != null)
            {
                Mng_MessageBox.instance.PoolOutObject(false, true, true);
            }

            if (!Setting.FirstCartoonReplayFlag)
            {
                isOtherSceneLoader = true;
            }
        }

        if (isOtherSceneLoader)
        {
            StartCoroutine(LoadPlaySceneInCoroutine());
        }
        else
        {
            StartCoroutine(LoadOtherSceneInCoroutine(5));
        }
    }

    /// <summary>
    /// Animates the bar to a random pause point, then maps NextSceneFlag to a scene index and
    /// prepares message box pools for it. It then loads that scene asynchronously while filling the
    /// rest of the bar. Flags 1, 2 and 4 load scene 2, flag 3 loads scene 6 and flag 0 loads scene
    /// 5; any other value keeps sceneNumber as passed.
    /// </summary>
    public IEnumerator LoadOtherSceneInCoroutine(int sceneNumber)
    {
        float PauseRate = UnityEngine.Random.Range(0.3f, 0.4f);
        float AnimTime = 0.25f;
        // The speed makes the head start take about AnimTime seconds whatever PauseRate is. With
        // PauseRate 0.36 the bar gains 1.44 per second and reaches 0.36 after 0.25 s.
        float FillSpeed = PauseRate / AnimTime;
        float TmpPrg = 0;

        while (true)
        {
            TmpPrg += FillSpeed * Time.deltaTime;
            RenewPrgBar(TmpPrg);

            if (TmpPrg >= PauseRate)
            {
                break;
            }

            yield return new WaitForFixedUpdate();
        }

        // The last step can overshoot PauseRate, so the bar is set back to it exactly before
        // loading starts.
        RenewPrgBar(PauseRate);
        gameObject.name = "IgnoreResize";

        if (Setting.NextSceneFlag == 1)
        {
            if (Mng_MessageBox.instance != null)
            {
                Mng_MessageBox.instance.PoolOutObject(false, true, true);
            }

            if (Mng_MessageBox.instance != null)
            {
                Mng_MessageBox.instance.ObjectPooling("1", Mng_MessageBox.BoxLocation.Main);
            }

            // 아이템 리프레시
            ADCAdManager.IsVideoAvailableByZoneKey("FreeRandomItem");
            sceneNumber = 2;
        }
        else if (Setting.NextSceneFlag == 2)
        {
            if (Mng_MessageBox.instance != null)
            {
                Mng_MessageBox.instance.PoolOutObject(false, false, true);
            }

            if (Mng_MessageBox.instance != null)
            {
                Mng_MessageBox.instance.ObjectPooling("0", Mng_MessageBox.BoxLocation.Common);
            }

            if (Mng_MessageBox.instance != null)
            {
                Mng_MessageBox.instance.ObjectPooling("1", Mng_MessageBox.BoxLocation.Main);
            }

            sceneNumber = 2;
        }
        else if (Setting.NextSceneFlag == 3)
        {
            if (Mng_MessageBox.instance != null)
            {
                Mng_MessageBox.instance.PoolOutObject(true, true, false);
            }

            if (Mng_MessageBox.instance != null)
            {
                Mng_MessageBox.instance.ObjectPooling("1_1", Mng_MessageBox.BoxLocation.Home);
                Mng_MessageBox.instance.ObjectPooling("0/MessageBox_Select", Mng_MessageBox.BoxLocation.Home);
                Mng_MessageBox.instance.ObjectPooling("0/MessageBox_Refrigerator", Mng_MessageBox.BoxLocation.Home);
                Mng_MessageBox.instance.ObjectPooling("1/MessageBox_Dictionary", Mng_MessageBox.BoxLocation.Home);
            }

            sceneNumber = 6;
        }
        else if (Setting.NextSceneFlag == 4)
        {
            sceneNumber = 2;
        }
        else if (Setting.NextSceneFlag == 0)
        {
            sceneNumber = 5;
        }

        AsyncOperation async = Application.LoadLevelAsync(sceneNumber);
        while (!async.isDone)
        {
            float progressValue = async.progress;
            if (progressValue > 0.8f)
            {
                if (!Go_100perLight.gameObject.activeInHierarchy)
                {
                    Go_100perLight.SetActive(true);
                }
            }

            // The remaining 1 - PauseRate is spread over load progress 0 to 0.8, and Mathf.Lerp
            // clamps its factor, so the bar is full from 0.8 on. With PauseRate 0.35 and progress
            // 0.4 the factor is 0.5, and the bar shows 0.35 + 0.325 = 0.675.
            RenewPrgBar(PauseRate + Mathf.Lerp(0, 1 - PauseRate, progressValue / 0.8f));
            yield return true;
        }

        RenewPrgBar(1);
        Go_100perLight.SetActive(true);

        // Input stays locked when scene 2 was loaded; every other scene gets it back here.
        if (sceneNumber != 2)
        {
            UIManager.instance.UnlockInput();
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Starts loading scene 3 at once and lets the load fill only the first PauseRate of the bar.
    /// It then runs two 0.35 s fills (by 0.3, then to 1) around GameManager Init and
    /// CheckCollection. ReadyGame is called 0.15 s after the bar is full.
    /// </summary>
    public IEnumerator LoadPlaySceneInCoroutine()
    {
        // 부활 아이템 리프레시
        ADCAdManager.IsVideoAvailableByZoneKey("FreeRevival");

        AsyncOperation async = Application.LoadLevelAsync(3);
        float PauseRate = UnityEngine.Random.Range(0.3f, 0.4f);
        while (!async.isDone)
        {
            float progressValue = async.progress;
            RenewPrgBar(progressValue * PauseRate);
            yield return new WaitForFixedUpdate();
        }

        RenewPrgBar(PauseRate);

        if (GameManager.instance != null)
        {
            GameManager.instance.Init();
        }

        float NextLimit = PauseRate + 0.3f;
        float AnimTime = 0.35f;
        float FillSpeed = (NextLimit - PauseRate) / AnimTime;
        float TmpPrg = PauseRate;

        while (true)
        {
            TmpPrg += FillSpeed * Time.deltaTime;
            RenewPrgBar(TmpPrg);

            if (TmpPrg >= NextLimit)
            {
                break;
            }

            yield return new WaitForFixedUpdate();
        }

        // The last stage starts from where the bar actually stopped, which may be slightly past
        // NextLimit, so its speed is worked out from that value.
        PauseRate = TmpPrg;

        if (GameManager.instance != null)
        {
            GameManager.instance.CheckCollection();
        }

        NextLimit = 1f;
        AnimTime = 0.35f;
        FillSpeed = (NextLimit - PauseRate) / AnimTime;
        TmpPrg = PauseRate;

        while (true)
        {
            TmpPrg += FillSpeed * Time.deltaTime;
            RenewPrgBar(TmpPrg);

            if (TmpPrg >= NextLimit)
            {
                break;
            }

            yield return new WaitForFixedUpdate();
        }

        RenewPrgBar(1);
        Go_100perLight.SetActive(true);

        yield return new WaitForSeconds(0.15f);

        if (GameManager.instance != null)
        {
            GameManager.instance.ReadyGame();
        }

        UIManager.instance.UnlockInput();
        Destroy(gameObject);
    }

    private void RenewPrgBar(float TmpValue)
    {
        if (PgBar_Loading != null)
        {
            PgBar_Loading.Value = TmpValue;
        }

        // Any call that reaches 1 also turns the full-bar light on, so callers need no separate
        // step for it.
        if (TmpValue >= 1f)
        {
            if (Go_100perLight != null)
                Go_100perLight.SetActive(true);
        }
    }

    /// <summary>
    /// Sets the localized loading label, reads it back and cycles it with one, two and three
    /// appended dots every 0.2 s. The loop has no exit and ends only when this object is destroyed.
    /// </summary>
    private IEnumerator DotDotDotMsg()        //로딩중 점 찍기 매서드
    {
        if (PgBar_Loading != null)
        {
            PgBar_Loading.Text = Localization.instance.Get("UILoading");
        }

        string loading = string.Empty;
        if (PgBar_Loading != null)
        {
            loading = PgBar_Loading.text;
        }

        string loading1 = Mng_Text.CombineString(loading, ".");
        string loading2 = Mng_Text.CombineString(loading1, ".");
        string loading3 = Mng_Text.CombineString(loading2, ".");

        while (true)
        {
            if (PgBar_Loading != null)
            {
                PgBar_Loading.Text = loading1;
            }

            yield return new WaitForSeconds(0.2f);

            if (PgBar_Loading != null)
            {
                PgBar_Loading.Text = loading2;
            }

            yield return new WaitForSeconds(0.2f);

            if (PgBar_Loading != null)
            {
                PgBar_Loading.Text = loading3;
            }

            yield return new WaitForSeconds(0.2f);
        }
    }

    private void TipNote()
    {
        // Integer Random.Range excludes its upper bound, so Num is 0 to 33 and keys run from tip0
        // to tip33. The same Num picks the sprite animation, which keeps tip text and picture
        // paired.
        int Num = UnityEngine.Random.Range(0, 34);
        string TmpKeyString = string.Format("tip{0}", Num);

        if (Fnt_Tip != null)
        {
            Fnt_Tip.Text = Localization.instance.Get(TmpKeyString);
        }

        if (Ps_TimImage != null)
        {
            Ps_TimImage.PlayAnim(Num);
        }
    }
}
