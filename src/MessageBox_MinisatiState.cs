using UnityEngine;

/// <summary>
/// Shared confirm dialog of the pet boxes. Init shows one of its three views by BoxState (inventory
/// enlargement, fusion, sale), which fill the title, notes, price and currency icon. Btn_Shot
/// confirms: the dialog closes and sends callBackFuntion (with the pet index) to the box that
/// opened it, which does the deal.
/// </summary>
public class MessageBox_MinisatiState : MessageBoxParent
{
	public SpriteText Fnt_Title;
	public SpriteText Fnt_Note1;
	public SpriteText Fnt_Note2;

	public UIButton Btn_Shot;

	public GameObject Go_CashIcon;
	public GameObject Go_GoldIcon;

	public MB_MinisatiState_Box View_Box;
	public MB_MinisatiState_Fusion View_Fusion;
	public MB_MinisatiState_Sell View_Sell;

	private GameObject CallBackObject;
	private string CallBackFunction = string.Empty;
	private SInt MinisatiIndex = new SInt();

	public void Init(BoxState boxState, GameObject callBackObject, string callBackFuntion, int mIndex)
	{
		CallBackObject = callBackObject;
		CallBackFunction = callBackFuntion;
		MinisatiIndex.set(mIndex);

		View_Box.gameObject.SetActive(boxState == BoxState.Box);
		View_Fusion.gameObject.SetActive(boxState == BoxState.Fusion);
		View_Sell.gameObject.SetActive(boxState == BoxState.Sell);

		// 뷰들이 채우는 건 이 박스의 글씨와 아이콘이다.
		switch (boxState)
		{
		case BoxState.Box:
			View_Box.mState = this;
			View_Box.Init();
			break;
		case BoxState.Fusion:
			View_Fusion.mState = this;
			View_Fusion.Init(mIndex);
			break;
		case BoxState.Sell:
			View_Sell.mState = this;
			View_Sell.Init(mIndex);
			break;
		}

		Btn_Shot.scriptWithMethodToInvoke = this;
		Btn_Shot.methodToInvoke = "Shot";

		Show(this, BoxSize.Short);
		Anim_Show();
	}

	/// <summary>
	/// Left-aligned notes for the fusion view, centred ones for the others.
	/// </summary>
	public void SetFontAnchor(AnchorState anchor)
	{
		SpriteText.Anchor_Pos pos = SpriteText.Anchor_Pos.Upper_Center;
		if (anchor == AnchorState.Left)
		{
			pos = SpriteText.Anchor_Pos.Upper_Left;
		}

		Fnt_Note1.Anchor = pos;
		Fnt_Note2.Anchor = pos;
	}

	/// <summary>
	/// 확인: 창을 닫고 호출한 박스에 결과를 넘긴다.
	/// </summary>
	void Shot()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

		if (BackButtonManager.Instance != null)
		{
			BackButtonManager.Instance.RemoveFinalStack(gameObject);
		}
		Off();

		if (CallBackObject != null && !string.IsNullOrEmpty(CallBackFunction))
		{
			CallBackObject.SendMessage(CallBackFunction, MinisatiIndex.get(), SendMessageOptions.DontRequireReceiver);
		}
	}

	public override void DieListener()
	{
		if (Mng_UIMoving.Instance != null)
		{
			Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, false, Go_BackgroundImage);
		}
	}
}
