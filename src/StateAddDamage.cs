/*
 * Pairs an extra damage rate with the play time it ends.
 */
using UnityEngine;

public class StateAddDamage
{
    public float DamageRate;
    public float EndTime;
}
