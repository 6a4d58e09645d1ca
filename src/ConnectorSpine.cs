/*
 * Serializable record of one Spine setup's atlas, skeleton JSON, data asset and animation
 * component; IsInited is true only when all four are set.
 */
using UnityEngine;

[System.Serializable]
public class ConnectorSpine
{
	// ConnectorInspector
	public AtlasAsset atlasAsset;
	public TextAsset skeletonJSON;
	public SkeletonDataAsset skeletonDataAsset;
	public SkeletonAnimation skeletonAnimation;

	public bool IsInited()
	{
		bool result = false;

		if (atlasAsset != null &&
		    skeletonJSON != null &&
		    skeletonDataAsset != null &&
		    skeletonAnimation != null)
			result = true;

		return result;
	}
}
