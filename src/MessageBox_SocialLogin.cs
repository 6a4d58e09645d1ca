/*
 * Shows a social-login box whose Link action starts the Facebook login, updates the main Facebook
 * UI and closes the box. Closing shows the next stacked popup before the scale-down runs.
 */
using UnityEngine;

public class MessageBox_SocialLogin : MessageBoxParent {
    //------------------
    //functions
    
    public void Init()
    {
		Show(this, BoxSize.Half);
		Anim_Show();
	}
	
	//------------------------------

	
	private void Link() {
		Android_Facebook.Instance.FB_LogIn();
		if( Mng_Main.Instance != null )	Mng_Main.Instance.RenewFacebookUI();

		Die();
	}
	
	public override void DieListener() {
        if (Mng_MessageBoxStack.Instance != null)
        {
            Mng_MessageBoxStack.Instance.ShowNextPopup(true);
        }
        if( Mng_UIMoving.Instance != null )	Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
    }
}
