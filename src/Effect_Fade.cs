/*
 * Drives a full-screen black overlay, a UIButton three times the screen size, used as a fade
 * curtain and found lazily through a static Instance. StartFadeIn shows the overlay and raises its
 * alpha to a target. StartFadeOut lowers it and then hides it. fadeState marks a running fade-out,
 * so a fade-in can interrupt it. SetScript sends taps on the curtain to the given script's "Die"
 * method.
 */
using System.Collections;

public class Effect_Fade : UnityEngine.MonoBehaviour
{
	void Awake ()
    {
        UIButton btn = this.GetComponent<UIButton>();

        btn.width = UnityEngine.Screen.width * 3;
        btn.height = UnityEngine.Screen.height * 3;

        btn.Color = new UnityEngine.Color(0, 0, 0, 0);
        // Starts fully transparent and hidden until a fade-in shows it.
        btn.Hide(true);
    }

    private static Effect_Fade _instance;
    public static Effect_Fade Instance
    {
        get
        {
            // Looked up once and cached. It is null while no Effect_Fade exists in the scene.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Effect_Fade)) as Effect_Fade;
            }

            return _instance;
        }
    }

    bool fadeState = false;

    public void SetScript(UnityEngine.MonoBehaviour script)
    {
        UIButton btn = this.GetComponent<UIButton>();
        btn.scriptWithMethodToInvoke = script;
        btn.methodToInvoke = "Die";
    }

    public void ClearScript()
    {
        UIButton btn = this.GetComponent<UIButton>();
        btn.scriptWithMethodToInvoke = null;
        btn.methodToInvoke = string.Empty;
    }

	public void StartFadeIn(float time, float alpha = 1f)
    {
        // A running fade-out is stopped and the alpha jumps to the target. FadeInCoroutine then
        // finds the start already at the target, skips its loop and only snaps the value.
        if (fadeState == true)
        {
            StopAllCoroutines();

            UIButton btn = this.GetComponent<UIButton>();
            btn.Color = new UnityEngine.Color(0, 0, 0, alpha);
        }

        // On an inactive object no coroutine can start, so the curtain is left unchanged.
        if (this.gameObject.activeInHierarchy == true) { StartCoroutine(FadeInCoroutine(time, alpha)); }
        else { this.gameObject.SetActive(false); }
    }

    IEnumerator FadeInCoroutine(float fadeTime, float alpha)
    {
        UIButton btn = this.GetComponent<UIButton>();
        btn.Hide(false);

        float alphaInitial = btn.Color.a;
        btn.Color = new UnityEngine.Color(0, 0, 0, alphaInitial);

        float time = 0f;
        while (time <= fadeTime)
        {
            if (alphaInitial >= alpha) { break; }

            time += UnityEngine.Time.deltaTime;
            float timePercent = time / fadeTime;

            UnityEngine.Color TmpColor = btn.Color;

            // Linear step. For example, starting at 0 with target 0.6 and fadeTime 0.5, alpha is
            // 0.3 after 0.25 s, and the end value is snapped to exactly 0.6.
            TmpColor.a = alphaInitial + (alpha - alphaInitial) * timePercent;
            btn.Color = TmpColor;

            yield return new UnityEngine.WaitForSeconds(0.01f);
        }

        {
            UnityEngine.Color TmpColor = btn.Color;

            TmpColor.a = alpha;
            btn.Color = TmpColor;
        }
    }

    public void StartFadeOut(float time = 0.1f, float alpha = 0.0f)
    {
        if (this.gameObject.activeInHierarchy == true) { StartCoroutine(FadeOutCoroutine(time, alpha)); }
        else { this.gameObject.SetActive(false); }
    }

    IEnumerator FadeOutCoroutine(float fadeTime, float alpha)
    {
        // Stays true until the final snap, which lets StartFadeIn detect and cancel this fade-out.
        fadeState = true;

        UIButton btn = this.GetComponent<UIButton>();

        float alphaInitial = btn.Color.a;
        btn.Color = new UnityEngine.Color(0, 0, 0, alphaInitial);

        float time = 0f;
        while (time <= fadeTime)
        {
            if (alphaInitial <= alpha) { break; }

            time += UnityEngine.Time.deltaTime;
            float timePercent = time / fadeTime;

            UnityEngine.Color TmpColor = btn.Color;

            // Alpha falls from its start toward 0 whatever the target. It is then snapped to the
            // target and the button is hidden.
            TmpColor.a = alphaInitial - alphaInitial * timePercent;
            btn.Color = TmpColor;

            yield return new UnityEngine.WaitForSeconds(0.01f);
        }

        {
            UnityEngine.Color TmpColor = btn.Color;

            TmpColor.a = alpha;
            btn.Color = TmpColor;

            btn.Hide(true);
        }

        fadeState = false;
    }

    public void JustAlphaControl(float alpha)
    {
        UIButton btn = this.GetComponent<UIButton>();
        // Sets alpha directly without stopping any fade. A running fade coroutine overwrites it on
        // its next step.
        btn.Color = new UnityEngine.Color(0, 0, 0, alpha);
    }

    public void JustZPositionSetting(float z)
    {
        this.transform.position = new UnityEngine.Vector3(0, 0, z);
    }
}
