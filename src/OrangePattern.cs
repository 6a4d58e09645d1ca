using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class OrangePattern
{
    public float       TimeOfSpawn;             // 스폰 하는 시간
    public int         Level;                   // 몹 체력
    public int         Count;                   // 스폰 개수

    public SpawnDirection  spawnDirection;          // 움직이는 방향
    public float            PosRate;                 // 스폰 Y pos Ratio
    public SpawnType       spawnType;
    public float            spawnposX = 0.5f;     // Movement Point x pos And Spawn position= x pos
    public float            spawnposY = 0.5f;     // Movement Point x pos And Spawn position = x pos

    public List<Vector2> listPath = new List<Vector2>();

    public OrangePattern(float TmpTimeOfSpawn, WaveOfOrange wave)
    {
        TimeOfSpawn             = TmpTimeOfSpawn;
        Level = wave.Level;
        // Integer Random.Range excludes the max, so MaxCount itself is never rolled.
        Count = Random.Range(wave.MinCount, wave.MaxCount);
        spawnDirection = wave.spawnDirection;
        PosRate = wave.PosRate;
        // Shares the wave's path list rather than copying it, so changes to one show in the other.
        listPath = wave.listPath;
        spawnType = wave.spawnType;
        spawnposX = wave.spawnposX;
        spawnposY = wave.spawnposY;
    }

    public OrangePattern() { }

    public OrangePattern(OrangePattern pattern)
    {
        TimeOfSpawn = pattern.TimeOfSpawn;
        Level = pattern.Level;
        Count = pattern.Count;
        spawnDirection = pattern.spawnDirection;
        PosRate = pattern.PosRate;
        // Copies share one listPath instance with the source pattern.
        listPath = pattern.listPath;
        spawnType = pattern.spawnType;
        spawnposX = pattern.spawnposX;
        spawnposY = pattern.spawnposY;
    }
}
