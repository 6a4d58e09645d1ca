/*
 * Starts only when Init is called. It plays the animation whose index equals ShotCount, scales and
 * fades the sprite in over 0.2 s, holds 0.5 s, then scales and fades it out.
 */
using UnityEngine;
using System.Collections;

public class Text_LimitShot : MonoBehaviour 
{
	public PackedSprite PS_Text;

	public void Init( int ShotCount )
	{
		PS_Text.PlayAnim( ShotCount );

		StartCoroutine( AnimInCoroutine() );
	}

	IEnumerator AnimInCoroutine()
	{
		float AnimTime = 0.2f;
		float DelayTime = 0.5f;

		transform.localScale = Vector3.zero;

		iTween.ScaleTo( gameObject , iTween.Hash( "scale" , Vector3.one * Mng_Resolution.UIScreenRate , "time" , AnimTime , "easeType" , iTween.EaseType.easeOutBack ) );
		// Alpha starts at 0 so FadeIn raises it to 1 over AnimTime.
		PS_Text.SetColor( new Color( 255f , 255f , 255f , 0f ) );

		RenderingEffect.instance.FadeIn( PS_Text , AnimTime , 1f );

		yield return new WaitForSeconds( AnimTime );

		yield return new WaitForSeconds( DelayTime );

		RenderingEffect.instance.FadeOut( PS_Text , AnimTime );

		iTween.ScaleTo( gameObject , iTween.Hash( "scale" , Vector3.zero , "time" , AnimTime , "easeType" , iTween.EaseType.easeOutBack ) );

		yield return new WaitForSeconds( AnimTime * 2f );
	}
}
