/*
 * Adds nothing to PetMissileParent and has no FixedUpdate, so nothing moves it.
 */
using UnityEngine;

public class PetMissileFire : PetMissileParent
{
}
