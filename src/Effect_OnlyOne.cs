/*
 * Runs the base CheckDestroy every time it is enabled, so each activation ends itself once track 0
 * is empty.
 */
using UnityEngine;
using Spine;
using Spine.Unity;


public class Effect_OnlyOne : SkeletonEffectParent
{
	void OnEnable() {
		CheckDestroy ();
	}
}
