/*
 * Damages every living enemy inside its trigger over time, then destroys itself once PlayTime
 * passes DieTime. Enemies enter the list on trigger entry, once each, and leave on exit or when
 * dead or destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shaker_Electricity : MonoBehaviour
{
    float DieTime;

    List<EnemiesBaseAI> listEnemies = new List<EnemiesBaseAI>();

    public void Init()
    {
    }

    void FixedUpdate()
    {
        for (int i = 0; i < listEnemies.Count; i++)
        {
            if (listEnemies[i] != null && !listEnemies[i].Dead)
            {
                float LifeRate = 0;
                // Deltatime makes LifeRate a share of full life per second: 0.2 at 50 fps takes
                // 0.004 of TotalLife per step.
                float Damage = LifeRate * listEnemies[i].TotalLife * Time.deltaTime;
                listEnemies[i].OnDamage(Damage, transform.position, transform.rotation, true, true);
                
            }
            else//마지막 죽인 넘의 경우 null이 될수 도있으니까...
            {
                // Removing while iterating shifts the next entry into index i, so that entry is
                // skipped until the next step.
                listEnemies.RemoveAt(i);
            }
        }

        if (Mng_Timer.PlayTime > DieTime)
        {
            Die();
        }
    }

    void Die()
    {
        // Clearing the list drops references to enemies that may outlive this object.
        listEnemies.Clear();
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemies"))
        {
            EnemiesBaseAI eba = other.GetComponent<EnemiesBaseAI>();

            if (eba != null)
            {
                bool Add = true;
                for (int i = 0; i < listEnemies.Count; i++)
                {
                    if (listEnemies[i] != null && listEnemies[i] == eba)
                    {
                        Add = false;
                        break;
                    }
                }
                if (Add) listEnemies.Add(eba);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Enemies"))
        {
            EnemiesBaseAI eba = other.GetComponent<EnemiesBaseAI>();

            if (eba != null)
            {
                for (int i = 0; i < listEnemies.Count; i++)
                {
                    if (listEnemies[i] != null && listEnemies[i] == eba)
                    {
                        listEnemies.RemoveAt(i);
                        break;
                    }
                }
            }
        }
    }
}
