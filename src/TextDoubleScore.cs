/*
 * Shows a popup that scales from zero to UIScreenRate in 0.2 s and holds. It then fades over 0.4 s
 * while rising, and destroys itself once fully transparent.
 */
using UnityEngine;
using System.Collections;

public class TextDoubleScore : MonoBehaviour 
{
	public PackedSprite PS_Text;

	void Start()
	{
		StartCoroutine( AnimInCoroutine() );
	}

	IEnumerator AnimInCoroutine()
	{
		float AnimTime = 0.2f;
		float MovingSpeed = 200f * Mng_Resolution.UIScreenRate;

		transform.localScale = Vector3.zero;

		iTween.ScaleTo( gameObject , iTween.Hash( "scale" , Vector3.one * Mng_Resolution.UIScreenRate , "easeType" , iTween.EaseType.linear , "time" , AnimTime ) );

		yield return new WaitForSeconds( AnimTime + 0.75f );

		RenderingEffect.instance.FadeOut( PS_Text , 0.4f );

		while( true )
		{
			// Rises 200 × UIScreenRate units per second of Time.deltaTime until the fade reaches
			// zero alpha.
			transform.Translate( Vector3.up * MovingSpeed * Time.deltaTime , Space.World );

			if( PS_Text.Color.a <= 0f )
				break;

			yield return new WaitForFixedUpdate();
		}

		Destroy( gameObject );
	}
}
