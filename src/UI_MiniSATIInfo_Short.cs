/*
 * Shows one pet slot in a compact panel. Refresh looks up the pet chosen for the given slot in
 * GameData and fills in its class, property, name, level, upgrade label and price, or hides all of
 * them when no pet is chosen. Either way it then calls CreatePetArrow, which puts a guide arrow
 * over the pet model when the slot is empty but could be filled. The parameterless private
 * handlers open message boxes for choosing a pet, buying a slot, information, upgrading and
 * charging. Refresh wires Information to Btn_Information by name. Information and Upgrade find the
 * pet through curSlotIndex, which Refresh stores and Init resets to -1.
 */
using UnityEngine;
using System.Collections;
using System;

public class UI_MiniSATIInfo_Short : MonoBehaviour
{
    /// <summary>
    /// Chooses slot 1 instead of 0 in CreatePetArrow and locationType 1 in PetChange. Refresh does
    /// not read it and uses its slotIndex argument instead.
    /// </summary>
    public bool IsSecondSlot = false;

    //Class
    public PackedSprite Ps_Class;

    //Property
    public PackedSprite Ps_Property;

    //MiniSATI
    public SpriteText Fnt_Name;
    
    //Level
    public SpriteText Fnt_Level;

    public GameObject Spine_MiniSATI;
    
    public UIButton Btn_Upgarde;
    public SpriteText Fnt_Price;

    public UIButton Btn_Information;

    /// <summary>
    /// Keeps the arrow instance so the next CreatePetArrow can destroy it before placing a new one.
    /// </summary>
    private GameObject Arrow;

    /// <summary>
    /// Holds -1 after Init until the first Refresh stores the real slot.
    /// </summary>
    private SInt curSlotIndex = new SInt();

    public void Init()
    {
        curSlotIndex.set(-1);
    }

    /// <summary>
    /// 펫 화살표
    /// </summary>
    public void CreatePetArrow()
    {
        // Without this, every Refresh would add one more arrow on top of the last.
        if (Arrow != null)
        {
            Destroy(Arrow);
        }
        int selectedIndex = 0;
        if (IsSecondSlot == true)
        {
            selectedIndex = GameData.GetSelectedPetIndex(1);
        }
        else
        {
            selectedIndex = GameData.GetSelectedPetIndex(0);
        }
        
        FADebug.Log("Destroy arrow" + selectedIndex);        

        // Arrow cases. With exactly one pet, only the empty first slot gets an arrow. With two or
        // more pets, an empty first slot always gets one, and an empty second slot gets one only
        // when CheckOpenSlot is true. With zero pets no arrow is made. For example, two pets,
        // second slot empty, slot closed: no arrow.
        if (GameData.pets.Count == 1 && IsSecondSlot == false && selectedIndex < 0)
        {
            StartCoroutine(CreatePetArrowCoroutine(Spine_MiniSATI.transform.parent.gameObject));
        }
        if (GameData.pets.Count > 1)
        {            
            if (IsSecondSlot == false)
            {
                if (selectedIndex < 0)
                {
                    StartCoroutine(CreatePetArrowCoroutine(Spine_MiniSATI.transform.parent.gameObject));
                }
            }
            else
            {
                if (selectedIndex < 0 && GameData.CheckOpenSlot())
                {
                    StartCoroutine(CreatePetArrowCoroutine(Spine_MiniSATI.transform.parent.gameObject));
                }
            }
        }
    }

    IEnumerator CreatePetArrowCoroutine(GameObject parent) 
    {
        // Instantiation happens at end of frame, so Arrow points at the new instance only after
        // that.
        yield return new WaitForEndOfFrame();
        Arrow = Instantiate(Resources.Load("Prefabs/PetGuideArrow", typeof(GameObject))) as GameObject;
        // Setting the parent keeps the world transform. The next two lines then place the arrow 25
        // up and -1 on z from the parent and reset its scale so it takes the parent's scale.
        Arrow.transform.parent = parent.transform;
        Arrow.transform.localPosition = new Vector3(0.0f, 25.0f, -1.0f);
        Arrow.transform.localScale = Vector3.one;
    }

    public void Refresh(int slotIndex)
    {
        // Information is called by name, so renaming that method breaks the button.
        Btn_Information.methodToInvoke = "Information";

        curSlotIndex.set(slotIndex);

        int selectedIndex = GameData.GetSelectedPetIndex(slotIndex);

        if (selectedIndex >= 0)
        {
            Pet pet = GameData.pets[selectedIndex];

            if (pet != null)
            {
                SetOnOffItems(true);

                //pet class
                int type = pet.GetClass();

                Ps_Class.PlayAnim(type);
                Vector3 pos = Ps_Class.transform.localPosition;
                // Sets the class icon's z to 4 less than the spine object's local z, fixing its
                // depth relative to the pet model. The level label gets the same offset below.
                pos.z = Spine_MiniSATI.transform.localPosition.z - 4;
                Ps_Class.transform.localPosition = pos;
                
                
                //pet property
                Ps_Property.PlayAnim(pet.GetProperties());

                //pet name
                Fnt_Name.Text = GameData.SetMiniSATIName(pet.Type.get());

                //pet level
                Fnt_Level.Text = string.Format(Localization.instance.Get("ShowLevel_space"), pet.Level.get() + 1);
                Vector3 levelPos = Fnt_Level.transform.localPosition;
                levelPos.z = Spine_MiniSATI.transform.localPosition.z - 4;
                Fnt_Level.transform.localPosition = levelPos;
                


                if (Mng_CharacterSetting.Instance != null)
                {
                    Mng_CharacterSetting.Instance.View_MiniSATIForType(pet.Type.get(), Spine_MiniSATI);
                }
                

                // Stored levels 0 to 3 show the upgrade label and a price. Level 4 and above show
                // the max label with the price hidden, so level 5 is the highest shown.
                if (pet.Level.get() < 4)
				{
					Btn_Upgarde.Text = Localization.instance.Get("BtnUpgrade");
                    Fnt_Price.gameObject.SetActive(true);
					// The price depends on both the pet's list index and its class.
					Fnt_Price.Text = Mng_Price.MiniSATIPrice(selectedIndex, type);
				}
				else
				{
					Btn_Upgarde.Text = Localization.instance.Get("BtnMaxLevel");
                    Fnt_Price.gameObject.SetActive(false);
				}
            }
        }
        else
        {
            SetOnOffItems(false);
        }

        // Runs after both branches, so the arrow always matches the current selection.
        CreatePetArrow();
    }

    /// <summary>
    /// Shows or hides every pet element together. NotSelectedMiniSATI is called in both cases; on
    /// the shown path Refresh then calls View_MiniSATIForType to set up the model again.
    /// </summary>
    public void SetOnOffItems(bool state)
    {
        Ps_Class.gameObject.SetActive(state);
        Ps_Property.gameObject.SetActive(state);
        Fnt_Name.gameObject.SetActive(state);
        Fnt_Level.gameObject.SetActive(state);
        Btn_Upgarde.gameObject.SetActive(state);

        if (Mng_CharacterSetting.Instance != null)
        {
            Mng_CharacterSetting.Instance.NotSelectedMiniSATI(Spine_MiniSATI);
        }
        Spine_MiniSATI.SetActive(state);
    }

    void PetChange()
    {
        // && binds before ||, so the chooser opens for the first slot or for an open second slot.
        // A closed second slot goes to slot purchase instead.
        if (GameData.CheckOpenSlot() && IsSecondSlot  || IsSecondSlot == false)
        {
            int locationType = 0;
            if (IsSecondSlot)
            {
                locationType = 1;
            }
            FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
            if (Mng_MessageBox.instance != null)
            {
                // The box is attached three levels up the hierarchy, so moving this object in the
                // hierarchy changes where it appears.
                Mng_MessageBox.instance.CreateMessageBox_Inventory(new Vector3(0.0f, 0.0f, -70.0f), transform.parent.parent.parent.gameObject, "SelectActive", locationType);
            }
        }
        else
        {
            BuyMiniSATISlot();
        }
    }

    void BuyMiniSATISlot()
    {
        if (Mng_MessageBox.instance != null)
        {
            Mng_MessageBox.instance.CreateMessageBox_BuySlot(new Vector3(0.0f, 0.0f, -100.0f));
        }
    }

    void Information()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/Main/Dictionary_ClickIcon");

		// Uses the slot stored by the last Refresh and does nothing when that slot has no pet.
		int selectedIndex = GameData.GetSelectedPetIndex(curSlotIndex.get());

		if (selectedIndex >= 0)
		{
            if (Mng_MessageBox.instance != null)
            {
                Mng_MessageBox.instance.CreateMessageBox_MiniSATIInfo(new Vector3(0.0f, 0.0f, -85.0f), selectedIndex);
            }
		}
    }
	
    void Upgrade()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
		
        int selectedIndex = GameData.GetSelectedPetIndex(curSlotIndex.get());
        
        // Also checks the upper bound, because the index comes from GameData rather than from this
        // panel.
        if (selectedIndex >= 0 && selectedIndex < GameData.pets.Count)
		{
            bool success = false;
            if(Mng_Upgrade.Instance!=null)
            {
                // Stays false when Mng_Upgrade is missing, so nothing below runs.
                success = Mng_Upgrade.Instance.PetUpgrade(gameObject, selectedIndex);
            }
			
			if(success)
			{
                if (Mng_CharacterSetting.Instance != null)
                {
                    Mng_CharacterSetting.Instance.PlayPetUpgradeEffect(Spine_MiniSATI.transform.parent.gameObject);
                }

                // After a successful upgrade, the enclosing selection panel is reinitialised and
                // refreshed, then the outer message box is flagged to update.
                MB_Select_MiniSATI petType = GetComponentInParent<MB_Select_MiniSATI>();
                if (petType != null)
                {
                    petType.Init();
                    petType.PurchaseRefresh();
                }

                MessageBox_SATI_MINISATI mainBox = petType.transform.GetComponentInParent<MessageBox_SATI_MINISATI>();
                if (mainBox != null)
                {
                    mainBox.OnUpdateFlag();
                }
			}
		}
    }

    void OpenGoldChargingPage()
    {
        if (Mng_MessageBox.instance != null)
        {
            // Both charging handlers open the same select box under this object's parent and
            // differ only in the number passed.
            Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0.0f, 0.0f, -85.0f), 2, transform.parent.gameObject);
        }
    }

    void OpenCashChargingPage()
    {
        if (Mng_MessageBox.instance != null)
        {
            Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0.0f, 0.0f, -85.0f), 3, transform.parent.gameObject);
        }
    }
}
