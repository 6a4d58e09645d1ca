/*
 * Shows an information box for one sonic SATI type: icon, name, note, ability text and the level
 * each ability needs. Refresh looks up the owned entry in GameData.satis when the SATI is bought
 * and shows the current and next ability; otherwise only the level-0 ability is shown. Ability
 * fills one ability label and one level label for a given skill level, and Name and Note set the
 * localized texts for each type.
 */
using UnityEngine;

public class MessageBox_SonicInfo : MessageBoxParent {
    public PackedSprite Ps_SkillIcon;

    public SpriteText Fnt_Level;
    public SpriteText Fnt_MaxLevel;
    public SpriteText Fnt_Name;
    public SpriteText Fnt_Note;

    public SpriteText Fnt_Now;
    public SpriteText Fnt_CurrentAbility;
    public SpriteText Fnt_NextAbility;

    public SpriteText Fnt_CurrentNecessaryLevel;
    public SpriteText Fnt_NextNecessaryLevel;
    //------------------
    //functions

    public void Init(int satiType, bool IsAlreadyBuy) {
        Refresh(satiType, IsAlreadyBuy);

        Show(this, BoxSize.None);
    }
	
	//------------------------------
	

	private void Refresh(int satiType, bool IsAlreadyBuy) {
        GameObject p_fnt_CurrentAbility = Fnt_CurrentAbility.transform.parent.gameObject;
        GameObject p_fnt_NextAbility = Fnt_NextAbility.transform.parent.gameObject;

        if (IsAlreadyBuy) {
            Fnt_Now.Text = "Now";

			int BaseSkillLevel = 0;
            int level = 0;
			// The first entry of the matching type is used; if none matches, both level and
			// BaseSkillLevel stay 0.
			for(int i=0; i<GameData.satis.Count; i++) {
				if(GameData.satis[i].Type.get() == satiType) {
                    level = GameData.satis[i].Level.get();
					BaseSkillLevel = GameData.satis[i].BaseSkillLevel.get();
                    break;
				}
			}

            // The level label shows BaseSkillLevel plus one, so a BaseSkillLevel of 0 appears as
            // level 1.
            Fnt_Level.Text = string.Format(Localization.instance.Get("ShowLevel"), BaseSkillLevel + 1);
            Ability(satiType, BaseSkillLevel, Fnt_CurrentAbility, Fnt_CurrentNecessaryLevel);
            // The next-level panel is filled even when it is hidden in the branch just below.
            Ability(satiType, BaseSkillLevel+1, Fnt_NextAbility, Fnt_NextNecessaryLevel);

            // At a level of 29 or more, the next panel is hidden, the current one moves to x 85,
            // and the level label is replaced with the max-level text.
            if (level >= 29) {
                p_fnt_CurrentAbility.transform.localPosition = new Vector3(85f, -75f, -1.5f);
                Fnt_CurrentNecessaryLevel.Text = Localization.instance.Get("BtnMaxLevel");
                p_fnt_NextAbility.SetActive(false);
            } else {
                p_fnt_CurrentAbility.transform.localPosition = new Vector3(10f, -75f, -1.5f);
                p_fnt_NextAbility.SetActive(true);
            }

			Fnt_MaxLevel.Text = string.Format(Localization.instance.Get("ShowMaxLevel2"), 6);
        } else {
            Fnt_Now.Text = string.Empty;
            Fnt_Level.Text = string.Empty;
            Fnt_MaxLevel.Text = string.Empty;
            p_fnt_NextAbility.SetActive(false);
            
            // An unbought SATI uses the same centred position as the max-level case.
            p_fnt_CurrentAbility.transform.localPosition = new Vector3(85f, -75f, -1.5f);
            Ability(satiType, 0, Fnt_CurrentAbility, Fnt_CurrentNecessaryLevel);
        }

        Ps_SkillIcon.PlayAnim(satiType);
        Name(satiType);
        Note(satiType);
    }

    private void Ability(int satiType, int skillLevel, SpriteText Fnt_Ability, SpriteText Fnt_Lv) {
        switch (satiType) {
            case (int)SATI_TYPE.SATI0Sonic:
                string NecessaryLevelString = string.Empty;

				// Skill levels 0 to 5 each have their own localized string, and any other level
				// leaves the label empty.
				switch(skillLevel) {
					case 0:	NecessaryLevelString = Localization.instance.Get("SATI0_SonicInfo00"); 	break;
					case 1:	NecessaryLevelString = Localization.instance.Get("SATI0_SonicInfo01");	break;
					case 2:	NecessaryLevelString = Localization.instance.Get("SATI0_SonicInfo02");	break;
					case 3:	NecessaryLevelString = Localization.instance.Get("SATI0_SonicInfo03");	break;
					case 4:	NecessaryLevelString = Localization.instance.Get("SATI0_SonicInfo04");	break;
					case 5:	NecessaryLevelString = Localization.instance.Get("SATI0_SonicInfo05");	break;
				}

				Fnt_Ability.Text = NecessaryLevelString;
                break;
            case (int)SATI_TYPE.SATI1Sonic:
                int shotCount = 0;
                // Levels past the end of the array show a shot count of 0 rather than indexing out
                // of range.
                if (skillLevel < CVSATI.PowerShot_SATI1_ShotCount.Length) {
                    shotCount = CVSATI.PowerShot_SATI1_ShotCount[skillLevel];
                }
                Fnt_Ability.Text = string.Format(Localization.instance.Get("UIShotCount"), shotCount);
                break;
            // SATI2Sonic sets no ability text, so the label keeps whatever it showed before.
            case (int)SATI_TYPE.SATI2Sonic:

                break;
        }

		// 스킬 필요 레벨
		int NecessaryLevel 	= 0;
		// The needed level is 1 for skill level 0 and six times the skill level otherwise: skill
		// level 3 needs level 18.
		if (skillLevel <= 0)	NecessaryLevel = 1;
		else					NecessaryLevel = skillLevel * 6;
		
		Fnt_Lv.Text = string.Format(Localization.instance.Get("UISATILevel"), NecessaryLevel);
    }

    private void Name(int satiType) {
        switch (satiType) {
            case (int)SATI_TYPE.SATI0Sonic: Fnt_Name.Text = Localization.instance.Get("UISATI0SonicName"); break;
            case (int)SATI_TYPE.SATI1Sonic: Fnt_Name.Text = Localization.instance.Get("UISATI1SonicName"); break;
            case (int)SATI_TYPE.SATI2Sonic: Fnt_Name.Text = Localization.instance.Get("UISATI2SonicName"); break;
        }
    }

    private void Note(int satiType) {
        switch (satiType) {
            case (int)SATI_TYPE.SATI0Sonic: Fnt_Note.Text = Localization.instance.Get("UISATI0SonicNote"); break;
            case (int)SATI_TYPE.SATI1Sonic: Fnt_Note.Text = Localization.instance.Get("UISATI1SonicNote"); break;
            case (int)SATI_TYPE.SATI2Sonic: Fnt_Note.Text = Localization.instance.Get("UISATI2SonicNote"); break;
        }
    }

    public override void DieListener() {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");

        // This box is destroyed outright on close, with no scale-down animation.
        Destroy(gameObject);
    }
}
