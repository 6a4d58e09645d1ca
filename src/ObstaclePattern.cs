/*
 * Serializable record of one obstacle spawn entry holding spawn time, count, interval and height
 * rate, with a field-wise constructor, an empty one and a copy constructor duplicating all four
 * values.
 */
using UnityEngine;

[System.Serializable]
public class ObstaclePattern
{
    public float TimeOfSpawn = 0f;
    public int Count = 1;
    public float IntervalTime = 1.0f;
    public float HeightRate = -1f;

    public ObstaclePattern(float T, int C, float I, float H)
    {
        TimeOfSpawn = T;
        Count = C;
        IntervalTime = I;
        HeightRate = H;
    }

    public ObstaclePattern()
    {
    }

    public ObstaclePattern(ObstaclePattern pattern)
    {
        TimeOfSpawn = pattern.TimeOfSpawn;
        Count = pattern.Count;
        IntervalTime = pattern.IntervalTime;
        HeightRate = pattern.HeightRate;
    }
}
