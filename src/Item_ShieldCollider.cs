/*
 * Pushes every enemy inside the trigger straight away from the collider's centre. Enemies are
 * added to the list on trigger entry, without duplicates, and removed on exit. FixedUpdate moves
 * each one outward, and nothing happens until Init sets On.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_ShieldCollider : MonoBehaviour
{

    bool On;
    float Force;

    public List<EnemiesBaseAI> enemies = new List<EnemiesBaseAI>();

    public void Init()
    {
        Force = 1000;

        // The push is 1000 units per second at the reference screen size, scaled for the current
        // resolution.
        Force *= Mng_Resolution.ScreenRate;

        On = true;
    }

    void FixedUpdate()
    {
        if (!On) return;
        transform.Rotate(Vector3.up * Time.deltaTime);

        for (int i = 0; i < enemies.Count; i++)
        {
            if (enemies[i] != null)
            {
                // The direction runs from the collider to the enemy, so enemies are pushed
                // outward, and the move slows when game time is scaled down.
                enemies[i].transform.Translate((enemies[i].transform.position - transform.position).normalized * Time.deltaTime * Force * Mng_Timer.TimeScale);
            }
            else
            {
                // A destroyed enemy leaves a null entry. One null is removed and the loop ends for
                // this step; the remaining enemies are pushed on the next one.
                enemies.RemoveAt(i);
                break;
            }
        }
    }

    public void ClearList()
    {
        enemies.Clear();
    }

    void OnTriggerEnter(Collider other)
    {
        if (!On) return;

        if (other.CompareTag("Enemies"))
        {
            EnemiesBaseAI eba = other.GetComponent<EnemiesBaseAI>();

            bool Add = true;

            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i] == eba)
                {
                    Add = false;
                    break;
                }
            }

            if (Add) enemies.Add(eba);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Enemies"))
        {
            EnemiesBaseAI eba = other.GetComponent<EnemiesBaseAI>();

            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i] == eba)
                {
                    enemies.RemoveAt(i);
                    break;
                }
            }
        }
    }
}
