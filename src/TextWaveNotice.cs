/*
 * Displays the current wave number: it scales in, holds for DelayTime, then scales out and
 * destroys itself once the shrink ends.
 */
using UnityEngine;
using System.Collections;

public class TextWaveNotice : MonoBehaviour 
{
	public SpriteText Lbl_Wave;

	public float AnimationTime = 0.5f;
	public float DelayTime = 2f;

	private bool OnHide = false;

	void Start()
	{
		// WaveLevel is zero-based here: level 0 shows Wave above 1.
		Lbl_Wave.Text = Mng_Text.CombineString( "Wave\n" , ( Mng_Wave.WaveLevel.get() + 1 ).ToString() );

		transform.localScale = Vector3.zero;

		iTween.ScaleTo( gameObject , iTween.Hash( "scale" , Vector3.one * Mng_Resolution.ScreenRate , "time" , AnimationTime , "easeType" , "easeOutBack" ) );


		StartCoroutine( HideInCoroutine() );
	}

	IEnumerator HideInCoroutine()
	{
		yield return new WaitForSeconds( DelayTime );

		iTween.ScaleTo( gameObject , iTween.Hash( "scale" , Vector3.zero , "time" , AnimationTime , "easeType" , "easeInBack" ) );

		// Destroy is deferred by AnimationTime so the shrink tween completes first.
		Destroy( gameObject , AnimationTime );
	}
}
