/*
 * Fills the shared MinisatiState box for fusing the creature at minisatiIndex and prices the
 * fusion in gold by that creature's class.
 */
using UnityEngine;

public class MB_MinisatiState_Fusion : MonoBehaviour
{
	public MessageBox_MinisatiState mState;
	
	public void Init(int minisatiIndex)
	{
		mState.Fnt_Note1.transform.localPosition = new Vector3(112, 114, -1);
		mState.Fnt_Note1.transform.localScale	 = Vector3.one;
		
		mState.Fnt_Note2.transform.localScale	 = Vector3.one;
		
		mState.Fnt_Title.Text = Localization.instance.Get("MiniSATIFusion0");
		
		mState.Fnt_Note1.Text = Localization.instance.Get("MiniSATIFusion1");
		
		mState.Fnt_Note2.Text = Localization.instance.Get("MiniSATIFusion2");
		
		// minisatiIndex indexes GameData.pets directly, so it must be in range.
		mState.Btn_Shot.Text  = Mng_Price.MiniSATIFusionPrice(GameData.pets[minisatiIndex].GetClass()).ToString();
		
		mState.SetFontAnchor(AnchorState.Left);
		
		mState.Go_CashIcon.SetActive(false);
		
		mState.Go_GoldIcon.SetActive(true);
	}
}
