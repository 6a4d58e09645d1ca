using UnityEngine;

/// <summary>
/// Spine 연출 (e.g. the upgrade guide, Prefabs/UpgradeGuide). Plays its animation when it appears;
/// a one-shot animation removes the effect when it ends, a looping one stays until ForceDestroy.
/// </summary>
public class Effect_SpinePlay : MonoBehaviour
{
	public SkeletonAnimation anim;
	public string AnimName = "animation";
	public bool IsLoop = true;

	private bool IsPlaying = false;

	void Start()
	{
		if (!string.IsNullOrEmpty(AnimName))
		{
			anim.state.SetAnimation(0, AnimName, IsLoop);
			IsPlaying = true;
		}
	}

	void Update()
	{
		if (!IsPlaying || IsLoop)
			return;

		if (anim.state.GetCurrent(0) == null)
		{
			IsPlaying = false;
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Removes the effect at once (the guide's target was used).
	/// </summary>
	public void ForceDestroy()
	{
		IsPlaying = false;
		Destroy(gameObject);
	}
}
