/*
 * Fills the shared MinisatiState box for the box-size purchase: a localized title, notes with 8
 * and 100 formatted in, a cash price of 4 and the cash icon.
 */
using System;
using UnityEngine;
public class MB_MinisatiState_Box : MonoBehaviour
{
	public MessageBox_MinisatiState mState;
	
	/// <summary>
	/// Note2's starting position is captured on the first Init only, because later calls move it.
	/// </summary>
	private bool mNote2BaseSet = false;
	private Vector3 mNote2Base;
	
	public void Init()
	{
		mState.Fnt_Note1.transform.localPosition = new Vector3(112, 106.3f, -1);
		mState.Fnt_Note1.transform.localScale    = Vector3.one;
		
		mState.Fnt_Note2.transform.localScale    = Vector3.one * 1.5f;
		
		if (!mNote2BaseSet)
		{
			mNote2Base    = mState.Fnt_Note2.transform.localPosition;
			mNote2BaseSet = true;
		}
		
		Vector3 positions = mNote2Base;
		
		// Shifts the second note down 10 units from where it sat at the first call, so every call
		// places it the same.
		positions.y -= 10.0f;
		
		mState.Fnt_Note2.transform.localPosition = positions;
		
		mState.Fnt_Title.Text 	= Localization.instance.Get("MiniSATIBoxSizeUp0");
		
		String Temp = string.Format(Localization.instance.Get("MiniSATIBoxSizeUp1"), 8);
		
		mState.Fnt_Note1.Text 	= Temp;
		
		Temp = string.Format(Localization.instance.Get("MiniSATIBoxSizeUp2"), 100);
		
		mState.Fnt_Note2.Text 	= Temp;
		
		mState.Btn_Shot.Text	= 4.ToString();
		
		mState.SetFontAnchor(AnchorState.Center);
		
		mState.Go_CashIcon.SetActive(true);
		
		mState.Go_GoldIcon.SetActive(false);
	}
}
