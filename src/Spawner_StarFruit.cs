/*
 * Queues star fruit spawn entries sorted by time and, when the head entry is due and the wave type
 * is not Fever, starts a coroutine that spawns its Count enemies one after another at random left
 * or right positions. Each entry's WaitingTime is drawn once when it is built. Queue upkeep
 * follows the other spawners: sorted insertion, shifting all times and pruning past entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spawner_StarFruit : MonoBehaviour
{
    public Enemies_StarFruit Pf_AIStarFruit;
    
    public List<StarFruitPattern> listStarFruit = new List<StarFruitPattern>();
    
    public void AddPattern(float TmpSpawnTime, WaveOfStarFruit wave)
    {
        int ll = listStarFruit.Count;
        for (int i = 0; i < listStarFruit.Count; i++)
        {
            if (TmpSpawnTime < listStarFruit[i].TimeOfSpawn)
            {
                ll = i;
                break;
            }
        }

        listStarFruit.Insert(ll, new StarFruitPattern(TmpSpawnTime, wave));
    }

    public void AddCurrentTime(float TmpTime)
    {
        for (int i = 0; i < listStarFruit.Count; i++)
            listStarFruit[i].TimeOfSpawn += TmpTime;
    }

    public void ClearSpawnerBeforeCurrentTime(float TmpTime)
    {
        for (int i = listStarFruit.Count - 1; i >= 0; i--)
        {
            if (listStarFruit[i].TimeOfSpawn < TmpTime)
                listStarFruit.RemoveAt(i);
        }
    }

    public void CheckSpawn()
    {
        // During Fever waves due entries are not consumed; they stay queued and spawn once the
        // wave type changes.
        if (Mng_Wave.waveType == WaveCategory.Fever)
            return;

        if (listStarFruit.Count > 0 && Mng_Timer.SpawnerTime >= listStarFruit[0].TimeOfSpawn)
        {
            // The coroutine receives the entry object itself, so removing it from the list right
            // after does not stop its spawns.
            StartCoroutine(SpawnInCoroutine(listStarFruit[0]));

            listStarFruit.RemoveAt(0);
            if (listStarFruit.Count == 0)
            {
                listStarFruit.Clear();
            }
        }
    }

    IEnumerator SpawnInCoroutine(StarFruitPattern pattern)
    {
        int i = 0;
        while (i < pattern.Count)
        {
            SpawnStarFruit(
                Spawner_Enemies.instance.GetRandomSpawnPosAtLeftOrRight(1.5f, CVEnemies.StartFruit_MinHeightRate, CVEnemies.StartFruit_MaxHeightRate),
                pattern.Level);

            // The wait follows every spawn, the last included; with Count 3 and WaitingTime 0.5
            // the spawns happen at 0, 0.5 and 1.0 seconds.
            yield return new WaitForSeconds(pattern.WaitingTime);

            i++;
        }
    }
    
    public void SpawnStarFruit(Vector3 TmpPos, int TmpLevel)
    {
        Enemies_StarFruit tmpEnemy = Instantiate(Pf_AIStarFruit, TmpPos, Quaternion.identity) as Enemies_StarFruit;
        if (tmpEnemy != null)
        {
            tmpEnemy.Init(SpawnType.Normal, TmpLevel, TmpPos, -1);
        }
    }
}

[System.Serializable]
public class StarFruitPattern
{
    public float TimeOfSpawn = 0f;
    public int Level = 0;
    public int Count = 0;
    public float WaitingTime = 0f;

    public StarFruitPattern()
    {
    }

    public StarFruitPattern(float TmpTimeOfSpawn, WaveOfStarFruit wave)
    {
        TimeOfSpawn = TmpTimeOfSpawn;
        Level = wave.Level;
        Count = wave.Count;
        // Float Random.Range includes both bounds; the interval is chosen once per entry and
        // reused between all of its spawns.
        WaitingTime = Random.Range(wave.MinIntervalTime, wave.MaxIntervalTime);
    }

    public StarFruitPattern(StarFruitPattern pattern)
    {
        TimeOfSpawn = pattern.TimeOfSpawn;
        Level = pattern.Level;
        Count = pattern.Count;
        WaitingTime = pattern.WaitingTime;
    }
}
