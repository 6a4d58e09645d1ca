/*
 * Shows a SATI's skill, two pet skill slots and that SATI's set bonuses. Refresh can be called
 * again from other boxes to redraw the box for a SATI type. SetEffectSetting colours the set lines
 * from GameData.CheckSet, and SetTextSetting fills their text from satiType.
 */
using UnityEngine;

public class MessageBox_PassiveInfo : MessageBoxParent 
{
    public UI_SATISkill    SATI;
    public UI_PetSkill     PET0;
    public UI_PetSkill     PET1;

    public SpriteText Fnt_SetEffect_PetName0;
    public SpriteText Fnt_SetEffect_PetNote0;
    public SpriteText Fnt_SetEffect_PetName1;
    public SpriteText Fnt_SetEffect_PetNote1;
    public SpriteText Fnt_SetEffect;

    public void Init(int satiType)
    {
        Refresh (satiType);

        Show (this, BoxSize.None);
    }

    public void Refresh(int satiType)
    {
        // The pet slots are refreshed with fixed slot indices 0 and 1, whatever satiType is.
        SATI.Refresh(satiType);
        SetEffectSetting(satiType);
        SetTextSetting(satiType);
        PET0.Refresh (0);
        PET1.Refresh (1);
    }

    void SetTextSetting(int satiType)
    {
        // 미니샤티 이름
        Fnt_SetEffect_PetName0.Text = GameData.SetMiniSATIName(CV.SATI_SetMiniSATIType[satiType, 0]);
        // Names come from columns 0 and 1 of satiType's row in CV.SATI_SetMiniSATIType. The keys
        // are built from satiType, so type 2 reads UISATI2SetEffect0, UISATI2SetEffect1 and
        // UISATI2SetEffect2.
        Fnt_SetEffect_PetNote0.Text = Localization.instance.Get("UISATI"+ satiType.ToString()+ "SetEffect0");
        Fnt_SetEffect_PetName1.Text = GameData.SetMiniSATIName(CV.SATI_SetMiniSATIType[satiType, 1]);
        Fnt_SetEffect_PetNote1.Text = Localization.instance.Get("UISATI" + satiType.ToString() + "SetEffect1");
        Fnt_SetEffect.Text = Localization.instance.Get("UISATI" + satiType.ToString() + "SetEffect2");
    }

    void SetEffectSetting(int satiType)
    {
        int setnum = GameData.CheckSet();
        FADebug.Log(setnum);

        // A CheckSet result of 1 greens the first line, 2 the second, and 3 both plus the combined
        // line. Any other value greys all three. The combined line stays white for 1 or 2.
        if (setnum == 1)
        {
            Fnt_SetEffect_PetName0.Color = Color.green;
            Fnt_SetEffect_PetNote0.Color = Color.green;

            Fnt_SetEffect_PetName1.Color = Color.gray;
            Fnt_SetEffect_PetNote1.Color = Color.gray;

            Fnt_SetEffect.Color = Color.white;

        }
        else if (setnum == 2)
        {
            Fnt_SetEffect_PetName0.Color = Color.gray;
            Fnt_SetEffect_PetNote0.Color = Color.gray;

            Fnt_SetEffect_PetName1.Color = Color.green;
            Fnt_SetEffect_PetNote1.Color = Color.green;

            Fnt_SetEffect.Color = Color.white;
        }
        else if (setnum == 3)
        {
            Fnt_SetEffect_PetName0.Color = Color.green;
            Fnt_SetEffect_PetNote0.Color = Color.green;

            Fnt_SetEffect_PetName1.Color = Color.green;
            Fnt_SetEffect_PetNote1.Color = Color.green;

            Fnt_SetEffect.Color = Color.green;
        }
        else
        {
            Fnt_SetEffect_PetName0.Color = Color.gray;
            Fnt_SetEffect_PetNote0.Color = Color.gray;

            Fnt_SetEffect_PetName1.Color = Color.gray;
            Fnt_SetEffect_PetNote1.Color = Color.gray;

            Fnt_SetEffect.Color = Color.gray;
        }
            

    }
    public override void DieListener ()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");
        Destroy (this.gameObject);
    }
}
