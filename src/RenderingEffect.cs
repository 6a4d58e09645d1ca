/*
 * Singleton, found on first use, that fades the alpha of PackedSprite, SpriteText and UIButton
 * objects with coroutines. FadeIn and the two-argument FadeOut pick a coroutine by runtime type
 * and interpolate linearly from the starting alpha over a duration in seconds, then snap to the
 * end value. FadeObject and the three-argument FadeOut on a PackedSprite instead add a fixed
 * amount each step. Each step waits for the next fixed update, and a fade stops early if its
 * target is destroyed.
 */
using UnityEngine;
using System.Collections;

public class RenderingEffect : MonoBehaviour
{
	private static RenderingEffect s_Instance = null;

	public static RenderingEffect instance {
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(RenderingEffect)) as RenderingEffect;
			}

			return s_Instance;
		}
	}

	/// <summary>
	/// Drops the cached reference on quit so that a later lookup searches the scene again.
	/// </summary>
	private void OnApplicationQuit()
	{
		s_Instance = null;
	}

	//----------------------------FadeIn , FadeOut-------------------------------//
	public void FadeIn(UnityEngine.Object value , float timeFade , float TargetAlpha)
	{
		// Types are tested in this order, and any other object is ignored without a fade.
		if (value is PackedSprite)
		{
			StartCoroutine(FadeInCoroutine((PackedSprite)value , timeFade , TargetAlpha));
		}
		else if (value is SpriteText)
		{
			StartCoroutine(FadeInCoroutine((SpriteText)value, timeFade , TargetAlpha));
		}
		else if (value is UIButton)
		{
			StartCoroutine(FadeInCoroutine((UIButton)value, timeFade, TargetAlpha));
		}
	}

	IEnumerator FadeInCoroutine(UIButton PS , float FadeTime , float TargetAlpha)
	{
		float alphaInitial = PS.Color.a; // 설정된 초기 값
		float time = 0;

		Color TmpColor;
		while (time <= FadeTime)
		{
			// Destroyed Unity objects compare equal to null, so this ends the fade when the target
			// goes away partway through.
			if (PS == null)
			{
				break;
			}

			time += Time.deltaTime;
			float timePercent = time / FadeTime;

			TmpColor = PS.Color;
			// For alpha 0.2, target 1 and FadeTime 0.5, alpha at 0.25 s is 0.2 + 0.8 × 0.5 = 0.6;
			// the last pass can overshoot because time may pass FadeTime, and the snap below
			// corrects it.
			TmpColor.a = alphaInitial + (TargetAlpha - alphaInitial) * timePercent;

			PS.Color = TmpColor;
			yield return new WaitForFixedUpdate();
		}

		// Snaps to the exact target; with FadeTime 0 the single pass divides by zero, and this
		// still leaves alpha at TargetAlpha.
		if (PS != null)
		{
			TmpColor = PS.Color;
			TmpColor.a = TargetAlpha;
			PS.Color = TmpColor;
		}
	}

	/// <summary>
	/// Same linear fade as the UIButton version, applied to a PackedSprite.
	/// </summary>
	IEnumerator FadeInCoroutine(PackedSprite PS , float FadeTime , float TargetAlpha)
	{
		float alphaInitial = PS.Color.a; // 설정된 초기 값
		float time = 0;

		Color TmpColor;
		while (time <= FadeTime)
		{
			if (PS == null)
			{
				break;
			}


			time += Time.deltaTime;
			float timePercent = time / FadeTime;
		
			TmpColor = PS.Color;
			TmpColor.a = alphaInitial + (TargetAlpha - alphaInitial) * timePercent;

			PS.Color = TmpColor;
			yield return new WaitForFixedUpdate();
		}

		if (PS != null)
		{
			TmpColor = PS.Color;
			TmpColor.a = TargetAlpha;
			PS.Color = TmpColor;
		}
	}

	IEnumerator FadeInCoroutine(SpriteText ST, float timeFade, float TargetAlpha)
	{
		float alphaInitial = ST.Color.a;
		float time = 0;

		Color TmpColor;
		while (time <= timeFade)
		{
			if (ST == null)
			{
				break;
			}

			time += Time.deltaTime;
			float timePercent = time / timeFade;

			TmpColor = ST.Color;
			TmpColor.a = alphaInitial + (TargetAlpha - alphaInitial) * timePercent;
			ST.Color = TmpColor;
			yield return new WaitForFixedUpdate();
		}

		if (ST != null)
		{
			TmpColor = ST.Color;
			TmpColor.a = TargetAlpha;
			ST.Color = TmpColor;
		}
	}

	//----------------------------FadeIn , FadeOut-------------------------------//
	public void FadeOut(System.Object value , float timeFade)
	{
		if (value is PackedSprite)
		{
			StartCoroutine(FadeOutCoroutine((PackedSprite)value , timeFade));
		}
		else if (value is SpriteText)
		{
			StartCoroutine(FadeOutCoroutine((SpriteText)value , timeFade));
		}
		else if (value is UIButton)
		{
			StartCoroutine(FadeOutCoroutine((UIButton)value, timeFade));
		}
	}

	IEnumerator FadeOutCoroutine(UIButton PS , float timeFade)
	{
		float alphaInitial = PS.Color.a; // 설정된 초기 값
		float time = 0;

		Color TmpColor;
		while (time <= timeFade)
		{
			if (PS == null)
			{
				break;
			}

			time += Time.deltaTime;
			float timePercent = time / timeFade;

			TmpColor = PS.Color;
			// Fades to zero regardless of any target: alpha 0.8 over 1 s is 0.6 at 0.25 s and 0 at
			// the end.
			TmpColor.a = alphaInitial - alphaInitial * timePercent;
			PS.Color = TmpColor;
			yield return new WaitForFixedUpdate();
		}

		if (PS != null)
		{
			TmpColor = PS.Color;
			TmpColor.a = 0;
			PS.Color = TmpColor;
		}
	}

	IEnumerator FadeOutCoroutine(PackedSprite PS , float timeFade)
	{
		float alphaInitial = PS.Color.a; // 설정된 초기 값
		float time = 0;

		Color TmpColor;
		while (time <= timeFade)
		{
			if (PS == null)
			{
				break;
			}

			time += Time.deltaTime;
			float timePercent = time / timeFade;

			TmpColor = PS.Color;
			TmpColor.a = alphaInitial - alphaInitial * timePercent;
			PS.Color = TmpColor;
			yield return new WaitForFixedUpdate();
		}

		if (PS != null)
		{
			TmpColor = PS.Color;
			TmpColor.a = 0;
			PS.Color = TmpColor;
		}
	}

	IEnumerator FadeOutCoroutine(SpriteText ST , float timeFade)
	{
		float alphaInitial = ST.Color.a;
		float time = 0;

		Color TmpColor;
		while (time <= timeFade)
		{
			if (ST == null)
			{
				break;
			}

			time += Time.deltaTime;
			float timePercent = time / timeFade;

			TmpColor = ST.Color;
			TmpColor.a = alphaInitial - alphaInitial * timePercent;
			ST.Color = TmpColor;
			yield return new WaitForFixedUpdate();
		}

		if (ST != null)
		{
			TmpColor = ST.Color;
			TmpColor.a = 0;
			ST.Color = TmpColor;
		}
	}

	/// <summary>
	/// Only a PackedSprite uses TargetAlpha; a SpriteText or UIButton fades to zero through the
	/// two-argument coroutines.
	/// </summary>
	public void FadeOut(System.Object value, float timeFade, float TargetAlpha)
	{
		if (value is PackedSprite)
		{
			StartCoroutine(FadeOutCoroutine((PackedSprite)value, timeFade, TargetAlpha));
		}
		else if (value is SpriteText)
		{
			StartCoroutine(FadeOutCoroutine((SpriteText)value, timeFade));
		}
		else if (value is UIButton)
		{
			StartCoroutine(FadeOutCoroutine((UIButton)value, timeFade));
		}
	}

	/// <summary>
	/// Only a PackedSprite is handled; other objects are ignored.
	/// </summary>
	public void FadeObject(System.Object value, float timeFade, float TargetAlpha)
	{
		if (value is PackedSprite)
		{
			StartCoroutine(FadeObjectInCoroutine((PackedSprite)value, timeFade, TargetAlpha));
		}
	}

	IEnumerator FadeObjectInCoroutine(PackedSprite PS, float timeFade, float tAlpha)
	{
		// timeFade counts steps, not seconds: fading alpha from 0 to 1 with timeFade 50 adds 0.02
		// at each fixed-update step.
		float alphaRate = (tAlpha - PS.Color.a) / timeFade;

		// TmpColor keeps the colour from the start, so colour channels changed elsewhere during
		// the fade are written over.
		Color TmpColor = PS.Color;
		while (PS != null)
		{
			TmpColor.a += alphaRate;

			if (alphaRate < 0)
			{
				// The check reads the alpha from before this step's increment, so the loop ends
				// one step after alpha reaches or passes tAlpha; equal alphas give a zero rate and
				// end the loop at once.
				if (PS.Color.a > tAlpha)
				{
					PS.Color = TmpColor;
				}
				else
				{
					break;
				}
			}
			else
			{
				if (PS.Color.a < tAlpha)
				{
					PS.Color = TmpColor;
				}
				else
				{
					break;
				}
			}
			yield return new WaitForFixedUpdate();
		}

		if (PS != null)
		{
			TmpColor = PS.Color;
			TmpColor.a = tAlpha;
			PS.Color = TmpColor;
		}
	}

	IEnumerator FadeOutCoroutine(PackedSprite PS, float timeFade, float tAlpha)
	{
		// Same stepwise fade as FadeObjectInCoroutine.
		float alphaRate = (tAlpha - PS.Color.a) / timeFade;

		Color TmpColor = PS.Color;
		while (PS != null)
		{
			TmpColor.a += alphaRate;

			if (alphaRate < 0)
			{
				if (PS.Color.a > tAlpha)
				{
					PS.Color = TmpColor;
				}
				else
				{
					break;
				}
			}
			else
			{
				if (PS.Color.a < tAlpha)
				{
					PS.Color = TmpColor;
				}
				else
				{
					break;
				}
			}
			yield return new WaitForFixedUpdate();
		}

		if (PS != null)
		{
			TmpColor = PS.Color;
			TmpColor.a = tAlpha;
			PS.Color = TmpColor;
		}
	}
}
