using UnityEngine;
using System.Collections;

/// <summary>
/// 튜토리얼 팁. A line of advice over the play field (Mng_Tutorial.ShowTip): it fades in over
/// AppearTime, stays ShowTime seconds, fades out over AppearTime and is gone.
/// </summary>
public class Popup_TutoTip : MonoBehaviour
{
	public SpriteText	Lbl_Tip;

	public void Show(string message, float AppearTime, float ShowTime)
	{
		transform.position = new Vector3(0f, Screen.height * 0.2f, -60f);
		Lbl_Tip.Text = message;

		StopAllCoroutines();
		StartCoroutine(ShowInCoroutine(AppearTime, ShowTime));
	}

	IEnumerator ShowInCoroutine(float AppearTime, float ShowTime)
	{
		Color TmpColor = Lbl_Tip.Color;

		// 나타나기
		float DeltaTime = 0f;
		while (DeltaTime < AppearTime)
		{
			TmpColor.a = DeltaTime / AppearTime;
			Lbl_Tip.Color = TmpColor;
			DeltaTime += Time.deltaTime;
			yield return null;
		}
		TmpColor.a = 1f;
		Lbl_Tip.Color = TmpColor;

		yield return new WaitForSeconds(ShowTime);

		// 사라지기
		DeltaTime = 0f;
		while (DeltaTime < AppearTime)
		{
			TmpColor.a = 1f - DeltaTime / AppearTime;
			Lbl_Tip.Color = TmpColor;
			DeltaTime += Time.deltaTime;
			yield return null;
		}

		Destroy(gameObject);
	}
}
