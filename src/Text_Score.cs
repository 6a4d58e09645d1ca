/*
 * Shows a score popup whose title depends on the carrier type. Show scales it in, while Hide
 * writes the signed value, punches the scale and, after 0.75 s, passes the popup to
 * Mng_Score.CreateScoreEffect.
 */
using UnityEngine;
using System.Collections;

public class Text_Score : MonoBehaviour 
{
	public PackedSprite PS_Title;
	public SpriteText Lbl_Value;

	/// <summary>
	/// Sets the label directly, without the + prefix that Hide adds.
	/// </summary>
	public void SetData( string TmpValue )
	{
		Lbl_Value.Text = TmpValue;
	}

	public void Show( CarrierType carrierType )
	{
		transform.localScale = Vector3.zero;

		// Each listed carrier type has its own title animation index, 0 to 5. Other types keep the
		// current animation.
		switch( carrierType )
		{
		case CarrierType.ComboPet:
			PS_Title.PlayAnim( 0 );
			break;
		case CarrierType.ComboShaker:
			PS_Title.PlayAnim( 1 );
			break;
		case CarrierType.ComboDanger:
			PS_Title.PlayAnim( 2 );
			break;
		case CarrierType.ScoreRemainHealth:
			PS_Title.PlayAnim( 3 );
			break;
		case CarrierType.ScoreRemainShot:
			PS_Title.PlayAnim( 4 );
			break;
		case CarrierType.ScoreRemainShip:
			PS_Title.PlayAnim( 5 );
			break;
		}

		float AnimTime = 0.33f;

		iTween.ScaleTo( gameObject , iTween.Hash( "scale" , Vector3.one * Mng_Resolution.UIScreenRate , "time" , AnimTime , "easeType" , iTween.EaseType.easeOutBack ) );
	}

	public void Hide( CarrierType carrierType , int TmpValue )
	{
		// N0 adds group separators and no decimals, so 12345 becomes +12,345 in cultures that
		// group with commas.
		string PopupScore = Mng_Text.CombineString( "+" , TmpValue.ToString( "N0" ) );

		Lbl_Value.Text = PopupScore;

		iTween.PunchScale( gameObject , iTween.Hash( "amount" , Vector3.one * 0.2f , "easeType" , iTween.EaseType.easeOutElastic ) );
		Mng_Audios.instance.OneShotAudio( "Sounds/40_Play/UI/CarrierStart" );

		StartCoroutine( HideInCoroutine( carrierType , TmpValue ) );
	}

	IEnumerator HideInCoroutine( CarrierType carrierType , int TmpValue )
	{
		FADebug.Log("HideInCoroutine");

		yield return new WaitForSeconds( 0.75f );

		Mng_Score.instance.CreateScoreEffect( carrierType , TmpValue , gameObject , PS_Title , Lbl_Value );
		Mng_Audios.instance.OneShotAudio( "Sounds/40_Play/UI/CarrierMove" );
	}
}
