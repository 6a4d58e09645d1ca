/*
 * Shows the pets added last by a continuous capsule pickup, one slot per pet, and offers a retry.
 * The retry button calls the method named in Init, and its price depends on the capsule coupons
 * held. Selling lowers ShowingCount, and InformationRefresh and ShowInformation map slots to pet
 * indices from that count.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageBox_PickupContinueResult : MessageBoxParent 
{
    public SpriteText             Fnt_Normal;
    public SpriteText             Fnt_Rare;

    public GameObject             Go_NormalIcon;
    public GameObject             Go_RareIcon;

    public UIButton               Btn_Retry;
    
    /// <summary>
    /// How many of the newest pets are still shown: 6 at Init, minus one for each sale.
    /// </summary>
    int ShowingCount = 0;
    public List<Inventory_MiniSATISetting> Items = new List<Inventory_MiniSATISetting>();

    public void Init (string retryMethod)
    {
        Btn_Retry.methodToInvoke = retryMethod;

        ShowingCount = 6;
        InformationRefresh (false);

        int CurrentCupon = 0;
        int NeedCash = 0;
        SpriteText Fnt = null;
        // Only the exact name GachaRetry_Normal picks the normal capsule; any other string uses
        // the rare one.
        if (string.Equals (retryMethod, "GachaRetry_Normal"))
        {
            Fnt_Rare.gameObject.SetActive(false);
            Fnt_Normal.gameObject.SetActive(true);

            Fnt = Fnt_Normal;
            CurrentCupon = GameData.items.NormalCapsuleCupon.get();
            // The price is the unit cost times 5 minus the coupons held. For example, 3 normal
            // coupons give 2 * 2000 = 4000, while 5 or more show the use text with no cost icons.
            CurrentCupon = 5 - CurrentCupon;
            NeedCash = 2000;
        }
        else
        {
            Fnt_Rare.gameObject.SetActive(true);
            Fnt_Normal.gameObject.SetActive(false);

            Fnt = Fnt_Rare;
            CurrentCupon = GameData.items.RareCapsuleCupon.get();
            CurrentCupon = 5 - CurrentCupon;
            NeedCash = 25;
        }

        if(Fnt != null)
        {
            if (CurrentCupon <= 0)
            {
                Go_NormalIcon.SetActive(false);
                Go_RareIcon.SetActive(false);
                Fnt.Text = Localization.instance.Get("UIUse");
            }
            else 
            {
                Go_NormalIcon.SetActive(true);
                Go_RareIcon.SetActive(true);
                Fnt.Text = (NeedCash * CurrentCupon).ToString();
            }
        }

        Show (this, BoxSize.Half);
    }

    public void InformationRefresh(bool IsSelling)
    {
        if (IsSelling == true)
        {
            ShowingCount--;
        }

        // Shows the last ShowingCount pets in order. With 20 pets and 6 shown, slots 0 to 5 get
        // pets 14 to 19 and buttons Btn0Action to Btn5Action.
        int colNum = GameData.pets.Count - ShowingCount;
        int result = 0;

        for (int i = 0; i < Items.Count; i ++)
        {
            if (ShowingCount > i)
            {
                Items[i].gameObject.SetActive(true);
                string method = string.Format("Btn{0}Action", result);
                Items[i].Setting (colNum, method, false);
                colNum ++;
                result ++;

            }
            else
            {
                Items[i].gameObject.SetActive(false);
            }
        }
    }

    public void ShowInformation(int index)
    {
        // Maps a button index back to a pet index. With 20 pets and none sold, index 6 gives 14
        // and index 1 gives 19, and each sale adds one.
        int colNum = GameData.pets.Count - (index - (6 - ShowingCount));

        if (Mng_MessageBox.instance != null)
        {
            Mng_MessageBox.instance.CreateMessageBox_MiniSATIInfo(new Vector3(0, 0, transform.position.z - 10), colNum);
        }
    }

    void GachaRetry_Normal()
    {
        // These names must match the string given to Init, because the retry button calls them by
        // name.
        MessageBox_MiniSATIPickUp pickup = FindObjectOfType(typeof(MessageBox_MiniSATIPickUp)) as MessageBox_MiniSATIPickUp;
        if (pickup != null)
        {
            pickup.PickupContinueNormal();
        }
    }

    void GachaRetry_Rare()
    {
        MessageBox_MiniSATIPickUp pickup = FindObjectOfType(typeof(MessageBox_MiniSATIPickUp)) as MessageBox_MiniSATIPickUp;
        if (pickup != null)
        {
            pickup.PickupContinueRare();
        }
    }

    public override void DieListener ()
    {
        if (Mng_UIMoving.Instance != null)
        {
            Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
        }
        
    }
}
