/*
 * Handles enemies that touch a shield. In kill mode a living non-boss enemy takes twice its full
 * life in damage. Otherwise the enemy's velocity is zeroed as it touches the shield and again as
 * it leaves, so it is held at the edge.
 */
using UnityEngine;

public class RevivalShieldCollider : MonoBehaviour
{
    public bool OnKillEnemy;

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Enemies"))
        {
            EnemiesBaseAI eba = collision.gameObject.GetComponent<EnemiesBaseAI>();

            if (!eba.Dead)
            {
                if (OnKillEnemy)
                {
                    if (eba.getCategory() != EnemyCategory.Boss)
                    {
                        //보스제외..
                        eba.OnDamage(eba.TotalLife * 2, transform.position, Quaternion.identity, true, false);
                    }
                }
                else
                {
                    if (eba.rigidbody != null) eba.rigidbody.velocity = Vector3.zero;
                }
            }
        }
    }

    void OnCollisionExit(Collision collision)
    {
        // In kill mode there is nothing to undo when contact ends.
        if (OnKillEnemy) return;

        if (collision.gameObject.CompareTag("Enemies"))
        {
            EnemiesBaseAI eba = collision.gameObject.GetComponent<EnemiesBaseAI>();

            if (!eba.Dead)
            {
                if (eba.rigidbody != null) eba.rigidbody.velocity = Vector3.zero; //밀릴 일 없도록!
            }
        }
    }
}
