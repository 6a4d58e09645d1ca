/*
 * Grows a black hole from zero to screen-rate size with iTween, enables the collider flag when
 * that grow finishes, and spins two inner layers. After CVEnemies.Kiwano_BlackHoleTime of play
 * time, it shrinks back to zero and destroys itself. Hide clears the flag as the shrink begins, so
 * the timer check fires Hide only once.
 */
using UnityEngine;

public class BlackHall : MonoBehaviour
{
    public Transform[] Tf_Inner;
    public float RotSpeed;

    public BlackHallCollider blackhallCollider;

    float HideTime;

    void Start()
    {
        transform.localScale = Vector3.zero;

        Vector3 TargetSize = Vector3.one * Mng_Resolution.ScreenRate;
        // iTween calls CompleteOpen by name on this GameObject when the tween ends, so renaming
        // that method stops the collider from ever turning on.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", TargetSize,
                                                        "time", 0.5f * Mng_Timer.TimeRate,
                                                        "easeType", "easeOutBack",
                                                        "oncomplete", "CompleteOpen"));

        // The deadline is measured on Mng_Timer.PlayTime, the same clock that FixedUpdate compares
        // against.
        HideTime = Mng_Timer.PlayTime + CVEnemies.Kiwano_BlackHoleTime;
    }

    void CompleteOpen()
    {
        blackhallCollider.OnCollider = true;
    }

    void FixedUpdate()
    {
        // The first layer spins twice as fast as the second, and Tf_Inner needs at least two
        // entries.
        Tf_Inner[0].Rotate(0f, 0f, -RotSpeed * 2f * Time.deltaTime);
        Tf_Inner[1].Rotate(0f, 0f, -RotSpeed * 1f * Time.deltaTime);

        // Because the flag is also required, the hole cannot start hiding before its opening tween
        // completes.
        if (blackhallCollider.OnCollider && Mng_Timer.PlayTime > HideTime)
        {
            Hide();
        }
    }

    void Hide()
    {
        blackhallCollider.OnCollider = false;

        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero,
                                                            "time", 0.5f * Mng_Timer.TimeRate,
                                                            "easeType", "linear",
                                                            "oncomplete", "Die"));
    }

    public void Die()
    {
        Destroy(gameObject);
    }
}
