/*
 * Damage text that floats up. Init scales it to the UI, picks a random rise speed, sets the text,
 * and starts a 0.1-second fade after 0.5 seconds. FixedUpdate raises it each step and destroys it
 * once its alpha reaches 0.
 */
using UnityEngine;
using System.Collections;

public class TextDamage : MonoBehaviour
{
    #region Variables
    public SpriteText Lbl_Damage;

    private float YAxisEnd;
    private float Speed;
    #endregion

    #region Initions
    public void Init(string TmpStr)
    {
        // This multiplies the current scale, so each call to Init compounds it.
        transform.localScale *= Mng_Resolution.UIScreenRate;
        YAxisEnd = transform.position.y + 20f * Mng_Resolution.UIScreenRate;
        // The rise is 20 to 30 units per second before UI scaling.
        Speed = Random.Range(20f, 30f) * Mng_Resolution.UIScreenRate;

        Lbl_Damage.Text = TmpStr;
        StartCoroutine(InitInCoroutine());
    }

    IEnumerator InitInCoroutine()
    {
        yield return new WaitForSeconds(0.5f);

        RenderingEffect.instance.FadeOut(Lbl_Damage, 0.1f);
    }

    void FixedUpdate()
    {
        transform.Translate(0f, Time.deltaTime * Speed, 0f);

        if (Lbl_Damage.Color.a <= 0f)
        {
            Destroy(gameObject);
        }
    }
    #endregion
}
