/*
 * Sends a big golden apple straight across the screen to its mirrored x, for example from x = -400
 * to x = 400 at the same height. It adds a looping 2D AudioSource only when Setting.isSound is on,
 * so AS_Effect stays unset otherwise. Each fixed step moves it and calls CheckOut(1.2f). A
 * one-shot death sound plays through Mng_Audios.
 */
using UnityEngine;

public class Enemies_AppleBigGold : EnemiesBaseAI
{
    public AudioSource AS_Effect;

    void InitAudio()
    {
        AS_Effect = (AudioSource)gameObject.AddComponent("AudioSource");
        AS_Effect.panLevel = 0f;
        AS_Effect.clip = (AudioClip)Resources.Load("Sounds/40_Play/BigGoldenAppleLoop", typeof(AudioClip));
        AS_Effect.loop = true;
        AS_Effect.volume = 1f;
        AS_Effect.playOnAwake = false;
    }

    void Start()
    {
        Vector3 TargetPos = transform.position;
        TargetPos.x *= -1f;
        SetMovingDirection(TargetPos);

        if (Setting.isSound)
        {
            InitAudio();
        }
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
            CheckOut(1.2f);
        }
        else
        {
            WaitInAttack();
        }

        CheckDamagedState();
    }

    public override void DieListener()
    {
        Mng_Audios.instance.OneShotAudio("Sounds/40_Play/BigGoldenAppleDie", false);
    }
}
