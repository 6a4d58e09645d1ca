/*
 * Plays the shield animation for a direction, then ends itself through the base CheckDestroy. A
 * direction not listed plays nothing, so an empty track 0 ends the effect at the first check.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class Effect_Shield : SkeletonEffectParent 
{
    #region Initions

    public void Init(ShieldDirection direction)
    {
		switch(direction)
		{
			case ShieldDirection.Bottom:
				anim.state.SetAnimation(0, "bot", false);
				break;

			case ShieldDirection.Left:
				anim.state.SetAnimation(0, "left", false);
				break;

			case ShieldDirection.Right:
				anim.state.SetAnimation(0, "right", false);
				break;
		}
		CheckDestroy();
    }
    #endregion
}
