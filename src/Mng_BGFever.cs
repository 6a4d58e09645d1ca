/*
 * Runs the fever background. Start fans the light sprites' parents around z and then deactivates
 * the object. Appear reactivates it, plays the Spine "idle" then "down" animations once, and
 * starts a loop that fades the lights between two alpha levels. Disappear deactivates it again.
 * Tf_Lights turns -20 degrees per second around world forward only while the object is active.
 */
using UnityEngine;
using System.Collections;
using Spine;

public class Mng_BGFever : MonoBehaviour
{
    public SkeletonAnimation anim;

    public Transform Tf_Lights;
    public PackedSprite[] PS_Lights;

    void Start()
    {
        Vector3 TmpVec = Vector3.zero;
        // This is integer division, and it needs at least two lights. With 5 lights the step is
        // 90, so the angles are 0, 90, 180, 270 and 360, and the first and last lights overlap.
        // With 8 lights, 360 / 7 truncates to 51.
        float AnglePerObject = 360 / (PS_Lights.Length - 1);
        for (int i = 0; i < PS_Lights.Length; i++)
        {
            TmpVec.z = AnglePerObject * i;
            PS_Lights[i].transform.parent.localEulerAngles = TmpVec;
        }
        StartCoroutine(BlingLightInCoroutine());

        // Deactivating stops the coroutine started just above, and Appear starts the loop again
        // each time the object is shown.
        gameObject.SetActive(false);
    }

    public void Appear()
    {
        gameObject.SetActive(true);

        StartCoroutine(AppearInCoroutine());
        StartCoroutine(BlingLightInCoroutine());
    }
    IEnumerator AppearInCoroutine()
    {
        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "idle", false);
        anim.state.AddAnimation(0, "down", false, 0);

        yield return new WaitForSeconds(1f);
    }

    IEnumerator BlingLightInCoroutine()
    {
        // Every light starts at alpha 0.5 before the loop first fades them.
        Color TmpColor = new Color();
        for (int i = 0; i < PS_Lights.Length; i++)
        {
            TmpColor = PS_Lights[i].Color;
            TmpColor.a = 0.5f;
            PS_Lights[i].Color = TmpColor;
        }

        while (true)
        {
            for (int i = 0; i < PS_Lights.Length; i++)
            {
                // The lights are driven toward 0.8, and two seconds later back toward 0.5,
                // repeating for as long as the object stays active.
                RenderingEffect.instance.FadeObject(PS_Lights[i], 5f, 0.8f);
            }
            yield return new WaitForSeconds(2f);
            for (int i = 0; i < PS_Lights.Length; i++)
            {
                RenderingEffect.instance.FadeObject(PS_Lights[i], 5f, 0.5f);
            }
            yield return new WaitForSeconds(2f);
        }    
    }

    void FixedUpdate()
    {
        Tf_Lights.Rotate(Vector3.forward * -20f * Time.deltaTime, Space.World);
    }

    public void Disappear()
    {
        gameObject.SetActive(false);
    }
}
