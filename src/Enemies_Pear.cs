/*
 * Sends a pear straight at the earth's center, moving it each fixed step and calling WaitInAttack
 * when it is not moving.
 */
using UnityEngine;

//배(지구로 바로 날라옴)
public class Enemies_Pear : EnemiesBaseAI 
{
    public override void InitListener()
    {
        Vector3 TargetPos = Mng_Earth.Tf_CenterOfEarth.position;
        SetMovingDirection(TargetPos);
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
    }
}
