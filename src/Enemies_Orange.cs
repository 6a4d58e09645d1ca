/*
 * Keeps path state for an orange: a path index, a target position and an accumulated distance,
 * along with distance tests against that target scaled by Mng_Resolution.ScreenRate. None of these
 * fields is advanced inside this class. Death resets the index to -1 and the distance to zero.
 */
using UnityEngine;

//오렌지(특정 거리 조건만 만족하면 다른 방향으로 이동, SATI 주변은 회피)
public class Enemies_Orange : EnemiesBaseAI
{
    //Path Index
    public int PathIndex = 0;
    public Vector3 TargetPos = Vector3.zero;
    public float AccumulatedDistance = 0f;

    public void SetPathIndex(int TmpPathIndex)
    {
        PathIndex = TmpPathIndex;
    }

    //근거리
    public bool IsNearTargetPos()
    {
        // The limit is the CVEnemies near distance multiplied by ScreenRate, so the test scales
        // with the resolution.
        if (Vector3.Distance(transform.position, TargetPos) < CVEnemies.Orange_NearDistance * Mng_Resolution.ScreenRate)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //원거리
    public bool IsFarTargetPos()
    {
        if (Vector3.Distance(transform.position, TargetPos) > CVEnemies.Orange_FarDistance * Mng_Resolution.ScreenRate)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public override void DieListener()
    {
        PathIndex = -1;

        AccumulatedDistance = 0f;
    }
}
