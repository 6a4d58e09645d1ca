using System;
using UnityEngine;
/// <summary>
/// Fills the shared pet dialog with the box enlarge texts and the gem price.
/// </summary>
public class MB_MinisatiState_Box : MonoBehaviour
{
	public MessageBox_MinisatiState mState;
	
	public void Init()
	{
		mState.Fnt_Note1.transform.localPosition = new Vector3(112, 106.3f, -1);
		mState.Fnt_Note1.transform.localScale    = Vector3.one;
		
		mState.Fnt_Note2.transform.localScale    = Vector3.one * 1.5f;
		
		Vector3 positions = mState.Fnt_Note2.transform.localPosition;
		
		// Shifts the second note down 10 units from wherever it sits now, so each call moves it
		// again.
		positions.y -= 10.0f;
		
		mState.Fnt_Note2.transform.localPosition = positions;
		
		mState.Fnt_Title.Text 	= Localization.instance.Get("MiniSATIBoxSizeUp0");
		
		// The box grows by 8 and the second note shows 100, while the button shows a price of 4
		// with the gem icon.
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
