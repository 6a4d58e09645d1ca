/*
 * Pairs a slow rate with the play time it ends.
 */
using UnityEngine;

public class StateSlow
{
    public float SlowRate;
    public float EndTime;
}
