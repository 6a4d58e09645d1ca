/*
 * A timed celebration. A background sprite fades in and keeps spinning while the text and score
 * scale up with overshoot. After 1.25 × timeblingFade the background is detached and faded out,
 * the rest shrinks away, and both are destroyed half a timeblingFade later.
 */
using UnityEngine;

public class Effect_Juicy : MonoBehaviour 
{
    #region Variables
    public PackedSprite PS_Back;

    public GameObject GO_Text;
    public GameObject GO_Score;

    public float timeblingFade;
    public float RotSpeed;

    #endregion

    #region Standards

    void Start()
    {
        // Alpha starts at 0, so the FadeIn that follows starts from invisible.
        PS_Back.Color = new Color(255f, 255f, 255f, 0f);
        GO_Text.transform.localScale = Vector3.zero;
		GO_Score.transform.localScale = Vector3.zero;

        RenderingEffect.instance.FadeIn(PS_Back, 1f, 1f);

		Vector3 scale = Vector3.one * Mng_Resolution.ScreenRate;
		// Only x and y follow the resolution, and z stays at 1.
		scale.z = 1f;
		iTween.ScaleTo (GO_Text, iTween.Hash ("scale", scale, "time", timeblingFade, "easeType", "easeOutBack"));
		// The score starts a quarter of timeblingFade later but ends at the same time as the text.
		// With timeblingFade 1, both finish at 1 second.
		iTween.ScaleTo (GO_Score, iTween.Hash ("scale", scale, "time", timeblingFade*0.75f, "delay", timeblingFade*0.25f, "easeType", "easeOutBack"));

        Invoke("HideBGEffect", timeblingFade * 1.25f);
    }

    void FixedUpdate()
    {
        PS_Back.transform.Rotate(0f, 0f, Time.deltaTime * RotSpeed);
    }

    void HideBGEffect()
    {
        // Detached so the shrink below does not scale it. Because it is no longer a child, it
        // needs its own Destroy.
        PS_Back.transform.parent = null;
        RenderingEffect.instance.FadeOut(PS_Back, timeblingFade * 0.5f);

		iTween.ScaleTo (gameObject, iTween.Hash ("scale", Vector3.zero, "time", timeblingFade*0.5f, "easeType", "easeInBack"));

		Destroy (PS_Back.gameObject, timeblingFade*0.5f);
		Destroy (gameObject, timeblingFade*0.5f);
    }
    #endregion
}
