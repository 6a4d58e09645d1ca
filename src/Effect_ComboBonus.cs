/*
 * Plays the "score_UI" Spine animation with a multiplier skin picked by index, and destroys the
 * object once track 0 has no current entry. An unknown index destroys the object right away.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;



public class Effect_ComboBonus : MonoBehaviour
{
    public SkeletonAnimation anim;

    #region Animation
    public void PlayComboBonusAnim(int animIndex)
    {
        string animationName = string.Empty;

        // Indexes 0 to 3 map to skins X2 to X5. Any other index leaves the name empty and goes to
        // Die.
        switch(animIndex)
        {
            case 0:
                animationName = "X2";
                break;

            case 1:
                animationName = "X3";
                break;

            case 2:
                animationName = "X4";
                break;

            case 3:
                animationName = "X5";
                break;
        }

        if(string.IsNullOrEmpty(animationName) == false)
        {
            anim.skeleton.SetSkin(animationName);
            anim.state.SetAnimation(0, "score_UI", false);
			
			StartCoroutine(CheckDestroyInCoroutine());
        }
        else
        {
            Die();
        }
    }
	
	/// <summary>
	/// Checks once per fixed step and destroys the object on the first check that finds no current
	/// entry on track 0.
	/// </summary>
	IEnumerator CheckDestroyInCoroutine() {
		while (true) {
			yield return new WaitForFixedUpdate();
			if (anim.state.GetCurrent(0) == null)
				break;
		}
		Die ();
	}
    #endregion

    #region Actions

    public void Die()
    {   
        Destroy(this.gameObject);
    }
    #endregion
}
