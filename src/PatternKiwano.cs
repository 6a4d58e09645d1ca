/*
 * Holds a set of spawn transforms under this object: Init scales it for the screen, and
 * GetAllSpawnPos returns every transform found beneath it, this object's own included.
 */
using System.Collections.Generic;
using UnityEngine;


public class PatternKiwano : MonoBehaviour
{
	public List<KiwanoPatternChild> listChild = new List<KiwanoPatternChild>();

	public void Init()
	{
		this.transform.localScale *= Mng_Resolution.ScreenRate;
	}

	public Transform[] GetAllSpawnPos()
	{
		Transform[] PointArray = this.gameObject.GetComponentsInChildren<Transform>();
		return PointArray;
	}

	/// <summary>
	/// Draws this object as a small cyan sphere and the other points as larger white ones. Red
	/// lines link each entry to the next in array order, so the editor shows the point sequence.
	/// </summary>
	void OnDrawGizmos()
	{
		Transform[] PointArray = this.gameObject.GetComponentsInChildren<Transform>();
		for (int i = 0; i < PointArray.Length; i++)
		{
			if (PointArray[i] != null)
			{
				float size = 44.0f;
				if (PointArray[i] != this.transform)
				{
					Gizmos.color = Color.white;
				}
				else
				{
					Gizmos.color = Color.cyan;
					size = 22.0f;
				}

				Gizmos.DrawWireSphere(PointArray[i].position, size);

				Gizmos.color = Color.red;
				if (i != PointArray.Length - 1)
				{
					Gizmos.DrawLine(PointArray[i].position, PointArray[(i + 1)].position);
				}
			}
		}
	}
}

[System.Serializable]
public class KiwanoPatternChild
{
	public Transform Tf_Child;
	public float WaitingTime;
}
