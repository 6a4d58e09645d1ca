/*
 * Builds a scrolling list of fixed passive types once, and hides the box that opened it until the
 * list is closed.
 */
using UnityEngine;

public class MessageBox_PassiveList : MessageBoxParent 
{
    public UIScrollList ScList_Skill;

    /// <summary>
    /// The box that opened this list; Init with null keeps an earlier one.
    /// </summary>
    GameObject temp;

    /// <summary>
    /// Set on the first build. Closing only deactivates this box, so a later Init on it does not
    /// insert the items twice.
    /// </summary>
    bool IsSetting = false;

    public void Init(GameObject messagebox)
    {
        if (messagebox != null)
        {
            temp = messagebox;
        }
        SetInformation ();

        if (temp != null)
        {
            temp.SetActive (false);
        }
        
        Show (this, BoxSize.None);
    }

    void SetInformation ()
    {
        if (IsSetting == true)
            return;

        IsSetting = true;

        int[] levelOne = new int[]
        {
            (int)PetPassiveType.Ps_H_Mega,
            (int)PetPassiveType.Ps_A_Boss,
            (int)PetPassiveType.Ps_S_boss,
            (int)PetPassiveType.Ps_G_Greedyman,
            (int)PetPassiveType.EvoMatHeal,
            (int)PetPassiveType.Ps_Luck_GoldUp,
            (int)PetPassiveType.Ps_Luck_GemUp,
            (int)PetPassiveType.Ps_Luck_GoldBar,
            (int)PetPassiveType.sBandana_noHit,
            (int)PetPassiveType.sWrench_PowerUp,
            (int)PetPassiveType.sGoddess_ParabolaUp,
            (int)PetPassiveType.Ps_Damage_increase,
            (int)PetPassiveType.Ps_StrongParabola,
            (int)PetPassiveType.Ps_Moreja_ParabolaUp,
        };

        // The prefab is loaded once and instantiated per type, and each item is inserted at its
        // array position, so the list order follows the array.
        Object obj = Resources.Load("Prefabs/ListItem/LIC_Passive");
        for (int i = 0; i < levelOne.Length; i ++)
        {
            GameObject item = Instantiate(obj) as GameObject;
            LIC_PassiveInfo info = item.GetComponent<LIC_PassiveInfo>();

            FADebug.Log((PetPassiveType)levelOne[i]);

            UIListItemContainer container = item.GetComponent<UIListItemContainer>();
            if (info != null)
            {
                info.Information(levelOne[i]);
            }

            ScList_Skill.InsertItem(container, i);
        }

        ScList_Skill.clipContents = true;
        ScList_Skill.clipWhenMoving = true;
    }

    public override void DieListener ()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_quit");
        // The opener is shown again before this box is hidden; this box is deactivated, not
        // destroyed.
        if (temp != null)
        {
            temp.SetActive (true);
        }
        gameObject.SetActive (false);
    }
}
