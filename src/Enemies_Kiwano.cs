/*
 * Runs a kiwano through three timed stages and then turns it into a black hole. SetAbility
 * supplies a total lifetime that is split into three equal intervals; for example, 9 seconds gives
 * a stage change every 3 seconds of Mng_Timer.PlayTime. Stages one and two only swap animations.
 * Stage three plays the explosion, and a coroutine waits for the animation to end and for ice to
 * clear, then spawns a black hole and kills the kiwano. A static Spawner_Kiwano.KiwanoCount,
 * incremented on init and decremented on death, limits the looping sound to the case where at most
 * two are counted.
 */
using System.Collections;
using UnityEngine;

//키위(보스 몹 소환)
public class Enemies_Kiwano : EnemiesBaseAI
{
    //Interval Time
    float IntervalTime = 0f;

    //Disappear Time
    float DisappearTime = 0f;

    //State
    int State = 0;

    //Level Of Kiwano
    public int Level;

    /// <summary>
    /// Stays unset when sound is off or when more than two kiwanos are counted.
    /// </summary>
    public AudioSource AS_Effect;

    void InitAudio()
    {
        AS_Effect = (AudioSource)gameObject.AddComponent("AudioSource");
        AS_Effect.panLevel = 0f;
        AS_Effect.clip = (AudioClip)Resources.Load("Sounds/40_Play/KiwanoLoop", typeof(AudioClip));
        AS_Effect.loop = true;
        AS_Effect.volume = 0.25f;
        AS_Effect.playOnAwake = false;
        if (Setting.isSound)
        {
            AS_Effect.Play();
        }
    }

    public override void InitListener()
    {
        AppearInBackGround(0.333f);

        SetAbility(Level, ref DisappearTime, CVEnemies.DisappearTimeOfKiwano);

        // DisappearTime holds the total lifetime here; after this line it is reused as the
        // deadline for the next stage.
        IntervalTime = DisappearTime / 3f;

        DisappearTime = Mng_Timer.PlayTime + IntervalTime;

        State = 0;

        Spawner_Kiwano.KiwanoCount++;
        // The count goes up even when no audio is created, and DieListener lowers it on death.
        if (Spawner_Kiwano.KiwanoCount <= 2 && Setting.isSound)
        {
            InitAudio();
        }
    }

    void FixedUpdate()
    {
        // Once the explosion stage starts, all updates stop, including CheckDamagedState.
        if (State >= 3)
        {
            return;
        }

        if ((!collider.enabled))
        {
            return;
        }

        if (IsMoving)
        {
            // Stages advance only while moving, and the next deadline is set from the PlayTime of
            // the change.
            if (Mng_Timer.PlayTime >= DisappearTime)
            {
                ChangeState();
            }
        }
        else
        {
            WaitInAttack();
        }

        CheckDamagedState();
    }

    void ChangeState()
    {
        State++;

        switch (State)
        {
            case 1:
                //애니메이션 변경
                skeletonEnemy.CustomAnim("kiwano_02_idle", false);
                break;
            case 2:
                //애니메이션 변경
                skeletonEnemy.CustomAnim("kiwano_03_idle", false);
                break;
            case 3:
                //애니메이션 변경
                skeletonEnemy.CustomAnim("kiwano_explosion_01", false);

                //Spawn BlackHole
                StartCoroutine(SpawnBlackHoleInCoroutine(skeletonEnemy.GetAnimEndTime()));
                break;
        }

        DisappearTime = (Mng_Timer.PlayTime + IntervalTime);
    }

    IEnumerator SpawnBlackHoleInCoroutine(float AnimTime)
    {
        // AnimTime comes from the explosion animation started just before this coroutine.
        yield return new WaitForSeconds(AnimTime);

        if (!Dead)
        {
            // Keeps the kiwano frozen as long as specialState.IceMode is set and checks again
            // every fixed step; the explosion resumes after the ice ends.
            while (true)
            {
                if (specialState.IceMode)
                {
                    yield return new WaitForFixedUpdate();
                }
                else
                {
                    break;
                }
            }

            // Dead is checked again because the kiwano may have been killed during the animation
            // or the ice wait.
            if (!Dead)
            {
                Spawner_Enemies.instance.SpawnBlackHole(transform.position);
                Die(0f);
            }
        }
    }

    public override void DieListener()
    {
        Spawner_Kiwano.KiwanoCount--;
    }
}
