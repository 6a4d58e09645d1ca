/*
 * Treats this object's child transforms as a group of spawn points. Init scales the group and
 * turns it to face away from the Earth's center. GetAllSpawnPos builds the point list on first use
 * through Refresh, orders it with Sort and returns the points' world positions. The ordered list
 * is kept, so a later Sort starts from the previous order.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pattern : MonoBehaviour
{
	public List<PatternData> listPatternData = new List<PatternData>();

	public void Init()
	{
		this.transform.localScale *= Mng_Resolution.ScreenRate;

		// Unit vector from the Earth's center toward this pattern; the point 5000 scaled units
		// along it lies further out, so the pattern looks away from the Earth.
		Vector3 middlePos = ((this.transform.position - Mng_Earth.Tf_CenterOfEarth.position).normalized);
		Vector3 secondPos = Mng_Earth.Tf_CenterOfEarth.position + middlePos * 5000.0f * Mng_Resolution.ScreenRate;

		FrequencyFunction.LookAtTarget(this.transform, secondPos);
	}

	public List<Vector3> GetAllSpawnPos(PatternSortType PST = PatternSortType.None)
	{
		// Refresh runs only while the list is empty, so children added later are not picked up
		// unless Refresh is called directly.
		if (listPatternData.Count <= 0)
		{
			this.Refresh();
		}

		this.Sort(PST);

		List<Vector3> listSpawnPos = new List<Vector3>();
		for (int i = 0; i < listPatternData.Count; i++)
		{
			listSpawnPos.Add(listPatternData[i].Tf_Point.position);
		}

		return listSpawnPos;
	}

	public void Refresh()
	{
		listPatternData.Clear();

		// Includes this object's own transform, which is skipped below, plus grandchildren;
		// inactive children are left out by default, and Index follows the order returned.
		Transform[] PointArray = this.gameObject.GetComponentsInChildren<Transform>();
		if (PointArray != null)
		{
			int CurrentIndex = 0;
			for (int i = 0; i < PointArray.Length; i++)
			{
				if (PointArray[i] != this.transform)
				{
					PatternData tmpPD;
					tmpPD = new PatternData();
					tmpPD.Index = CurrentIndex;
					tmpPD.Tf_Point = PointArray[i];
					listPatternData.Add(tmpPD);
					CurrentIndex++;
				}
			}
		}
	}

	public void Sort(PatternSortType PST)
	{
		if (PST != PatternSortType.Random)
		{
			if (listPatternData != null)
			{
				switch (PST)
				{
					// Moves larger Index values first, so indices 0, 1, 2 end up as 2, 1, 0.
					// Reverse gives ascending order, while None and Random leave the list
					// unchanged.
					case PatternSortType.Normal:
						{
							for (int i = 0; i < listPatternData.Count; i++)
							{
								for (int j = (i + 1); j < listPatternData.Count; j++)
								{
									if (listPatternData[i].Index < listPatternData[j].Index)
									{
										PatternData tmpData = listPatternData[i];
										listPatternData[i] = listPatternData[j];
										listPatternData[j] = tmpData;
									}
								}
							}
							break;
						}
					case PatternSortType.Reverse:
						{
							for (int i = 0; i < listPatternData.Count; i++)
							{
								for (int j = (i + 1); j < listPatternData.Count; j++)
								{
									if (listPatternData[i].Index > listPatternData[j].Index)
									{
										PatternData tmpData = listPatternData[i];
										listPatternData[i] = listPatternData[j];
										listPatternData[j] = tmpData;
									}
								}
							}
							break;
						}
				}
			}
		}
	}
}
