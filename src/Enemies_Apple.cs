/*
 * Moves an apple enemy toward the earth's center, or, when IsHorizontal is set, across the screen
 * to its mirrored x (for example x = 300 targets x = -300 at the same height).
 */
using UnityEngine;

//사과(태양의 돋보기 필살기 효과)
public class Enemies_Apple : EnemiesBaseAI
{
    public bool IsHorizontal;

    //item 먹으면 SATI 쪽으로 이동하게끔...
    public override void InitListener()
    {
        Vector3 TargetPos = Mng_Earth.Tf_CenterOfEarth.position;
        if (IsHorizontal)
        {
            // The horizontal target keeps the current y, and only horizontal apples run CheckOut
            // in FixedUpdate.
            TargetPos = transform.position;
            TargetPos.x *= -1f;
        }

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

            if (IsHorizontal)
                CheckOut(1.2f);
        }
        else
        {
            WaitInAttack();
        }

        CheckDamagedState();
    }
}
