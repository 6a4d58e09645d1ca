/*
 * A white flash. Init sets the sprite's alpha to 0 and starts a fade that rises to MaxAlpha over
 * about FadeInTime, holds it for LastTime, then starts a second coroutine. That coroutine fades
 * from the current alpha to 0 over about FadeOutTime, then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class Effect_WhiteBling : MonoBehaviour 
{
    #region Variables
    public PackedSprite PS;
    #endregion

    #region Initions
    public void Init(float FadeInTime, float FadeOutTime, float LastTime, float MaxAlpha)
    {
        PS.Color = new Color(255, 255, 255, 0);

        StartCoroutine(FadeInCoroutine(PS, FadeInTime, FadeOutTime, LastTime, MaxAlpha));
    }

    IEnumerator FadeInCoroutine(PackedSprite PS, float FadeInTime, float FadeOutTime, float LastTime, float MaxAlpha)
    {	
        Color TmpColor = PS.Color;
        // The rate per second. MaxAlpha 0.8 over 0.4 seconds gives 2 per second. A FadeInTime of 0
        // with a positive MaxAlpha gives an infinite rate, so the first pass jumps straight to
        // MaxAlpha.
        float ColorSpeed = MaxAlpha / FadeInTime;

        while (true)
        {
            TmpColor.a += ColorSpeed * Time.deltaTime;

            // The step that would reach MaxAlpha is not applied; the loop exits and alpha is set
            // exactly below.
            if (TmpColor.a < MaxAlpha)
            {
                PS.Color = TmpColor;
            }
            else
            {
                break;
            }

            yield return new WaitForFixedUpdate();
        }

        TmpColor.a = MaxAlpha;
        PS.Color = TmpColor;

        yield return new WaitForSeconds(LastTime);

        // The fade-out is its own coroutine, and its rate comes from the alpha at this moment.
        StartCoroutine(FadeOutCoroutine(PS, FadeOutTime));
    }	

    IEnumerator FadeOutCoroutine(PackedSprite PS, float FadeOutTime)
    {
        Color TmpColor = PS.Color;
        // An alpha of 0.8 over 0.4 seconds falls at 2 per second until the next step would reach 0
        // or below.
        float ColorSpeed = TmpColor.a / FadeOutTime;

        while (true)
        {
            TmpColor.a -= ColorSpeed * Time.deltaTime;

            if (TmpColor.a > 0f)
            {
                PS.Color = TmpColor;
            }
            else
            {
                break;
            }

            yield return new WaitForFixedUpdate();
        }

        TmpColor.a = 0f;
        PS.Color = TmpColor;

        Destroy(gameObject);
    }
    #endregion
}
