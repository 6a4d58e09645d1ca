/*
 * Shows a shield over the earth for a fixed time, then shrinks it away and destroys it. Init pops
 * the shield in with an elastic scale, starts the timer in EndTime and tells the collider whether
 * to kill or only stop enemies. FixedUpdate updates the item icon's bar and calls Hide once time
 * runs out.
 */
using UnityEngine;

public class Item_Shield : ShakerParent
{
    bool On;
    float Force;
    public RevivalShieldCollider shieldCollider;

    public void Init(float TmpLastTime, bool KillEnemy)
    {
        ShowUI();
        RemoveSameWeapon();

        transform.position = Mng_Earth.Tf_CenterOfEarth.position;

        float TargetSize = 0.8f;
        float AnimTime = 0.75f;
        iTween.EaseType easeType;
        easeType = iTween.EaseType.easeOutElastic;
        transform.localScale = Vector3.zero;
        // Grows to 0.8 times the screen rate over 0.75 s.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * TargetSize * Mng_Resolution.ScreenRate, "time", AnimTime, "easeType", easeType));

        On = true;

        LastTime = TmpLastTime;
        EndTime = Mng_Timer.PlayTime + LastTime;

        shieldCollider.OnKillEnemy = KillEnemy;

        Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Shaker_shield", false);
    }


    void FixedUpdate()
    {
        if (!On) return;
        SetPrgBar();

        if (Mng_Timer.PlayTime > EndTime)
        {
            Hide();
        }
    }

    void Hide()
    {
        // Clearing On stops FixedUpdate from calling Hide again during the 0.5 s shrink. Die comes
        // after the same delay.
        On = false;
        ScaleTo(transform.localScale, Vector3.zero, 0.5f);

        ReserveDie(0.5f);
    }
}
