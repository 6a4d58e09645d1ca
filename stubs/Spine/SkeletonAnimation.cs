// Stand-in for the Spine runtime (spine-unity): SkeletonAnimation, the component that advances its skeleton's AnimationState each frame.
using UnityEngine;
using Spine;

public class SkeletonAnimation : MonoBehaviour
{
	public SkeletonDataAsset skeletonDataAsset;
	public float timeScale = 1;
	// Inspector settings: the animation played from the start, and whether it loops.
	public bool loop;
	[SerializeField]
	string _animationName;

	Skeleton mSkeleton;
	Spine.AnimationState mState;

	public Skeleton skeleton
	{
		get
		{
			Initialize();
			return mSkeleton;
		}
	}

	public Spine.AnimationState state
	{
		get
		{
			Initialize();
			return mState;
		}
	}

	/// <summary>Name of the animation on track 0; setting it plays that animation (with loop).</summary>
	public string AnimationName
	{
		get
		{
			TrackEntry entry = state.GetCurrent(0);
			return entry == null ? null : entry.animation.name;
		}
		set
		{
			_animationName = value;
			if (value == AnimationName)
				return;
			if (string.IsNullOrEmpty(value))
				state.ClearTrack(0);
			else
				state.SetAnimation(0, value, loop);
		}
	}

	void Awake()
	{
		Initialize();
	}

	// Makes this component's own skeleton and state once. Instantiate copies the fields of the
	// original, whose state still belongs to it, so a copy makes its own as Unity's would.
	void Initialize()
	{
		if (mState != null && mState.owner == (object)this)
			return;
		mSkeleton = new Skeleton();
		mState = new Spine.AnimationState();
		mState.owner = this;
		if (!string.IsNullOrEmpty(_animationName))
			mState.SetAnimation(0, _animationName, loop);
	}

	void Update()
	{
		Initialize();
		mState.Update(Time.deltaTime * timeScale);
		mState.Apply(mSkeleton);
	}
}
