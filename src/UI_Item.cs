/*
 * Shows a timed item icon with a progress bar. Init picks the icon for the shaker type and scales
 * it in, SetPrg updates the bar, and Hide scales it out and destroys it.
 */
using UnityEngine;

public class UI_Item : MonoBehaviour 
{
	public PackedSprite PS_Icon;

	public ProgressRenderer Prg_Time;

	public float AnimationTime;

	private bool OnHide = false;

	public void Init( ShakerType shakerType )
	{
		int TmpType = -1;

		// Only DamageUP maps to an icon (index 3). Any other type destroys the object at once.
		switch( shakerType )
		{
		case ShakerType.DamageUP :
			TmpType = 3;
			break;
		}

		if( TmpType >= 0 )
		{
			// An out-of-range index skips the icon change, but the item is still shown.
			if( TmpType < PS_Icon.animations.Length )
				PS_Icon.PlayAnim( TmpType );

			Show();
		}
		else
		{
			Destroy( gameObject );
		}
	}

	public void SetPrg( float prgValue )
	{
		Prg_Time.SetValue( prgValue );
	}

	private void Show()
	{
		Prg_Time.SetValue( 1f );

		transform.localScale = Vector3.zero;


		iTween.ScaleTo( gameObject , iTween.Hash( "scale" , Vector3.one , "time" , AnimationTime , "easeType" , iTween.EaseType.easeOutBack ) );
	}

	public void Hide()
	{
		// Later calls return at once, so the shrink and the delayed Destroy are scheduled only
		// once.
		if( OnHide )
			return;

		OnHide = true;

		iTween.ScaleTo( gameObject , iTween.Hash( "scale" , Vector3.zero , "time" , AnimationTime , "easeType" , iTween.EaseType.easeInBack ) );
		Destroy( gameObject , AnimationTime );
	}
}
