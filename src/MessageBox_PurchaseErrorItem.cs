/*
 * Shows a short message box; GetItem locks UI input and calls Off, and DieListener plays a click
 * and destroys the box.
 */
using UnityEngine;
using Spine;

public class MessageBox_PurchaseErrorItem : MessageBoxParent {

	public MessageBox_PurchaseErrorItem()
	{

	}

	public void Init()
	{
		Show(null, MessageBoxParent.BoxSize.Short);
		Anim_Show();
	}

	void GetItem()
	{
		UIManager.instance.LockInput();
		Off();
	}

	public override void DieListener ()
	{
		FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		Destroy(gameObject);	
	}
}
