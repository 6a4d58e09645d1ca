/*
 * Fills the skill panel for a SATI type. Both icons play animation number type, the level comes
 * from the first GameData.satis entry of that type, and the names and notes are localization keys
 * built from the type number.
 */
using UnityEngine;

public class UI_SATISkill : MonoBehaviour
{
    public PackedSprite Ps_Passive;
    public PackedSprite Ps_Shake;
    public SpriteText Fnt_Name;
    public SpriteText Fnt_Level;

    public SpriteText Fnt_NamePassive;
    public SpriteText Fnt_NameShake;
    public SpriteText Fnt_NotePassive;
    public SpriteText Fnt_NoteShake;

    public void Refresh(int type)
    {
        Ps_Passive.PlayAnim(type);
        Ps_Shake.PlayAnim(type);

        // Fnt_Level and Fnt_Name may be left empty and are then skipped. When no saved SATI
        // matches the type, the level text keeps its previous value.
        if (Fnt_Level != null)
        {
            for (int i = 0; i < GameData.satis.Count; i++)
            {
                if (GameData.satis[i].Type.get() == type)
                {
                    // Level is zero-based and shown plus one.
                    Fnt_Level.Text = string.Format(Localization.instance.Get("ShowLevel"), GameData.satis[i].Level.get() + 1);
                    break;
                }
            }
        }


        if (Fnt_Name != null)
        {
            Fnt_Name.Text = GameData.SetSATIName(type);
        }
        Fnt_NamePassive.Text = PassiveName(type);
       
        Fnt_NotePassive.Text = PassiveNote(type);
       
        Fnt_NameShake.Text = ShakeName(type);
        
        Fnt_NoteShake.Text = ShakeNote(type);
    }

    /// <summary>
    /// passive skill name
    /// </summary>
    private string PassiveName(int Type)
    {
        // For example, type 3 gives the key UISATI3SonicName. The note key ends in SonicNote, and
        // the shake keys use Special instead of Sonic.
        string passiveKey = string.Format("UISATI{0}SonicName", Type);
        string name = Localization.instance.Get(passiveKey);
        return name;

    }

    /// <summary>
    /// passive skill note 
    /// </summary>
    private string PassiveNote(int Type)
    {

        string passiveKey = string.Format("UISATI{0}SonicNote", Type);
        string note = Localization.instance.Get(passiveKey);
        
        return note;
    }


    /// <summary>
    /// Shake skill name
    /// </summary>
    private string ShakeName(int Type)
    {

        string shakeKey = string.Format("UISATI{0}SpecialName", Type);
        string name = Localization.instance.Get(shakeKey);
        
        return name;
    }

    /// <summary>
    /// Shake skill note
    /// </summary>
    private string ShakeNote(int Type)
    {

        string shakeKey = string.Format("UISATI{0}SpecialNote", Type);
        string note = Localization.instance.Get(shakeKey);
        return note;
    }

}
