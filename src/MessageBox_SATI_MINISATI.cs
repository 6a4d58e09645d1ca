/*
 * Opens the SATI or the MiniSATI selection popup: Init shows the matching view, sets its title,
 * initialises its panel and fills the wallet labels. OnUpdateFlag records that the difficulty must
 * be recomputed. DieListener acts on that flag on close, then removes any sonic effect and resets
 * the blueprint and main views.
 */
using UnityEngine;

public class MessageBox_SATI_MINISATI : MessageBoxParent {

    public GameObject View_SATI;
    public GameObject View_MiniSATI;

    public SpriteText Fnt_Title;

    public SpriteText fnt_Gold;
    public SpriteText fnt_Cash;

    private bool IsUpdateDifficultyLevel = false;

    public void Init(CV.POPUP popup)
    {
        // Reset on every opening, so only changes made during this opening trigger the update.
        IsUpdateDifficultyLevel = false;

        string title = string.Empty;
        // A popup value other than SATI or MINISATI leaves both views as they were and the title
        // empty.
        switch (popup)
        {
            case CV.POPUP.SATI:
                View_SATI.SetActive(true);
                View_MiniSATI.SetActive(false);

                title = Localization.instance.Get("UISATI");

                MB_Select_SATI _sati = View_SATI.GetComponent<MB_Select_SATI>();
                if (_sati != null)
                {
                    _sati.Init();
                }
                break;
            case CV.POPUP.MINISATI:
                View_SATI.SetActive(false);
                View_MiniSATI.SetActive(true);

                title = Localization.instance.Get("UIMiniSATI");

                MB_Select_MiniSATI _minisati = View_MiniSATI.GetComponent<MB_Select_MiniSATI>();
                if (_minisati != null)
                {
                    _minisati.Init();
                }
                break;
        }

        Fnt_Title.Text = title;

        RenewWallet(true);

        
        Show(this, BoxSize.Long);
        Anim_Show();
    }

    //-------------[[OnUpdateFlag
    public void OnUpdateFlag()
    {
        // One-way flag, cleared only by Init.
        if (IsUpdateDifficultyLevel == true) return;
        IsUpdateDifficultyLevel = true;
    }

    public override void DieListener()
    {
        if (IsUpdateDifficultyLevel == true)
        {
            // Difficulty is recomputed only when OnUpdateFlag was called while this box was open.
            if (Mng_Stage.Instance != null) Mng_Stage.Instance.UpdateDifficultyLevel();
        }        

        UI_SonicEffect sonic = FindObjectOfType(typeof(UI_SonicEffect)) as UI_SonicEffect;
        if (sonic != null)
        {
            sonic.DestroiedSonic();
        }

        if (Mng_Stage.Instance != null)
        {
            Mng_Stage.Instance.NewBlueprintSetting();
        }

        if (Mng_Main.Instance != null)
        {
            Mng_Main.Instance.ViewSetting();
        }

        if (Mng_UIMoving.Instance != null)
        {
            Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, false, Go_BackgroundImage);
        }
    }

    /// <summary>
    /// Immediately picks RenewImmediately, which Init uses on opening; otherwise RenewGoldCash is
    /// used.
    /// </summary>
    public void RenewWallet(bool Immediately)
    {
        if (Mng_Wallet.Instance != null)
        {
            if (Immediately == true)
            {
                Mng_Wallet.Instance.RenewImmediately(fnt_Gold, fnt_Cash);
            }
            else
            {
                Mng_Wallet.Instance.RenewGoldCash(fnt_Gold, fnt_Cash);
            }
        }
    }
}
