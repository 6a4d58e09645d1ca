/*
 * Lets the player pay cash to reroll the passive skill of the pet at CurrentIndex in
 * GameData.pets. Refresh draws that pet's passive icon, name and note and the price for that
 * index. Change checks cash, rerolls, charges and saves, then refreshes this box, any open box
 * that shows the wallet and any open mini info box. When cash is short it opens a yes/no prompt
 * that calls OpenCashChargingPage back by name. Closing the box redraws an open passive info box
 * before this one is destroyed.
 */
using UnityEngine;

public class MessageBox_PassiveChange : MessageBoxParent 
{
    /// <summary>
    /// Index into GameData.pets; Init keeps the earlier value when it is given a negative index.
    /// </summary>
    SInt CurrentIndex = new SInt();

    public PackedSprite   Ps_PassiveIcon;
    public SpriteText   Fnt_PassiveName;
    public SpriteText   Fnt_PassiveNote;
    public SpriteText   Fnt_Price;

    public void Init(int curIndex)
    {
        if(curIndex >= 0)
            CurrentIndex.set(curIndex);

        Refresh();

        Show (this, BoxSize.Short);
    }

    public override void DieListener()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");

        // Redraws any open passive info box for the selected SATI type before this box is
        // destroyed.
        MessageBox_PassiveInfo info = FindObjectOfType(typeof(MessageBox_PassiveInfo)) as MessageBox_PassiveInfo;
        if (info != null)
        {
            info.Refresh(GameData.GetSelectedSATIType());
        }


        Destroy(gameObject);
    }

    void Refresh()
    {
        Pet pet = GameData.pets[CurrentIndex.get()]; 

        // The animation index is the passive enum value plus one, so passive 3 plays animation 4.
        Ps_PassiveIcon.PlayAnim((int)pet.Passive + 1);
        // The name uses PassiveLevelType, while the note below uses PassiveLevel.
        GameData.GetSkillName (pet.Passive, pet.PassiveLevelType.get(), Fnt_PassiveName);

        string message = GameData.GetSkillNote (pet.Passive, pet.PassiveLevel.get());
        Fnt_PassiveNote.Text = message;

        int price = Mng_Price.GetPassiveChangePrice(CurrentIndex.get());
        Fnt_Price.Text = price.ToString ();
    }

    void Change()
    {
        // Checks the index range and a null pet before any price is read.
        if (CurrentIndex.get () < GameData.pets.Count && GameData.pets[CurrentIndex.get()] != null)
        {
            int price = Mng_Price.GetPassiveChangePrice(CurrentIndex.get ());
            if (price <= GameData.userinfo.Cash.get ())
            {
                FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");

                // The change count goes up before SetPassive rerolls the passive.
                GameData.pets[CurrentIndex.get()].PassiveChangeCount.Add(1);
                GameData.pets [CurrentIndex.get ()].SetPassive ();

                if(Mng_Wallet.Instance != null)
                    Mng_Wallet.Instance.ConsumeCash(price);

                // Cash spent
                KochavaManager.CheckKochava_SpendCash("Pet passive change", price);

                // These run after the reroll and the charge, so the effect, the passive and the
                // price shown are the new ones; saving comes last.
                RenewGold ();
                ChangeEffect ();
                Refresh();

                MessageBox_MiniSATIInfo mini = FindObjectOfType(typeof(MessageBox_MiniSATIInfo)) as MessageBox_MiniSATIInfo;
                if (mini != null)
                {
                    mini.InformationRefresh(CurrentIndex.get ());
                }

                GameData.SaveGameData();
            }
            else
            {
                FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
                if (Mng_MessageBox.instance != null)
                {
                    // The prompt calls OpenCashChargingPage on this box by name.
                    Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0, 0, -150), Localization.instance.Get("noCash"), gameObject, "OpenCashChargingPage", 2);
                }
            }
        }
    }

    void ChangeEffect ()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/Main/PickupComplete");

                    int type = GameData.pets[CurrentIndex.get()].PassiveLevelType.get ();
                    string text = string.Empty;
                    Color TextColor = Color.white;
                    // Types 0, 1 and 2 give the normal, rare and epic labels; any other value
                    // leaves empty white text. Rare is cyan with red 169/255 (about 0.66), and
                    // epic is pale yellow with blue 137/255 (about 0.54).
                    switch (type)
                    {
                        case 0:
                            text = Localization.instance.Get("UIEffectNormal");
                            TextColor = Color.white;
                            break;
                        case 1:
                            text = Localization.instance.Get("UIEffectRare");
                            TextColor = new Color(169.0F / 255.0F, 1.0F, 1.0F);
                            break;
                        case 2:
                            text = Localization.instance.Get("UIEffectEpic");
                            TextColor = new Color(1.0F, 1.0F, 137.0F / 255.0F);
                            break;
                    }

                    Vector3 Position = Ps_PassiveIcon.transform.position;
                    Position.z -= 1;  // z - 1 : for showing on front of this messagebox
                    Position.y += 60; // y + 60 : for showing on upper title

                    Effect_FadeUpText effect = Instantiate((Effect_FadeUpText)Resources.Load("Prefabs/MessageBox/Object/FadeUpText", typeof(Effect_FadeUpText)), Position, Quaternion.identity) as Effect_FadeUpText;
                    if (effect != null)
                    {
                        effect.Init(text, TextColor);
                    }

    }

    void OpenPassiveList()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");

        if (Mng_MessageBox.instance != null)
        {
            // Passes this box so the list can hide it while open and show it again on close.
            Mng_MessageBox.instance.CreateMessageBox_PassiveList(new Vector3(0, 0, -150), gameObject);
        }
    }

    void RenewGold()
    {
        MessageBox_Inventory inventory = FindObjectOfType(typeof(MessageBox_Inventory)) as MessageBox_Inventory;
        if (inventory != null)
        {
            inventory.PurchaseRefresh();
        }

        MessageBox_FusionLab FusionLab = FindObjectOfType(typeof(MessageBox_FusionLab)) as MessageBox_FusionLab;
        if (FusionLab != null)
        {
            FusionLab.PurchaseRefresh();
        }

        MessageBox_MiniSATIPickUp PickUp = FindObjectOfType(typeof(MessageBox_MiniSATIPickUp)) as MessageBox_MiniSATIPickUp;
        if (PickUp != null)
        {
            PickUp.PurchaseRefresh();
        }

        // The wallet is refreshed directly only when none of the three boxes is open.
        if(inventory == null && FusionLab == null && PickUp == null)
        {
            Mng_Wallet.Instance.RenewGoldCash(null, null); 
        }
    }

    void OpenCashChargingPage()
    {
        if (Mng_MessageBox.instance != null)
        {
            // Placed at z -155, 5 units in front of the prompt at -150.
            Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0, 0, -155), 3, gameObject);
        }
    }
}
