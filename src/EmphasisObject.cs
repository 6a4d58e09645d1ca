using UnityEngine;

/// <summary>
/// 튜토리얼 강조 대상. Something the in-game tutorial points out (the earth's health bar, the
/// shield, the wave progress, the power-shot button): GO_Target is the object pulled in front of
/// the block and pulsed (Mng_Tutorial.StartEmphasisObject), GO_Explanation the note shown beside it
/// while it is pointed out.
/// </summary>
public class EmphasisObject : MonoBehaviour
{
	public GameObject	GO_Target;
	public GameObject	GO_Explanation;

	void Awake()
	{
		// 대상을 따로 정하지 않았으면 자기 자신
		if (GO_Target == null)
		{
			GO_Target = gameObject;
		}
	}

	public void ShowExplanation()
	{
		if (GO_Explanation != null)
		{
			GO_Explanation.SetActive(true);
		}
	}

	public void HideExplanation()
	{
		if (GO_Explanation != null)
		{
			GO_Explanation.SetActive(false);
		}
	}
}
