using UnityEngine;

/// <summary>
/// 튜토리얼 목표 (풀파워). The goal of the charging drills of the in-game tutorial, at the top of
/// the play field: Mng_Tutorial makes it once and renews the goal for each drill (yellow charge,
/// red charge, the mini SATIs' effect) in the colour of that charge, then hides it.
/// </summary>
public class Popup_TutoFullPower : MonoBehaviour
{
	public SpriteText	Lbl_Goal;

	void Awake()
	{
		transform.position = new Vector3(0f, Screen.height * 0.35f, -60f);
	}

	public void RenewGoal(string strGoal, Color TmpColor)
	{
		Lbl_Goal.Text = strGoal;
		Lbl_Goal.Color = TmpColor;

		// 새 목표가 눈에 띄도록 한 번 튄다
		iTween.PunchScale(gameObject, iTween.Hash("amount", Vector3.one * 0.2f, "time", 0.5f));
	}
}
