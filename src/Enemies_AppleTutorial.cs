/*
 * Aims a tutorial apple at the earth's center but moves it only while MovingSpeed is positive, so
 * a speed of zero keeps it in place while damage checks still run.
 */
using UnityEngine;

//튜토리얼용 사과. SATI 주변에 머무름
public class Enemies_AppleTutorial : EnemiesBaseAI
{
    public int AppleTutorialIndex;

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
            if (MovingSpeed > 0f)
            {
                MoveToTargetPos();
            }
        }
        else
        {
            WaitInAttack();
        }

        CheckDamagedState();
    }
}
