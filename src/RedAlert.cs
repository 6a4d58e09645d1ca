/*
 * Shows a short warning effect. It turns toward the SATI target, fades in a red line, then shakes
 * a red alert sprite placed 250 scaled pixels toward the earth's centre while an alarm plays. It
 * then hides both and destroys itself about 1.5 seconds after starting.
 */
using UnityEngine;
using System.Collections;

public class RedAlert : MonoBehaviour
{
	public Transform Tf_RedLine;
	public PackedSprite PS_RedLine;
	public PackedSprite PS_RedAlert;
	
	void Start()
	{
		// The alert sprite is detached while this object turns, so the rotation is not applied to
		// it, then reattached at the local origin.
		PS_RedAlert.transform.parent = null;
		FrequencyFunction.LookAtTarget( transform, SATIController.Tf_SATI.position );
		PS_RedAlert.transform.parent = transform;
		PS_RedAlert.transform.localPosition = Vector3.zero;
		PS_RedAlert.transform.position += (Mng_Earth.Tf_CenterOfEarth.position - transform.position).normalized * 250f * Mng_Resolution.ScreenRate;

		PS_RedLine.gameObject.SetActive(false);
		PS_RedAlert.gameObject.SetActive(false);

		// The line starts with zero alpha so the fade-in begins invisible.
		PS_RedLine.Color = new Color( 255f, 255f, 255f, 0f );
		StartCoroutine( AppearInCoroutine() );
	}

	IEnumerator AppearInCoroutine()
	{
		// red line fadein
		PS_RedLine.gameObject.SetActive(true);
		RenderingEffect.instance.FadeIn( PS_RedLine, 0.5f, 1f );
		yield return new WaitForSeconds( 0.5f );

		// red alert audio
		Mng_Audios.instance.OneShotAudio( "Sounds/40_Play/RedAlert", true );

		// red alert show
		PS_RedAlert.transform.parent = null;
		PS_RedAlert.gameObject.SetActive(true);
		Vector3 TmpAmount = Vector3.one * 10f * Mng_Resolution.ScreenRate;
		TmpAmount.z = 0f;
		iTween.ShakePosition( PS_RedAlert.gameObject, iTween.Hash("amount", TmpAmount, "time", 0.5f, "orienttopath", false ) );

		yield return new WaitForSeconds( 0.5f );

		// red alert, red line hide
		PS_RedAlert.gameObject.SetActive(false);
		PS_RedAlert.transform.parent = transform;

		RenderingEffect.instance.FadeOut( PS_RedLine, 0.3f );

		yield return new WaitForSeconds( 0.5f );

		Destroy( gameObject );
	}
}
