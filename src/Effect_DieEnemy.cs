/*
 * Plays the normal or critical hit animation on a cleared track. The base CheckDestroy then
 * destroys or pools the effect once the track empties.
 */
using UnityEngine;
using Spine;
using Spine.Unity;


public class Effect_DieEnemy : SkeletonEffectParent
{
    #region Actions

    public void PlayShotAnim(bool Critical)
    {
		anim.state.ClearTracks ();
        if (Critical == false)
            anim.state.SetAnimation(0, "nomal_hit", false);
        else
            anim.state.SetAnimation(0, "critacal_hit", false);
		CheckDestroy ();
    }
	#endregion
}
