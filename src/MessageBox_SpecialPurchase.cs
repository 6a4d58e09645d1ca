/*
 * Shows a limited gem offer whose tier comes from the saved SpecialPurchaseLevel value, with bonus
 * rate, bonus gem count, price and a timer. Refresh picks the tier or, for a negative level, shows
 * the special-purchase button and closes the box before filling anything. Purchase starts the
 * store purchase, while GetGemSeed and Pass both show the button again and close the box.
 */
using UnityEngine;

public class MessageBox_SpecialPurchase : MessageBoxParent {
	public SpriteText Fnt_Timer;
	public SpriteText Fnt_BaseGemCount;
	public SpriteText Fnt_BonusGemCount;
	public SpriteText Fnt_Price;
	public SpriteText Fnt_BonusRate;
	//------------------------------
	
	public void Init() {
        if (BackButtonManager.Instance != null) BackButtonManager.Instance.SetBlockState(false);

        Refresh();
        Show(this, BoxSize.Half);
        Anim_Show();
    }
	

	


	private void Refresh() {
        // Levels above 2 are capped at 2, so a saved 5 uses tier 2: a bonus of
        // CV.SpecialGemPurchaseCount[2] at "350%".
        int level = PlayerPrefs.GetInt("SpecialPurchaseLevel", 0);
        if (level > 2)               level = 2;
        else if (level < 0) { 
            // A negative level closes the box without filling any label, and the base gem label
            // then stays unset.
            if(Mng_LoaduserInfo.Instance != null)    Mng_LoaduserInfo.Instance.ShowSpecialPurchaseBtn();
            Off();
            return; 
        }

        int bonusGemCount = CV.SpecialGemPurchaseCount[level];
        // "250%" is the default value; the switch below then replaces it with the tier's rate.
        string bonusRate = "250%";
        switch (level) {
            case 0: bonusRate = "250%"; break;
            case 1: bonusRate = "300%"; break;
            case 2: bonusRate = "350%"; break;
        }
        Fnt_BonusRate.Text = bonusRate;

        Fnt_Price.Text = StoreKitXFruitAttacks.GetProductInfo(StoreItemID.TestGem10).Price;
        Fnt_BaseGemCount.Text = 20.ToString();

        Fnt_BonusGemCount.Text = bonusGemCount.ToString();

        if (Mng_LoaduserInfo.Instance != null) Mng_LoaduserInfo.Instance.ShowTimer(Fnt_Timer);
	}
	
	private void Purchase() {
		int errorQ = StoreKitXFruitAttacks.BeginPurchase(StoreItemID.SpecialPurchase);
		// Only result 2 is handled here, with a message and a call to BlockEnd; any other result
		// leads to no action in this method.
		if (errorQ == 2) {
            if( Mng_MessageBox.instance != null )	Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0f, 0f, -120f), Localization.instance.Get("YouWillBeDead_Purchase"));

			if( Mng_Server.Instance != null )	Mng_Server.Instance.BlockEnd();
		}
	}
	



	public void GetGemSeed() {
        if (Mng_LoaduserInfo.Instance != null) Mng_LoaduserInfo.Instance.ShowSpecialPurchaseBtn();
        Off();
	}
	
	private void Pass() {
        if (Mng_LoaduserInfo.Instance != null) Mng_LoaduserInfo.Instance.ShowSpecialPurchaseBtn();
		FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");
        Off();
	}





	public override void DieListener() {
        if (Mng_MessageBoxStack.Instance != null)
        {
            Mng_MessageBoxStack.Instance.ShowNextPopup(true);
        }
        if (BackButtonManager.Instance != null) BackButtonManager.Instance.SetBlockState(false);

        // The scale-down runs only when Refresh filled the base gem label with "20", so a box
        // closed by the negative-level path skips the animation.
        if ( Fnt_BaseGemCount.text == 20.ToString() && Mng_UIMoving.Instance != null )	Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
	}
}
