/*
 * Coupon entry popup. The OK handler rejects empty input or text that contains any word from a
 * fixed list. Otherwise it sends the text, with Mng_Server's user ID, to UseCoupon and closes the
 * box.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class MiniBox_Cupon : MessageBoxParent
{
	public UITextField Txt_Coupon;

    public void Init()
    {
        Show(this, MessageBoxParent.BoxSize.Half);
        Anim_Show();
    }
	
	void Click_BtnOK()
	{
	    FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
	
	    if (string.IsNullOrEmpty(Txt_Coupon.Text))
	    {
	        if (Mng_MessageBox.instance != null)
	        {
	            Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, -140f), Localization.instance.Get("EmptyString"));
	        }
	
	        return;
	    }
	    else
	    {
	        if (!CheckCorrectString(Txt_Coupon.Text))
	        {
	            return;
	        }
	    }
	
	    if (Mng_Server.Instance != null)
	    {
	        Mng_Server.Instance.UseCoupon(Mng_Server.Instance.UserID, Txt_Coupon.Text);
	    }
	
	    // The box closes even when no Mng_Server instance exists, and no coupon is sent in that
	    // case.
	    Die();
	}
	
	/// <summary>
	/// Checks the correct string.
	/// </summary>
	/// <returns></returns>
	/// <param name="msg">Message.</param>
	private bool CheckCorrectString(string msg)
	{
	    bool Result = true;
	
	    string[] dc = { "delete", "drop", "update", "insert", "change", "alter", "select" };
	    // The text is lowercased and each word is used as a regex pattern. None of the words holds
	    // special characters, so this is a plain substring test, and "Dropbox1" matches "drop". A
	    // match shows the XString message and empties the field.
	    string tmp = msg.ToLower();
	
	    for (int i = 0; i < dc.Length; i++)
	    {
	        if (Regex.IsMatch(tmp, dc[i]))
	        {
	            if (Mng_MessageBox.instance != null)
	            {
	                Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, -140f), Localization.instance.Get("XString"));
	            }
	
	            Result = false;
	            Txt_Coupon.Text = string.Empty;
	            break;
	        }
	    }
	
	    return Result;
	}

    public override void DieListener()
    {
		if (Mng_UIMoving.Instance != null)
		{
			Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
		}
    }
}
