/*
 * Holds one scheduled horizontal spawn entry: a spawn time plus the enemy type, level, count,
 * pre-pattern delay, spawn interval, direction and a height ratio. It is filled either from a
 * WaveOfHorizontal with a freshly drawn height, or copied field by field from another entry.
 */
using UnityEngine;

// 스폰을 하기위한 개별 몹 정보
[System.Serializable]
public class HorizontalPattern
{
    public float      TimeOfSpawn;        // 스폰 하는 시간
    public int        Level;            // 몹 체력
    public EnemiesType enemyType;
    public int        Count;            // 스폰 개수
    public float      DelayTime;        // 패턴을 생성하기 전 Delay
    public float      IntervalTime;        // 몹이 나오는 간격
    public SpawnDirection spawnDirection;

    public float HeightRate;

    public HorizontalPattern() { }
    public HorizontalPattern(float TmpTimeOfSpawn, WaveOfHorizontal wave)
    {
        TimeOfSpawn           = TmpTimeOfSpawn;
        Level = wave.Level;
        enemyType = wave.enemyType;
        Count = wave.Count;
        DelayTime = wave.DelayTime;
        IntervalTime = wave.IntervalTime;
        spawnDirection = wave.spawnDirection;
        // Drawn once per entry between the wave's min and max ratios, so entries built from the
        // same wave can each get a different height.
        HeightRate = Random.Range(wave.MinHeightRate, wave.MaxHeightRate);
    }

    public HorizontalPattern(HorizontalPattern pattern)
    {
        TimeOfSpawn = pattern.TimeOfSpawn;
        Level = pattern.Level;
        enemyType = pattern.enemyType;
        Count = pattern.Count;
        DelayTime = pattern.DelayTime;
        IntervalTime = pattern.IntervalTime;
        spawnDirection = pattern.spawnDirection;
        HeightRate = pattern.HeightRate;
    }
}
