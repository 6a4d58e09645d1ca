using UnityEngine;

/// <summary>
/// One spawn point of a Pattern: the child transform and its index in hierarchy order.
/// </summary>
[System.Serializable]
public class PatternData
{
	public int			Index;
	public Transform	Tf_Point;
}
