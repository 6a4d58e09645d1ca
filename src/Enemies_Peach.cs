/*
 * Moves a peach to the earth center, or across to its mirrored x when IsHorizontal is set, while
 * it toggles between visible and hidden on a PlayTime schedule. Hidden means alpha 0.5 and
 * invincible. SetValuables starts the cycle: with PlayTime 10, StartDelay 2, HideTime 1 and
 * AppearTime 3, it hides at 12, shows at 13 and hides again at 16. If IsDangerArea reports true
 * while it is hidden, it shows at once and the cycle ends for good.
 */
using UnityEngine;

//복숭아
public class Enemies_Peach : EnemiesBaseAI
{
    public bool IsHorizontal;
    bool IsHidden = false;

    //Next Time
    float NextTimeToChangeMode = 0f;

    //숨고 나타나는 모드
    float HideTime = 0f;
    float AppearTime = 0f;

    public void SetValuables(float StartDelay, float TmpHideTime, float TmpAppearTime)
    {
        IsHidden = false;

        // Schedules the first change, which is always a Hide because IsHidden was just cleared.
        NextTimeToChangeMode = Mng_Timer.PlayTime + StartDelay;
        FADebug.Log("SetValuables : " + NextTimeToChangeMode);

        HideTime = TmpHideTime;
        AppearTime = TmpAppearTime;
    }

    public override void InitListener()
    {
        Vector3 TargetPos = Mng_Earth.Tf_CenterOfEarth.position;
        if (IsHorizontal)
        {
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

        //일정시간이 되면, Hide <-> Appear
        if (NextTimeToChangeMode >= 0)
        {
            if (Mng_Timer.PlayTime >= NextTimeToChangeMode)
            {
                if (!IsHidden)
                {
                    Hide();
                }
                else
                {
                    Appear();
                }
            }
            else if (IsHidden)
            {
                //만약 히든모드이지만 특정상황이면, Appear. NextTimeToChangeMode초기화
                if (IsDangerArea())
                {
                    Appear();

                    // Setting -1 overrides the schedule that Appear just wrote, so the peach stays
                    // visible from then on.
                    NextTimeToChangeMode = -1;
                }
            }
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

    void Appear()
    {
        IsHidden = false;
        NextTimeToChangeMode = Mng_Timer.PlayTime + AppearTime;

        ChangeSkeletonAlpha(1f);
        SetInvincible(false);
    }

    void Hide()
    {
        IsHidden = true;
        NextTimeToChangeMode = Mng_Timer.PlayTime + HideTime;

        ChangeSkeletonAlpha(0.5f);
        SetInvincible(true);
    }

    void ChangeSkeletonAlpha(float TmpValue)
    {
        // Any exception while reaching the skeleton, for example a missing anim, is swallowed, and
        // the alpha is left unchanged.
        try
        {
            if (skeletonEnemy.anim.skeleton != null)
                skeletonEnemy.anim.skeleton.A = TmpValue;
        }
        catch
        {
            //예외처리
        }
    }
}
