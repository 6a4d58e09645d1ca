/*
 * Shows the player's level, which is stored zero-based and displayed plus one, and fills the bar
 * from GameData.GetExpPercent.
 */
using UnityEngine;

/// <summary>
/// UserEXP
/// </summary>
public class UserEXP : MonoBehaviour
{
    public SpriteText Fnt_UserLevel;
    public ProgressRenderer Pr_EXP;

    public void Init()
    {
        Refresh();
    }

    void Refresh()
    {
        Fnt_UserLevel.Text = (GameData.userinfo.Level.get() + 1).ToString();
        Pr_EXP.SetValue(GameData.GetExpPercent(GameData.userinfo.Level.get(), GameData.userinfo.Exp.get()));
    }
}
