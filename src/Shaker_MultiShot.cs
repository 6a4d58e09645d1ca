/*
 * Straight-flying projectile that damages enemies it passes through and is destroyed once it
 * leaves the screen area. A black hole can capture it, which removes this behaviour and leaves the
 * object to the black hole.
 */
using UnityEngine;

public class Shaker_MultiShot : MonoBehaviour
{
    float MovingSpeed;


    public void Init(int TmpComboIndex)
    {

    }

    void FixedUpdate()
    {
        transform.Translate(transform.up * MovingSpeed * Time.deltaTime);

        // A margin of 1.5 lets the shot clear the visible edge before it is destroyed.
        if (Mng_Resolution.CheckOut(transform.position, 1.5f))
        {
            Die();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (GameManager.gameState != GameState.Play) return;

        if (other.CompareTag("Enemies"))
        {
            EnemiesBaseAI eba = other.GetComponent<EnemiesBaseAI>();

            if (eba != null && !eba.Dead)
            {
                //조금만 데미지 입히기
                float LifeRate = 0;
                // Damage is a share of the enemy's full life, so tough enemies take more per hit.
                float Damage = LifeRate * eba.TotalLife;
                eba.OnDamage(Damage, transform.position, transform.rotation, false, false);
            }
        }
        else if (other.CompareTag("BlackHole"))
        {
            BlackHallCollider bhc = other.GetComponent<BlackHallCollider>();

            // Only an active black hole captures the shot.
            if (bhc != null && bhc.OnCollider)
            {
                bhc.SuckObject(gameObject);

                //다시 안 먹힘....
                Destroy(this);
            }
        }
    }
    void Die()
    {
        Destroy(gameObject);
    }
}
