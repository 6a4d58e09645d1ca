/*
 * The goal popup for the current play mode. Start makes the block button transparent and picks a
 * Spine animation from Mng_Wave.playType. Normal, PetParty and any unlisted mode fall back to
 * "save_the_earth". It plays the animation once and starts two coroutines. One destroys the popup
 * once track 0 is empty. The other fades the block button in and out over the animation's EndTime.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;

public class Popup_Goal : MonoBehaviour 
{
	public SkeletonAnimation anim;

    #region Variables
    public UIButton Btn_Block;
    #endregion

    #region Standards

    void Start()
    {
		Btn_Block.SetColor (new Color(255f, 255f, 255f, 0f));

		anim.state.ClearTracks ();

		string animationName = string.Empty;
		switch (Mng_Wave.playType) 
		{
			case PlayType.Normal:
				break;
			case PlayType.OceanHero:
				animationName = "ocean_hero";
				break;
			case PlayType.SafeReturn:
				animationName = "safe_return";
				break;
			case PlayType.RockTheRock:
				animationName = "rockNrock";
				break;
			case PlayType.LimitedChance:
				animationName = "limited_shot";
				break;
			case PlayType.RunAndRun:
				animationName = "rush_hour";
				break;
			case PlayType.Boss:
				animationName = "boss";
				break;
			case PlayType.Survival:
				animationName = "worm_hole";
				break;
			case PlayType.PetParty:
				break;
		}

		if(string.IsNullOrEmpty(animationName)) {
			animationName = "save_the_earth";
		}

		anim.state.SetAnimation (0, animationName, false);
		StartCoroutine(CheckDestroyInCoroutine());
		// EndTime is read straight after SetAnimation, while track 0 surely has an entry, and it
		// serves as the full duration for the button fade.
		StartCoroutine(BlockInCoroutine(anim.state.GetCurrent(0).EndTime));
    }
	
	IEnumerator CheckDestroyInCoroutine() {
		while (true) {
			yield return new WaitForFixedUpdate();
			if (anim.state.GetCurrent(0) == null)
				break;
		}
		Destroy (this.gameObject);
	}

    /// <summary>
    /// The fade splits the time 40/20/40. With TotalTime 2.5 the button fades in for 1 second,
    /// holds for 0.5 seconds, then fades out for 1 second.
    /// </summary>
    IEnumerator BlockInCoroutine(float TotalTime)
    {
        RenderingEffect.instance.FadeIn(Btn_Block, TotalTime * 0.4f, 0.5f);

        yield return new WaitForSeconds(TotalTime * 0.4f);

        yield return new WaitForSeconds(TotalTime * 0.2f);

        RenderingEffect.instance.FadeOut(Btn_Block, TotalTime * 0.4f);
    }
    #endregion
}
