/*
 * Fades a sprite in and out. Start hides it. Appear shows it at alpha 0 and raises the alpha to 1
 * over FadeInOutTime. Disappear lowers the alpha from its current value to 0 and then hides the
 * sprite.
 */
using UnityEngine;
using System.Collections;

public class NightObject : MonoBehaviour
{
    public PackedSprite PS;
    public float FadeInOutTime;

    void Start()
    {
        PS.Hide(true);
    }

    public void Appear()
    {
        StopAllCoroutines();
        PS.Hide(false);

        // Appear always starts from fully transparent, even if a fade-out was halfway done.
        SetAlpha(PS, 0f);
        StartCoroutine(FadeInCoroutine(PS));
    }

    public void Disappear()
    {
        // Any fade still running is stopped, so only one coroutine writes alpha at a time.
        StopAllCoroutines();
        StartCoroutine(FadeOutCoroutine(PS));
    }

    void SetAlpha(PackedSprite TmpPS, float Alpha)
    {
        Color TmpColor = TmpPS.Color;
        TmpColor.a = Alpha;
        TmpPS.Color = TmpColor;
    }

    IEnumerator FadeInCoroutine(PackedSprite PS)
    {
        float StartingAlpha = PS.Color.a;

        float time = 0f;
        while (time <= FadeInOutTime)
        {
            time += Time.deltaTime;
            // With FadeInOutTime at 0 the loop runs once, and the assignment after it still leaves
            // the alpha at exactly 1.
            float TimePercent = time / FadeInOutTime;

            Color TmpColor = PS.Color;
            // Starting from 0.4, halfway through gives 0.4 + 0.6 * 0.5 = 0.7.
            TmpColor.a = StartingAlpha + ((1f - StartingAlpha) * TimePercent);
            PS.Color = TmpColor;

            yield return new WaitForSeconds(0.01f);
        }

        // On the last step TimePercent can pass 1, so the alpha is set to the exact end value
        // here.
        Color TmpColor2 = PS.Color;
        TmpColor2.a = 1f;
        PS.Color = TmpColor2;
    }

    IEnumerator FadeOutCoroutine(PackedSprite PS)
    {
        float StartingAlpha = PS.Color.a;

        float time = 0f;
        while (time <= FadeInOutTime)
        {
            time += Time.deltaTime;
            float TimePercent = time / FadeInOutTime;

            Color TmpColor = PS.Color;
            // Starting from 0.8, a quarter of the way through gives 0.8 - 0.2 = 0.6.
            TmpColor.a = StartingAlpha - (StartingAlpha * TimePercent);
            PS.Color = TmpColor;

            yield return new WaitForSeconds(0.01f);
        }

        Color TmpColor2 = PS.Color;
        TmpColor2.a = 0f;
        PS.Color = TmpColor2;

        // The sprite is hidden only after the fade reaches 0. If Appear interrupts the fade,
        // StopAllCoroutines prevents this step.
        PS.Hide(true);
    }
}
