/*
 * Shows a charging box with two tabs, gold seeds (code 2) and gem seeds (code 3), and can stand in
 * for one or two caller boxes that it hides while open. The Init overloads keep those callers in
 * temp and otherTemp, switch to the chosen view, and match the radio tabs to that view by their
 * label text. DieListener then either shows the callers again and refreshes their
 * purchase-dependent displays, or scales the box down when nothing was hidden. The tab handlers
 * call Init again with a null caller, so the stored callers carry over when switching views.
 */
using UnityEngine;

public class MessageBox_Select : MessageBoxParent {
    //------------------
    //선언

    private GameObject temp = null;
    /// <summary>
    /// The second caller is set only through the four-argument Init and is cleared when this box
    /// closes.
    /// </summary>
    private GameObject otherTemp = null;

    public GameObject view_GetSeed;
    public GameObject view_GetGemSeed;

    public SpriteText fnt_Cash;
    public SpriteText fnt_Gold;

    //------------------
    //functions

    public void Init(int selectNumber, GameObject messagebox, bool isAnimating) {
        // A null argument keeps the earlier caller, which lets the tab handlers switch views
        // without losing the box they must restore.
        if (messagebox != null)	temp = messagebox;

        if (temp != null) {
			temp.SetActive(false);
		}

        string curViewString = string.Empty;

        //스위치에 옵션 처리
        switch (selectNumber) {
            // Each case turns on one view and turns off the other, and records that view's
            // localized title so the matching radio tab can be found below.
            case 2:
                view_GetSeed.SetActive(true);
			    view_GetGemSeed.SetActive(false);

                curViewString = Localization.instance.Get("UIGoldenSeed");

                MB_Select_GetSeed comp_GetSeed = view_GetSeed.GetComponent<MB_Select_GetSeed>();
                if (comp_GetSeed != null)	comp_GetSeed.Init(isAnimating);
                
                break;
            case 3:
                view_GetSeed.SetActive(false);
			    view_GetGemSeed.SetActive(true);

                curViewString = Localization.instance.Get("UIGemSeed");

                MB_Select_GetGemSeed comp_GetGemSeed = view_GetGemSeed.GetComponent<MB_Select_GetGemSeed>();
                if (comp_GetGemSeed != null)	comp_GetGemSeed.Init(isAnimating);

                break;
        }

        // Tabs are matched by comparing their label text with the localized title. With a
        // selectNumber other than 2 or 3, the title stays empty and every tab with a non-empty
        // label is switched off.
        UIRadioBtn[] radios = GetComponentsInChildren<UIRadioBtn>(true);
        for (int i = 0; i < radios.Length; i++) {
            if (radios[i].GetComponentInChildren<SpriteText>().Text.Equals(curViewString)) {
                // The selected tab is moved forward to z -0.5, and the other tabs are set back to
                // z -0.1.
                radios[i].transform.localPosition = new Vector3(radios[i].transform.localPosition.x, radios[i].transform.localPosition.y, -0.5f);
                radios[i].SetState(0); //켬
            } else {
                radios[i].transform.localPosition = new Vector3(radios[i].transform.localPosition.x, radios[i].transform.localPosition.y, -0.1f);
                radios[i].SetState(1); //끔
            }
        }

        Refresh();
        Show(this, BoxSize.Long);
        if( isAnimating )	Anim_Show();
    }

	public void Init(int selectNumber, GameObject messagebox1, GameObject messagebox2, bool isAnimating) {
        // The second caller is stored only when the first one is given, and it is hidden only when
        // a first caller exists.
        if (messagebox1 != null) { temp = messagebox1; otherTemp = messagebox2; }

        if (temp != null) {
			temp.SetActive(false);
			if (otherTemp != null)	otherTemp.SetActive(false);
		}

        string curViewString = string.Empty;

        switch (selectNumber) {
            case 2:
                view_GetSeed.SetActive(true);
			    view_GetGemSeed.SetActive(false);

                curViewString = Localization.instance.Get("UIGoldenSeed");

                MB_Select_GetSeed comp_GetSeed = view_GetSeed.GetComponent<MB_Select_GetSeed>();
                if (comp_GetSeed != null)	comp_GetSeed.Init(isAnimating);

                break;
            case 3:
                view_GetSeed.SetActive(false);
			    view_GetGemSeed.SetActive(true);

                curViewString = Localization.instance.Get("UIGemSeed");

                MB_Select_GetGemSeed comp_GetGemSeed = view_GetGemSeed.GetComponent<MB_Select_GetGemSeed>();
                if (comp_GetGemSeed != null)	comp_GetGemSeed.Init(isAnimating);

                break;
        }

        UIRadioBtn[] radios = GetComponentsInChildren<UIRadioBtn>(true);
        for (int i = 0; i < radios.Length; i++) {
            if (radios[i].GetComponentInChildren<SpriteText>().Text.Equals(curViewString)) {
                radios[i].transform.localPosition = new Vector3(radios[i].transform.localPosition.x, radios[i].transform.localPosition.y, -0.5f);
                radios[i].SetState(0); //켬
            } else {
                radios[i].transform.localPosition = new Vector3(radios[i].transform.localPosition.x, radios[i].transform.localPosition.y, -0.1f);
                radios[i].SetState(1); //끔
            }
        }

        Refresh();
        Show(this, BoxSize.Long);
        if( isAnimating )	Anim_Show();
    }

    private void Selected_SeedView() {
        FrequencyFunction.OneShotAudio("Sounds/UI/menu_click");

        // This Init passes null, so temp stays as it was; no animation runs because the box is
        // already showing.
        Init(2, null, false);
    }

    private void Selected_GemSeedView() {
        FrequencyFunction.OneShotAudio("Sounds/UI/menu_click");

		// 보석 충전소로 갈 경우 서버 연결 상태 체크
		if (Mng_Server.Instance.CheckNetworkState() && Mng_Server.Instance.OnServerStatus)	Init(3, null, false);
		else {
			if( Mng_MessageBox.instance != null )	Mng_MessageBox.instance.CheckNetworkMessageBox(transform.position.z - 10f);

			Init(2, null, false);
		}
    }

    public override void DieListener() {
        // When a caller was hidden, it is shown again and this box is just deactivated; the
        // scale-down path below is used only when no caller was stored.
        if (temp != null) {
            FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");

            temp.SetActive(true);


			if (otherTemp != null) {
				otherTemp.SetActive(true);

				// The second caller may be an inventory or a ready box, and either is refreshed
				// right away so a purchase made here shows up.
				MessageBox_Inventory inven = otherTemp.GetComponent<MessageBox_Inventory>();
				if( inven != null )	inven.PurchaseRefreshImm();

				MessageBox_Ready ready = otherTemp.GetComponent<MessageBox_Ready>();
				if( ready != null )	ready.PurchaseRefreshImm();

				otherTemp = null;
			}


			// Open SATI boxes anywhere in the scene are refreshed too, whether or not they were
			// the caller.
			MessageBox_SATI_MINISATI satiMmb = (MessageBox_SATI_MINISATI)FindObjectOfType(typeof(MessageBox_SATI_MINISATI));
			if( satiMmb != null) {
				satiMmb.StartQuitFlag(0.6f);
				satiMmb.RenewWallet(true);
			}
			MessageBox_MiniSATIPickUp miniPmb = (MessageBox_MiniSATIPickUp) FindObjectOfType(typeof (MessageBox_MiniSATIPickUp));
			if (miniPmb != null) miniPmb.Refresh();


			// 프리팹 형식으로 떠있는 연구실과 보관함 갱신
			MessageBox_Furniture mbFurn = temp.GetComponent<MessageBox_Furniture>();
			if ( mbFurn != null )	mbFurn.PurchaseRefreshImm();

			MessageBox_FusionLab mbLab = temp.GetComponent<MessageBox_FusionLab>();
			if ( mbLab != null )	mbLab.PurchaseRefreshImm();

			MessageBox_Ready mbRdy = temp.GetComponent<MessageBox_Ready>();
			if (mbRdy != null) mbRdy.PurchaseRefreshImm();

			MessageBox_Inventory mbInv = temp.GetComponent<MessageBox_Inventory>();
			if (mbInv != null) mbInv.PurchaseRefreshImm();



            gameObject.SetActive(false);

            // Clearing temp means the next DieListener call takes the scale-down branch, unless
            // Init stores a new caller first.
            temp = null;
        } else {
			if( Mng_Main.Instance != null )	Mng_Main.Instance.ViewSetting();

            if( Mng_UIMoving.Instance != null )	Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, false, Go_BackgroundImage);
        }
    }


    private void Refresh() {
		if( Mng_Wallet.Instance != null )	Mng_Wallet.Instance.RenewImmediately(fnt_Gold, fnt_Cash);
    }


    /// <summary>
    /// Updates the result popup, if one exists, and animates the gold and cash labels; Refresh
    /// instead sets the labels at once.
    /// </summary>
    public void PurchaseRefresh() {
        Popup_Result result = (Popup_Result)FindObjectOfType(typeof(Popup_Result));
        if (result != null) result.PurchaseRefresh();

		if( Mng_Wallet.Instance != null )	Mng_Wallet.Instance.RenewGoldCash(fnt_Gold, fnt_Cash);
    }
}
