/*
 * Shows the pet in a slot with its property icon, name, level and passive skill, or hides
 * everything, including OtherObjects, when the slot has no pet. ChangePassive uses the slot stored
 * by Refresh to open the passive-change box.
 */
using UnityEngine;

public class UI_PetSkill : MonoBehaviour {
    public PackedSprite Ps_Type;
    public SpriteText Fnt_Name;
    public SpriteText Fnt_Level;

    public PackedSprite Ps_Passive;
    public SpriteText Fnt_PassiveName;
    public SpriteText Fnt_PassiveNote;

    public GameObject[] OtherObjects;

    /// <summary>
    /// Stored so ChangePassive targets the slot that was last refreshed.
    /// </summary>
    private SInt SlotIndex = new SInt();

    public void Refresh(int slotIndex)
    {
        SlotIndex.set(slotIndex);
        
        Pet pet = null;
        

        int selectedIndex = GameData.GetSelectedPetIndex(slotIndex);

        if (selectedIndex >= 0)
        {
            pet = GameData.pets[selectedIndex];
        }

		if (pet != null)
		{
            OnOffSetting(true);
			Ps_Type.PlayAnim(pet.GetProperties());            
            Fnt_Name.Text = GameData.SetMiniSATIName(pet.Type.get());
            Fnt_Level.Text = string.Format(Localization.instance.Get("ShowLevel"), pet.Level.get() + 1);

			// The passive value is shifted by one for the animation index; for example, passive 0
			// plays animation 1.
			Ps_Passive.PlayAnim((int)pet.Passive + 1);
			// GetSkillName writes straight into the label instead of returning text.
			GameData.GetSkillName(pet.Passive, pet.PassiveLevelType.get(), Fnt_PassiveName);
            Fnt_PassiveNote.Text = GameData.GetSkillNote(pet.Passive, pet.PassiveLevel.get());
		}
        else
        {
            FADebug.Log("setoff");
            OnOffSetting(false);
        }
    }

    void OnOffSetting(bool state)
    {
        Ps_Type.gameObject.SetActive(state);
        Fnt_Name.gameObject.SetActive(state);
        Fnt_Level.gameObject.SetActive(state);
        Ps_Passive.gameObject.SetActive(state);
        Fnt_PassiveName.gameObject.SetActive(state);
        Fnt_PassiveNote.gameObject.SetActive(state);

		// OtherObjects follow the same state; an empty array just skips the loop.
		for (int i=0; i<OtherObjects.Length; i++)
		{
            OtherObjects[i].SetActive(state);
		}
    }
    void ChangePassive()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
        if (Mng_MessageBox.instance != null)
        {
            Mng_MessageBox.instance.CreateMessageBox_PassiveChange(new Vector3(0.0f, 0.0f, -145.0f), GameData.GetSelectedPetIndex(SlotIndex.get()));
        }
    }
}
