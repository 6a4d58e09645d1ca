/*
 * Holds inspector-assigned anchors: one transform for SATI and an array of pet positions.
 */
using UnityEngine;

public class Earth : MonoBehaviour {

	public Transform Tf_SATIPos;
	public Transform[] Tf_PetPos;
}
