/*
 * Timed time-scale item: on Start it takes an icon slot, replaces any active item of the same type
 * and sits on the earth centre. It expires through Die once PlayTime passes EndTime.
 */
using UnityEngine;

public class Item_TimeBoost : ShakerParent
{
    float TmpTimeScale;

    void Start()
    {
        ShowUI();
        RemoveSameWeapon();

        transform.position = Mng_Earth.Tf_CenterOfEarth.position;

        Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Shaker_shield", false);
    }

    void FixedUpdate()
    {
        SetPrgBar();

        if (Mng_Timer.PlayTime > EndTime)
        {
            Die();
        }
    }

    public override void DieListener()
    {
        // Returns the time scale it added, then zeroes it so the amount is never taken back twice.
        if (TmpTimeScale <= 0) return;

        Mng_Timer.AddTimeScale(-TmpTimeScale);
        TmpTimeScale = 0;
    }

}
