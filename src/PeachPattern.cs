/*
 * Holds the settings for one spawn entry of a wave. The wave-based constructor makes two random
 * draws, one to pick a spawn way and one to pick a difficulty from the wave's rates. It also draws
 * an interval between the wave's minimum and maximum interval times and copies the remaining wave
 * settings. The other constructors copy an existing entry or set a few defaults.
 */
using UnityEngine;

[System.Serializable]
public class PeachPattern
{
    public float TimeOfSpawn;
    public int Level;
    public WayOfSpawn wayOfSpawn;
    public LevelOfDifficulty levelOfDifficulty;
    public int patternIndex;
    public float SpawnPos = -1f;
    public float IntervalTime;
    public SpawnType spawnType;
    public float spawnposX = 0.5f;  // 0~1사이 float값을 대입해주면 됩니다.
    public float spawnposY = 0.5f;	// 0~1사이 float값을 대입해주면 됩니다.
    public float SpawnDelay;
    public float StartDelay;
    public float HideTime;
    public float AppearTime;
    public PatternSortType SortType;

    public PeachPattern(float TmpSpawnTime, WaveOfPeach wave)
    {
        TimeOfSpawn = TmpSpawnTime;
        Level = wave.Level;

        //패턴 타입 설정
        float tmpRandom = FrequencyFunction.GetRandomValue (0, 1.0f);

        // The rates work as cumulative thresholds. With RateOfPattern 0.3 and RateOfSpecial 0.2, a
        // draw of 0.4 is above 0.3 but not above 0.5, so it gives Special. A draw above 0.5 gives
        // Crowd.
        if (tmpRandom <= wave.RateOfPattern)
        {
            wayOfSpawn = WayOfSpawn.Pattern;
        }
        else if (tmpRandom <= (wave.RateOfPattern + wave.RateOfSpecial))
        {
            wayOfSpawn = WayOfSpawn.Special;
        }
        else
        {
            wayOfSpawn = WayOfSpawn.Crowd;
        }
        //난이도 설정
        tmpRandom = FrequencyFunction.GetRandomValue (0, 1.0f);

        // This uses the same cumulative scheme. Hard gets whatever share RateOfEasy plus
        // RateOfNormal leave below 1.
        if (tmpRandom <= wave.RateOfEasy)
        {
            levelOfDifficulty = LevelOfDifficulty.Easy;
        }
        else if (tmpRandom <= (wave.RateOfEasy + wave.RateOfNormal))
        {
            levelOfDifficulty = LevelOfDifficulty.Normal;
        }
        else
        {
            levelOfDifficulty = LevelOfDifficulty.Hard;
        }
        patternIndex = wave.Index;
        SpawnPos = wave.SpawnPos;
        IntervalTime = Random.Range(wave.MinIntervalTime, wave.MaxIntervalTime);
        spawnType = wave.spawnType;
        spawnposX = wave.spawnposX;
        spawnposY = wave.spawnposY;
        SpawnDelay = wave.SpawnDelay;
        StartDelay = wave.StartDelay;
        HideTime = wave.HideTime;
        AppearTime = wave.AppearTime;
        SortType = wave.SortType;
    }
    /// <summary>
    /// Copies every field of the given entry, including the already-drawn interval and choices, so
    /// nothing is re-randomized.
    /// </summary>
    public PeachPattern(PeachPattern pattern)
    {
        TimeOfSpawn = pattern.TimeOfSpawn;
        Level = pattern.Level;
        wayOfSpawn = pattern.wayOfSpawn;
        levelOfDifficulty = pattern.levelOfDifficulty;
        patternIndex = pattern.patternIndex;
        SpawnPos = pattern.SpawnPos;
        IntervalTime = pattern.IntervalTime;
        spawnType = pattern.spawnType;
        spawnposX = pattern.spawnposX;
        spawnposY = pattern.spawnposY;
        SpawnDelay = pattern.SpawnDelay;
        StartDelay = pattern.StartDelay;
        HideTime = pattern.HideTime;
        AppearTime = pattern.AppearTime;
        SortType = pattern.SortType;
    }

    public PeachPattern()
    {
        TimeOfSpawn = 0;
        patternIndex = 1;
        SpawnPos = -1;
    }
}
