/*
 * Groups an enemy's status effects into one serializable record. Slow, periodic damage and extra
 * damage are lists of entries, each with its own end time. Ice and stun are single flags with
 * timers, plus the frozen origin position and a stun-star object. One skeleton animation state is
 * kept for each listed effect, starting as Invalid.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpecialState
{
    //1. Slow
    public List<StateSlow> arraySlow = new List<StateSlow>();

    //2. Dottet Damaged
    public List<StateDottedDamaged> arrayDottedDamaged = new List<StateDottedDamaged>();

    //3. Add Damage
    public List<StateAddDamage> arrayAddDamage = new List<StateAddDamage>();

    //4. Ice
    public bool IceMode = false;
    public IceState iceState = IceState.ToHardIce;
    public float TmpTimeOfIce = 0;
    public Vector3 OriginPosOfIced = Vector3.zero;

    //5. Stun
    public bool StunMode = false;
    public GameObject TmpStunStar;
    public float TmpTimeOfStun = 0f;

    //Skeleton Anim State 6.1
    public SkeletonEnemyState TmpSlow = SkeletonEnemyState.Invalid;

    //Skeleton Anim State 6.2
    public SkeletonEnemyState TmpDottedDamaged = SkeletonEnemyState.Invalid;

    //Skeleton Anim State 6.3
    public SkeletonEnemyState TmpAddDamage = SkeletonEnemyState.Invalid;
}
