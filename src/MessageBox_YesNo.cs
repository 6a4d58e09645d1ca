/*
 * Confirmation popup that reports a Yes back to another GameObject by method name through
 * SendMessage. Init sets one of three layouts from packedState and stores the callback target, and
 * the five-argument Init also stores an int to pass along. Yes closes the box and then sends the
 * callback, while No only closes it. DieListener picks the sound from IsYes and destroys the
 * object.
 */
using UnityEngine;

public class MessageBox_YesNo : MessageBoxParent
{
    public SpriteText Fnt_Message;
    public SpriteText Fnt_Message2;
    public SpriteText Fnt_Title;
	public UIButton Btn_Ok;
    public PackedSprite Ps_Logo;

    /// <summary>
    /// The method must exist on a component of the target object, since SendMessage looks it up by
    /// name when the callback is sent.
    /// </summary>
    private GameObject CallbackGameObject;
    private string CallbackFuntion;    

    /// <summary>
    /// Set by Yes before Die so DieListener plays the click sound. It also stops a second Yes from
    /// sending the callback twice.
    /// </summary>
    private bool IsYes = false;
    SInt PackedState = new SInt();
    SInt _Value = new SInt();
	/// <summary>
	/// True after the four-argument Init and false after the five-argument one. Yes uses it to pick
	/// which Callback overload runs.
	/// </summary>
	bool donthaveValue = true;

    public void Init(string message, GameObject callBackObject, string callBackFuntion, int packedState)
    {
        Fnt_Message.Text = message;
        Fnt_Message2.Text = string.Empty;
        CallbackGameObject = callBackObject;
        CallbackFuntion = callBackFuntion;

        PackedState.set(packedState);
        // Layout 0 moves the message into Fnt_Message2, clears the title, hides the logo and
        // centres the OK button at x 0. Layouts 1 and 2 show the not-enough-gold or
        // not-enough-cash title, logo animation 0 or 1, left-aligned text and a shop button at x
        // 90 times widthRevision. Any other value leaves the message in Fnt_Message and the rest
        // as it was.
        switch (packedState)
        {
            case 0:
                {
                    Fnt_Title.Text = string.Empty;
                    Fnt_Message.Text = string.Empty;
                    Fnt_Message2.Text = message;
					
					Ps_Logo.gameObject.SetActive(false);
                    Fnt_Message.Anchor = SpriteText.Anchor_Pos.Upper_Center;
					Btn_Ok.transform.position = new Vector3(0f, Btn_Ok.transform.position.y, Btn_Ok.transform.position.z);
					Btn_Ok.Text = Localization.instance.Get("UIOk");
                    break;
                }
            case 1:
                {
                    Fnt_Title.Text = Localization.instance.Get("NotEnoughGold");

                    Ps_Logo.gameObject.SetActive(true);
                    Ps_Logo.PlayAnim(0);
					
					Fnt_Message.Anchor = SpriteText.Anchor_Pos.Upper_Left;
					Btn_Ok.transform.position = new Vector3(90f * ResolutionController.widthRevision, Btn_Ok.transform.position.y, Btn_Ok.transform.position.z);
					Btn_Ok.Text = Localization.instance.Get("BtnEnterShop");
                    break;
                }
            case 2:
                {
                    Fnt_Title.Text = Localization.instance.Get("NotEnoughCash");

                    Ps_Logo.gameObject.SetActive(true);
                    Ps_Logo.PlayAnim(1);
					
					Fnt_Message.Anchor = SpriteText.Anchor_Pos.Upper_Left;
					Btn_Ok.transform.position = new Vector3(90f * ResolutionController.widthRevision, Btn_Ok.transform.position.y, Btn_Ok.transform.position.z);
					Btn_Ok.Text = Localization.instance.Get("BtnEnterShop");
                    break;
                }
        }

		donthaveValue = true;
		
        Show(this, MessageBoxParent.BoxSize.Short);
    }

	/// <summary>
    /// 값을 가지고 있지않는 Init은 Yes로(X버튼포함) 돌아오면 콜백한다.
    /// 값을 가지고 있으려면 Yes또는 X버튼으로 돌아오면 값을 가진채로 콜백한다.
    /// 예制  Init(LocalString,Callbackobject,FunctionName,Type) - 콜백시 가지는 값 없음.
    ///       Init(LocalString,Callbackobject,FunctionName,Type,Value) - 콜백시 Int값을 가짐.
    /// </summary>
    /// <param name="message"></param>
    public void Init(string message, GameObject callBackObject, string callBackFuntion, int packedState, int Value)
    {
        Fnt_Message.Text = message;
        Fnt_Message2.Text = string.Empty;
        CallbackGameObject = callBackObject;
        CallbackFuntion = callBackFuntion;

        PackedState.set(packedState);
        // Same layouts as the other Init, except that the shop button for states 1 and 2 sits at x
        // 110 times widthRevision.
        _Value.set(Value);

        switch (packedState)
        {
            case 0:
                {
                    Fnt_Title.Text = string.Empty;
                    Fnt_Message.Text = string.Empty;
                    Fnt_Message2.Text = message;
					
                    Ps_Logo.gameObject.SetActive(false);
                    Fnt_Message.Anchor = SpriteText.Anchor_Pos.Upper_Center;
					Btn_Ok.transform.position = new Vector3(0f, Btn_Ok.transform.position.y, Btn_Ok.transform.position.z);
					Btn_Ok.Text = Localization.instance.Get("UIOk");
					
                    break;
                }
            case 1:
                {
                    Fnt_Title.Text = Localization.instance.Get("NotEnoughGold");

                    Ps_Logo.gameObject.SetActive(true);
                    Ps_Logo.PlayAnim(0);
					
					Fnt_Message.Anchor = SpriteText.Anchor_Pos.Upper_Left;
					Btn_Ok.transform.position = new Vector3(110f * ResolutionController.widthRevision, Btn_Ok.transform.position.y, Btn_Ok.transform.position.z);
					Btn_Ok.Text = Localization.instance.Get("BtnEnterShop");
                    break;
                }
            case 2:
                {
                    Fnt_Title.Text = Localization.instance.Get("NotEnoughCash");

                    Ps_Logo.gameObject.SetActive(true);
                    Ps_Logo.PlayAnim(1);
					
					Fnt_Message.Anchor = SpriteText.Anchor_Pos.Upper_Left;
					Btn_Ok.transform.position = new Vector3(110f * ResolutionController.widthRevision, Btn_Ok.transform.position.y, Btn_Ok.transform.position.z);
					Btn_Ok.Text = Localization.instance.Get("BtnEnterShop");
                    break;
                }
        }

		donthaveValue = false;

        Show(this, MessageBoxParent.BoxSize.Short);
    }

    private void Yes()
    {
        if (IsYes)
        {
            return;
        }

        IsYes = true;

        // The box is closed first, and the callback is sent afterwards in the same call.
        Die();

		if(donthaveValue)
		{
        	Callback(CallbackGameObject, CallbackFuntion);			
		}
		else
		{
			Callback(CallbackGameObject, CallbackFuntion, _Value.get());
		}
    }

    private void No()
    {
        // No sends no callback in either Init form. It only clears IsYes, so DieListener plays the
        // quit sound.
        IsYes = false;
        Die();        
    }

    private void Callback(GameObject TmpTarget, string TmpFunction)
    {
        // Sends only to an active target; a null or inactive target gets nothing. Any exception
        // raised during the send is caught and logged as a callback error.
        try
        {
            if (TmpTarget != null)
            {
                if (TmpTarget.activeInHierarchy)
                {
                    TmpTarget.SendMessage(TmpFunction);
                }
            }
        }
        catch
        {
			FADebug.Log("Call Back Error !");
        }
    }
	
	private void Callback(GameObject TmpTarget, string TmpFunction, int Value)
    {
    	// Has the same null and active checks as the other overload but no try block, so an
    	// exception raised during the send reaches Yes.
    	if ( TmpTarget != null )
            {
                if (TmpTarget.activeInHierarchy)
                {
				TmpTarget.SendMessage(TmpFunction, Value);
                }
            }

    }

    public override void DieListener()
    {
        if (IsYes)
        {
            FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
        }
        else
        {
            FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");
        }

        Destroy(gameObject);
    }           
}
