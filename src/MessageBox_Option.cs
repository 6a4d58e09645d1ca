/*
 * Drives the options box. Opening it copies the global Setting flags and saved PlayerPrefs into
 * the music and sound toggles and the two sensitivity sliders, fills the version, coupon and
 * recording labels, and shows either the main or the cheat panel. Button handlers flip the flags
 * and write them to PlayerPrefs at once. Slider values are written back only when DieListener
 * closes the box. Facebook login state sets the login button text and the reward badge, and it is
 * read again after each press of that button.
 */
using UnityEngine;

public class MessageBox_Option : MessageBoxParent 
{
    public enum STATE
    {
        Main,
        Cheat,
    }

    /// <summary>
    /// Init leaves only one of these two panels active, chosen by STATE.
    /// </summary>
    public GameObject       Main;
    public GameObject       Cheat;
    public SpriteText       Fnt_Title;

    /// <summary>
    /// Toggle state 0 means on and 1 means off, and the same ints are stored under IsBGM and
    /// IsSound.
    /// </summary>
    public UIStateToggleBtn TBtn_BGM;
    public UIStateToggleBtn TBtn_Sound;

    public UIButton         Btn_LogOut;
    public GameObject       Go_FacebookReward;

    public SpriteText       Fnt_Version;

    public UISlider       SL_ShakeSensitive;
    public UISlider       SL_ControllerSensitive;

    public GameObject       Go_FbLoginBtn;
    public GameObject       Go_CuponBtn;
    public GameObject       Go_CreditBtn;

    public SpriteText       Fnt_EveryPlayState;
    public SpriteText       Fnt_EveryPlayState_ForCupon;

    // Use this for initialization
    void Start () 
    {
        // Start does not set the version or the title; those come only from Init.
        Main.SetActive(true);
        StartSetting();
        RenewFacebookUI();

        // When logged out, the login button shows only if Setting.IsUsedFacebook is set; when
        // logged in, its visibility is left unchanged.
        if (Android_Facebook.Instance.FB_IsLogin() == false)
        {
            Btn_LogOut.gameObject.SetActive(Setting.IsUsedFacebook);
        }
    }
    
    public void Init(STATE state, bool ShowAnim)
    {
        // Settings are read again on every Init, so a reopened box shows the current values.
        SetVersion();
        StartSetting();

        switch (state)
        {
            case STATE.Main:
                Fnt_Title.Text = Localization.instance.Get("TitleOption");
                Main.SetActive(true);
                Cheat.SetActive(false);
                break;
            case STATE.Cheat:
                Fnt_Title.Text = "Cheats";
                Main.SetActive(false);
                Cheat.SetActive(true);
                break;
        }

        // Show runs on every Init, including the switch to the cheat panel from ClickCheat.
        Show (this, BoxSize.ThreeperTwo);

        if (ShowAnim)
        {
            Anim_Show ();
        }
    }

    public override void DieListener ()
    {
        // Sliders are saved before the scale-down, so closing the box is what commits sensitivity
        // changes.
        ConfirmOptionState();

        if (Mng_UIMoving.Instance != null)
        {
            Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
        }
    }

    void StartSetting()
    {
        if(Setting.isBGM) 
        {
            TBtn_BGM.SetToggleState(0);
        }
        else 
        {
            TBtn_BGM.SetToggleState(1);
        }

        if(Setting.isSound) 
        {
            TBtn_Sound.SetToggleState(0);
        }
        else 
        {
            TBtn_Sound.SetToggleState(1);
        }

        // Sensitive
        float shake_sensitive = PlayerPrefs.GetFloat("SensitiveShaker", 0.5F);
        float controller_sensitive = PlayerPrefs.GetFloat("SensitiveController", 0.5F);
        // Both defaultValue and Value take the saved number, or 0.5 when no key exists yet.
        SL_ShakeSensitive.defaultValue = shake_sensitive;
        SL_ShakeSensitive.Value = shake_sensitive;
        SL_ControllerSensitive.defaultValue = controller_sensitive;
        SL_ControllerSensitive.Value = controller_sensitive;

        // Cupon On/Off
        CuponOnOffSetting();

        // EveryPlay On.Off
        EveryplayOnOffSetting();

    }

    // Press Sound Button
    void BGMOnOff()
    {
        // The stored int equals the toggle index, so IsBGM holds 1 while music is off and 0 while
        // it is on.
        if(Setting.isBGM) 
        {
            Setting.isBGM = false;
            TBtn_BGM.SetToggleState(1);

            if(Mng_Sound.Instance != null)
                Mng_Sound.Instance.Mute();

            PlayerPrefs.SetInt("IsBGM", 1);
        }
        else 
        {
            Setting.isBGM = true;
            TBtn_BGM.SetToggleState(0);

            if(Mng_Sound.Instance != null)
                Mng_Sound.Instance.PlayContinue();

            PlayerPrefs.SetInt("IsBGM", 0);
        }

        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
    }
 
    void SoundOnOff()
    {
        // Unlike BGMOnOff, this makes no sound manager call; only the flag, the toggle and the
        // pref change.
        if(Setting.isSound) 
        {
            Setting.isSound = false;
            TBtn_Sound.SetToggleState(1);

            PlayerPrefs.SetInt("IsSound", 1);
        }
        else 
        {
            Setting.isSound = true;
            TBtn_Sound.SetToggleState(0);
            PlayerPrefs.SetInt("IsSound", 0);
        }

        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
    }

    void ClickCheat()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_click"); 
        
        // Reuses Init without the animation to swap to the cheat panel and set the Cheats title.
        Init(STATE.Cheat, false);
    }

    public void RenewFacebookUI()
    {
        // The button calls its handler by name, so renaming Click_BtnFacebook breaks the button.
        Btn_LogOut.methodToInvoke = "Click_BtnFacebook";
        
        if (Android_Facebook.Instance.FB_IsLogin())
        {
            FADebug.Log("IsLogin");
            Btn_LogOut.Text = Localization.instance.Get("UIFacebookLogOut");
            Go_FacebookReward.SetActive(false);
        }
        else
        {
            FADebug.Log("IsLogout");
            Btn_LogOut.Text = Localization.instance.Get("UIFacebookLogin");

            // The reward badge shows only while logged out and before the reward has been claimed.
            if (GameData.userinfo.IsGetFBReward())
            {
                Go_FacebookReward.SetActive(false);
            }
            else
            {
                Go_FacebookReward.SetActive(true);
            }

            // activeInHierarchy also needs every parent active, so the +10 text is set only while
            // the whole box is active.
            if (Go_FacebookReward.activeInHierarchy)
            {
                SpriteText fnt = Go_FacebookReward.GetComponentInChildren<SpriteText>();

                if (fnt != null)
                {
                    fnt.Text = string.Format("+{0}", 10);
                }
            }
        }
    }

    void CuponOnOffSetting()
    {
        if(Mng_Server.Instance !=null && Mng_Server.Instance.OnCuponStatus == true)
        {
            Go_CuponBtn.SetActive(true);
        }
        else
        {
            Go_CuponBtn.SetActive(false);
        }
    }

    void EveryplayOnOffSetting()
    {
        string message = Localization.instance.Get("UIBtnEveryPlayOff");

        if(Setting.IsRecordingToEveryPlay)
        {
            message = Localization.instance.Get("UIBtnEveryPlayOn");
        }

        // This uses the same server coupon condition as CuponOnOffSetting, so the label that gets
        // written belongs to the layout now showing.
        if(Mng_Server.Instance!=null && Mng_Server.Instance.OnCuponStatus == true)
        {
            Fnt_EveryPlayState_ForCupon.Text = message;
        }
        else
        {
            Fnt_EveryPlayState.Text = message;
        }
    }

    void SetCoupon()
    {
        if(Mng_MessageBox.instance != null)
        {
            Mng_MessageBox.instance.CreateMiniBox_Cupon(new Vector3(0,0, -120));
        }
    }

    void Click_BtnFacebook()
    {
        // Without a Facebook instance the press does nothing, not even the click sound.
        if (Android_Facebook.Instance == null)
            return;

        // Facebook Login/Logout
        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
        if (Android_Facebook.Instance.FB_IsLogin())
        {
            if (Android_Facebook.Instance != null)
                Android_Facebook.Instance.FB_LogOut(true);
        }
        else
        {
            if (Android_Facebook.Instance != null)
                Android_Facebook.Instance.FB_LogIn();
        }

        // The label is rebuilt from the login state as it reads right after the call.
        RenewFacebookUI();
    }

    void Credit()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

        // Credits spawn half a screen height below the origin; a 1280-pixel-high screen gives y =
        // -640.
        Vector3 pos = new Vector3(0, Screen.height * -0.5F, -120);
        Credit credit = Instantiate((Credit)Resources.Load("Prefabs/Credit", typeof(Credit)), pos, Quaternion.identity) as Credit;
        if (credit != null)
        {
            credit.Init();
        }
    }

    void ConfirmOptionState()
    {
        // These are the same keys StartSetting reads, so the next opening shows these values.
        PlayerPrefs.SetFloat("SensitiveShaker", SL_ShakeSensitive.Value);
        PlayerPrefs.SetFloat("SensitiveController", SL_ControllerSensitive.Value);
    }

    void Reset()
    {
        Mng_Main.Instance.ResetGame();
    }

    void SetVersion()
    {
        string bundle = Mng_Server.Instance.ClientVersion;
        string message = string.Format("Ver - {0}", bundle);
        Fnt_Version.Text = message;
    }

    void SetEveryPlay()
    {
        // Stores 1 for on and -1 for off under OnEveryPlay, then rewrites the matching label.
        Setting.IsRecordingToEveryPlay = !Setting.IsRecordingToEveryPlay;

        if(Setting.IsRecordingToEveryPlay)
        {
            PlayerPrefs.SetInt("OnEveryPlay", 1);
        }
        else
        {
            PlayerPrefs.SetInt("OnEveryPlay", -1);
        }

        EveryplayOnOffSetting();
    }

    public void Counting(string message)
    {
        // Takes over the title label as large white text at a fixed world position, scaled by
        // five.
        Fnt_Title.transform.position = new Vector3(0,0,-98);
        Fnt_Title.transform.localScale = Vector3.one * 5;
        Fnt_Title.Color = Color.white;
        Fnt_Title.Text = message;
    }
}
