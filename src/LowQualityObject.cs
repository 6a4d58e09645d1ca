/*
 * Gives other code StopAnimation and ReStartAnimation calls, which do nothing.
 */
using UnityEngine;

public class LowQualityObject : MonoBehaviour {
	
	public void StopAnimation()
	{
	}
	
	public void ReStartAnimation()
	{
	}
}
