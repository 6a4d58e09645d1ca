// Stand-in for the Spine runtime (spine-unity): SkeletonDataAsset, the asset linking a skeleton's JSON and its atlases.
using UnityEngine;

public class SkeletonDataAsset : Object
{
	public AtlasAsset[] atlasAssets;
	public TextAsset skeletonJSON;

	// The skeleton JSON would be parsed and cached here. No skeleton data ships with this
	// build, so there is nothing to load: animations stay empty (see AnimationState).
	public void GetSkeletonData(bool quiet)
	{
	}
}
