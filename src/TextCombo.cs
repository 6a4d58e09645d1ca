/*
 * Shows combo text. Init plays a sound chosen from the combo index and shows the sprite frame for
 * that index. A coroutine scales the text in over 0.2 seconds, starts a 0.4-second fade, and moves
 * it upward until its alpha reaches 0, then destroys it.
 */
using UnityEngine;
using System.Collections;

public class TextCombo : MonoBehaviour
{
    #region Variables
    public PackedSprite PS_Combo;
    #endregion

    #region Initions
    public void Init(int ComboIndex)
    {
        // Two combo indexes share each sound, capped at 2: 0–1 give 0, 2–3 give 1, and 4 or more
        // give 2. Index 3, for example, plays "Sounds/40_Play/ComboBonus/1".
        int TmpIndex = ComboIndex / 2;
        if (TmpIndex > 2)
        {
            TmpIndex = 2;
        }
        string TmpPath = Mng_Text.CombineString("Sounds/40_Play/ComboBonus/", TmpIndex.ToString());
        Mng_Audios.instance.OneShotAudio(TmpPath);

        PS_Combo.PlayAnim(ComboIndex);

        StartCoroutine(AnimInCoroutine());
    }

    IEnumerator AnimInCoroutine()
    {
        float AnimTime = 0.2f;
        transform.localScale = Vector3.zero;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * Mng_Resolution.UIScreenRate, "easeType", iTween.EaseType.linear, "time", AnimTime));

        yield return new WaitForSeconds(AnimTime);
		
		// The rise speed is 200 units per second, scaled to the UI.
		float MovingSpeed = 200f * Mng_Resolution.UIScreenRate;
		
		RenderingEffect.instance.FadeOut (PS_Combo, 0.4f);
		
        while (true)
        {
			transform.Translate(Vector3.up * MovingSpeed * Time.deltaTime);
			
			// The loop only ends when the fade from RenderingEffect brings the alpha to 0 or
			// below.
			if(PS_Combo.Color.a <= 0f) {
				break;
			}

            yield return new WaitForFixedUpdate();
        }

        Destroy(this.gameObject);
    }
    #endregion
}
