/// <summary>
/// Shows a SpriteText title that appears and then fades away each time the object is enabled. 0.1 s
/// after enabling, it picks one of two fixed names from the "MainMenu_StoreButton" PlayerPrefs
/// value, scales the text by the screen's height-to-width ratio and fades it in over 0.5 s. 2.5 s
/// after that start it fades out over 0.5 s and clears the text.
/// </summary>
public class Effect_Dissolve : UnityEngine.MonoBehaviour
{
    private SpriteText ST = null;

    private void Awake()
    {
        this.ST = this.GetComponent<SpriteText>();

        this.ST.Color = new UnityEngine.Color(1f, 1f, 1f, 0f);
    }

    public void Setting(string Name)
    {
        // Float division keeps the height-to-width ratio, so a screen wider than tall
        // still gives a non-zero scale.
        float ratio = (float)UnityEngine.Screen.height / UnityEngine.Screen.width;
        // On a 1080×1920 portrait screen the ratio is 1920 / 1080 ≈ 1.78, giving a scale of 2.7 ×
        // 1.78 ≈ 4.8.
        this.transform.localScale = new UnityEngine.Vector3(2.7f * ratio, 2.7f * ratio, 1);
        this.ST.Text = Name;

        this.FadeStart();
    }

    private void FadeStart()
    {
        if (this.ST.gameObject.activeInHierarchy == true)
        {
            StartCoroutine(FadeInCoroutine(this.ST));
        }
        // The fade-out is timed from the start of the fade-in, not from its end, so the full text
        // stays for about 2 s.
        Invoke("SetFadeInFlag", 2.5f);
    }

    private void SetFadeInFlag()
    {
        if (ST.gameObject.activeInHierarchy == true)
        {
            StartCoroutine(FadeOutCoroutine(this.ST));
        }
    }

    private System.Collections.IEnumerator FadeInCoroutine(SpriteText st)
    {
        float alphaInitial = st.Color.a;

        float time = 0f;
        // Alpha rises linearly from its starting value to 1 over 0.5 s and is snapped to 1
        // afterwards. The loop ends early if the text becomes inactive.
        while (time <= 0.5f)
        {
            if (st.gameObject.activeInHierarchy == true)
            {
                time += UnityEngine.Time.deltaTime;
                float timePercent = time / 0.5f;

                UnityEngine.Color TmpColor = st.Color;

                TmpColor.a = alphaInitial + (1.0f - alphaInitial) * timePercent;
                st.Color = TmpColor;
                yield return new UnityEngine.WaitForSeconds(0.01f);
            }
            else
            {
                break;
            }
        }

        {
            UnityEngine.Color TmpColor = st.Color;
            TmpColor.a = 1f;
            st.Color = TmpColor;
        }
    }

    private System.Collections.IEnumerator FadeOutCoroutine(SpriteText st)
    {        
        float alphaInitial = st.Color.a;

        float time = 0f;
        while (time <= 0.5f)
        {
            if (st.gameObject.activeInHierarchy == true)
            {
                time += UnityEngine.Time.deltaTime;
                float timePercent = time / 0.5f;

                UnityEngine.Color TmpColor = st.Color;

                // Alpha falls linearly to 0 over 0.5 s. Afterwards it is forced to 0 and the text
                // is cleared.
                TmpColor.a = alphaInitial - alphaInitial * timePercent;
                st.Color = TmpColor;

                yield return new UnityEngine.WaitForSeconds(0.01f);
            }
            else
            {
                break;
            }
        }

        {
            UnityEngine.Color TmpColor = st.Color;
            TmpColor.a = 0f;
            st.Color = TmpColor;

            st.Text = string.Empty;
        }
    }

    private void OnEnable()
    {
        // Runs again on every enable, so each re-activation replays the title.
        Invoke("StartDelay", 0.1f);
    }

    private void StartDelay()
    {
        this.ST.Color = new UnityEngine.Color(1f, 1f, 1f, 0f);

        // Any nonzero stored value selects the first name. A missing key reads as 0 and selects
        // the second.
        if (UnityEngine.PlayerPrefs.GetInt("MainMenu_StoreButton", 0) != 0)
        {
            this.Setting("지하 연구실");
        }
        else
        {
            this.Setting("1층 로비");
        }
    }
}
