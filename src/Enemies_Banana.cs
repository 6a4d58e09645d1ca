/*
 * Launches a banana at SATI's position at spawn time, playing a start sound and turning the
 * skeleton to face it. It dies without delay once it falls below the earth center's height.
 */
using UnityEngine;

//바나나
public class Enemies_Banana : EnemiesBaseAI 
{
    public override void InitListener()
    {
        Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Enemies/Banana_Start", true);

        FrequencyFunction.LookAtTarget(transform, SATIController.Tf_SATI.position);

        skeletonEnemy.transform.localEulerAngles = new Vector3(0, 0, 180);

        SetMovingDirection(SATIController.Tf_SATI.position);
    }

    /// <summary>
    /// OriginMovingSpeed is overwritten too, so the cut becomes the new base speed and compounds:
    /// rate 0.25 twice turns 100 into 75, then 56.25.
    /// </summary>
    public void DecreaseSpeedRate(float TmpRate)
    {
        MovingSpeed = (1 - TmpRate) * MovingSpeed;
        OriginMovingSpeed = MovingSpeed;
    }

    void FixedUpdate()
    {
        if ((!collider.enabled))
        {
            return;
        }

        if (IsMoving)
        {
            MoveToTargetPos();
        }
        else
        {
            WaitInAttack();
        }

        CheckDamagedState();

        if (transform.position.y < Mng_Earth.Tf_CenterOfEarth.position.y)
            Die(0f);
    }
}
