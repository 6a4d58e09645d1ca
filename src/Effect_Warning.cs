/*
 * A self-running warning. It plays a sound, pops in over 0.3 seconds, then shakes in x and y by 10
 * × ScreenRate from 0.3 to 0.8 seconds. It shrinks from 0.8 to 1.1 seconds and is destroyed at 1.2
 * seconds.
 */
using UnityEngine;

public class Effect_Warning : MonoBehaviour 
{
    #region Standards

    void Start()
    {
		Mng_Audios.instance.OneShotAudio ("Sounds/40_Play/BombWarnning");

        transform.localScale = Vector3.zero;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * Mng_Resolution.ScreenRate, "time", 0.3f, "easeType", "easeOutBack"));

        Vector3 ShakeVec = Vector3.one * 10 * Mng_Resolution.ScreenRate;
        ShakeVec.z = 0f;
        iTween.ShakePosition(gameObject, iTween.Hash("amount", ShakeVec, "time", 0.5f, "delay", 0.3f, "orienttopath", false));

        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.3f, "delay", 0.8f, "easeType", "easeInBack"));
        Destroy(this.gameObject, 1.2f);
    }
    #endregion
}
