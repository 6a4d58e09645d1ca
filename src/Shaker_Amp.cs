/*
 * Runs a turret helper: a wake-up animation, then travel toward TargetPos with periodic shots.
 * Each shot spawns an enlarging bomb and pauses movement for 0.33 s, then the helper either
 * resumes or, past DieTime, plays its disappear animation and destroys itself. On blocks
 * FixedUpdate until wake-up ends and again once dying starts.
 */
using UnityEngine;
using System.Collections;

public class Shaker_Amp : MonoBehaviour
{
    public SkeletonAnimation anim;

    public Transform Tf_Child;

    float DieTime;
    float NextAttackTime;

    float MovingSpeed;
    Vector3 Direction;
    Vector3 TargetPos;
    int Count;

    bool On;

    bool Wait;
    float NextMoveTime;


    void Start()
    {
        Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Shaker/AMPAppear", false);

        StartCoroutine(StartInCoroutine());
    }

    IEnumerator StartInCoroutine()
    {
        On = false;

        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "Amp_wakeup", false);

        while (true)
        {
            yield return new WaitForFixedUpdate();

            // The track empties once the one-shot wake-up animation finishes, which ends the wait.
            if (anim.state.GetCurrent(0) == null)
            {
                break;
            }
        }

        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "Amp_idle", true);

        On = true;

        FindNextTarget();
    }

    void FixedUpdate()
    {
        if (GameManager.gameState != GameState.Play) return;

        if (!On) return;

        if (!Wait)
        {
            // Movement stops within 5 units of the target and the direction is recomputed.
            if (Vector3.Distance(transform.position, TargetPos) > 5)
            {
                transform.Translate(Direction * MovingSpeed * Time.deltaTime);
            }
            else
            {
                FindNextTarget();
            }

            if (Mng_Timer.PlayTime > NextAttackTime)
            {
                anim.state.ClearTracks();
                anim.state.SetAnimation(0, "Amp_shoot", false);
                // After the shot the idle loop is queued with no delay.
                anim.state.AddAnimation(0, "Amp_idle", true, 0);

                //미리 계산해야 정확하다.
                float Term = 0.33f;

                EnlargingBomb eb = (EnlargingBomb)Instantiate(Resources.Load("Prefabs/40_Play/Effects/EnlargingBomb", typeof(EnlargingBomb)), transform.position, Quaternion.identity);

                if(eb != null)
                {
                    Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Shaker/AMPFire", false);
                }

                NextMoveTime = Mng_Timer.PlayTime + Term;
                // Pushing DieTime back by the pause keeps the firing pause from eating into the
                // helper's lifetime.
                DieTime += Term;

                Wait = true;
            }
        }
        else
        {
            if (Mng_Timer.PlayTime > NextMoveTime)
            {
                // The lifetime is checked only when a pause ends, so the helper always finishes
                // its current shot.
                if (Mng_Timer.PlayTime > DieTime)
                {
                    On = false;
                    Die();
                }
                else
                {
                    Wait = false;
                    Count++;
                }
            }
        }
    }
    void FindNextTarget()
    {
        // Unit vector from here to the target. Translate scales it by speed.
        Direction = TargetPos - transform.position;
        Direction.Normalize();
    }

    void Die()
    {
        anim.state.ClearTracks();
        anim.state.SetAnimation(0, "Amp_disappear", false);

        StartCoroutine(DieInCoroutine());
    }
    IEnumerator DieInCoroutine()
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();

            // Waits for the disappear animation to finish before destroying.
            if (anim.state.GetCurrent(0) == null)
            {
                break;
            }
        }

        Destroy(gameObject);
    }
}
