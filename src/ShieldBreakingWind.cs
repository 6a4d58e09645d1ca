/*
 * Expanding, fading burst: it grows linearly from zero scale and is destroyed when its fade ends.
 */
using UnityEngine;

public class ShieldBreakingWind : MonoBehaviour {

    public PackedSprite PS;

    public float SpeedOfEnlarge;
    public float FadeTime;
    float TmpSize;

    void Start()
    {
        // Growth per second is scaled once for the resolution: 2 at a screen rate of 1.5 gives 3
        // units per second, so scale 1.5 after 0.5 s.
        SpeedOfEnlarge *= Mng_Resolution.ScreenRate;
        RenderingEffect.instance.FadeOut(PS, FadeTime);
        // Destruction is timed to the fade so the sprite is gone just as it becomes invisible.
        Invoke("Die", FadeTime);
    }

    
    void FixedUpdate()
    {
        TmpSize += Time.deltaTime * SpeedOfEnlarge;
        transform.localScale = Vector3.one * TmpSize;
    }

    void Die()
    {
        Destroy(gameObject);
    }
}
