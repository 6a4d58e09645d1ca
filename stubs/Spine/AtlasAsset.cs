// Stand-in for the Spine runtime (spine-unity): AtlasAsset, the texture atlas asset of a skeleton.
using UnityEngine;

public class AtlasAsset : Object
{
}
