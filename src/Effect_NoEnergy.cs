/*
 * Pops in to screen scale over AppearTime, starts shrinking at LastTime, and is destroyed as the
 * shrink ends. With the defaults it is full size at 0.5 seconds and gone at 1.25 seconds.
 */
using UnityEngine;

public class Effect_NoEnergy : MonoBehaviour 
{
    #region Variables
    public float AppearTime = 0.5f;

    public float LastTime = 1f;
    #endregion

    #region Standards
    // Use this for initialization
    void Start()
    {
        transform.localScale = Vector3.zero;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * Mng_Resolution.ScreenRate, "time", AppearTime, "easeType", "easeOutBack"));

		// LastTime counts from Start, so it includes the pop-in time.
		Invoke ("Hide", LastTime);
    }

    void Hide() {
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", AppearTime*0.5f, "easeType", "easeInBack"));
		
		Destroy (gameObject, AppearTime*0.5f);
    }
    #endregion
}
