/*
 * Shows a "+N" hit counter. Start pops it in. SetData colors the text by count, sets it, and
 * schedules Hide 2 seconds later. Hide runs once, guarded by OnHide. It waits 0.75 seconds,
 * shrinks the counter over AnimationTime, and destroys it.
 */
using UnityEngine;
using System.Collections;

public class TextContinuousHit : MonoBehaviour 
{
    #region Variables
    public SpriteText Lbl_Count;
    public float AnimationTime = 0.5f;

	bool OnHide;
    #endregion

    #region Standards

    void Start()
    {
        transform.localScale = Vector3.zero;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * Mng_Resolution.ScreenRate, "time", AnimationTime, "easeType", "easeOutBack"));
    }
    #endregion

    #region Customs

    public void SetData(int CountContinuousHit)
    {
        Color CountColor = Color.yellow;

        // Counts below 5 are yellow, 5 to 9 are cyan, and 10 or more are red.
        if (CountContinuousHit < 5) { CountColor = Color.yellow; } else if (CountContinuousHit < 10) { CountColor = Color.cyan; } else { CountColor = Color.red; }

        Lbl_Count.SetColor(CountColor);
        Lbl_Count.Text = Mng_Text.CombineString("+", CountContinuousHit.ToString());

        // Hide is also public, so a caller can end the counter sooner. The OnHide guard then makes
        // this scheduled call do nothing.
        Invoke("Hide", 2f);
    }



	public void Hide()
	{
		if (OnHide) {
			return;
		}
		OnHide = true;
        StartCoroutine(HideInCoroutine());
	}
    #endregion

    #region IEnumerators
    IEnumerator HideInCoroutine()
    {
        yield return new WaitForSeconds(0.75f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", AnimationTime, "easeType", "easeInBack"));
        Destroy(gameObject, AnimationTime);
    }
    #endregion
}
