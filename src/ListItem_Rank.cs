/*
 * Fills one ranking row by writing the rank, user name and score into its three text labels.
 */
using UnityEngine;

public class ListItem_Rank : MonoBehaviour
{
	public SpriteText	Lbl_Rank;
	public SpriteText	Lbl_UserName;
	public SpriteText	Lbl_Score;

	public void	SetValues(int Rank, string UserName, string Score)
	{
		Lbl_Rank.Text = Rank.ToString();
		Lbl_UserName.Text = UserName;
		Lbl_Score.Text = Score;
	}
}
