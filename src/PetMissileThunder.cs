/*
 * Declares a missile type that adds nothing to PetMissileParent.
 */
using UnityEngine;

public class PetMissileThunder : PetMissileParent {
}
