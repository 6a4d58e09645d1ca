using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 가로 웨이브 스포너. Every entry of a SetOfHorizontals becomes a HorizontalPattern in spawn-time
/// order; a due pattern waits its DelayTime, then sends Count enemies across the screen from one
/// side at its height, IntervalTime apart.
/// </summary>
public class Spawner_Horizontal : MonoBehaviour
{
	public List<HorizontalPattern> listHorizontal = new List<HorizontalPattern>();

	// 아직 다 나오지 않은 줄의 수 (Mng_Wave 가 스테이지 끝을 판단할 때 본다)
	public int PendingCount = 0;

	public void AddPattern(float TmpSpawnTime, SetOfHorizontals set)
	{
		for (int j = 0; j < set.waves.Length; j++)
		{
			int InsertIndex = listHorizontal.Count;
			for (int i = 0; i < listHorizontal.Count; i++)
			{
				if (TmpSpawnTime < listHorizontal[i].TimeOfSpawn)
				{
					InsertIndex = i;
					break;
				}
			}
			listHorizontal.Insert(InsertIndex, new HorizontalPattern(TmpSpawnTime, set.waves[j]));
		}
	}

	public void AddCurrentTime(float TmpTime)
	{
		for (int i = 0; i < listHorizontal.Count; i++)
		{
			listHorizontal[i].TimeOfSpawn += TmpTime;
		}
	}

	public void ClearSpawnerBeforeCurrentTime(float TmpTime)
	{
		for (int i = listHorizontal.Count - 1; i >= 0; i--)
		{
			if (listHorizontal[i].TimeOfSpawn < TmpTime)	listHorizontal.RemoveAt(i);
		}
	}

	public void CheckSpawn()
	{
		if (listHorizontal.Count > 0 && Mng_Timer.SpawnerTime >= listHorizontal[0].TimeOfSpawn)
		{
			StartCoroutine(SpawnInCoroutine(listHorizontal[0]));
			listHorizontal.RemoveAt(0);
		}
	}

	IEnumerator SpawnInCoroutine(HorizontalPattern pattern)
	{
		PendingCount++;

		if (pattern.DelayTime > 0f)
		{
			yield return new WaitForSeconds(pattern.DelayTime);
		}

		// The side is settled once, so the whole line comes from the same edge.
		SpawnDirection TmpDirection = pattern.spawnDirection;
		if (TmpDirection != SpawnDirection.Left && TmpDirection != SpawnDirection.Right)
		{
			TmpDirection = (Random.Range(0f, 1f) < 0.5f) ? SpawnDirection.Left : SpawnDirection.Right;
		}
		Vector3 TmpSpawnPos = Spawner_Enemies.instance.GetHorizontalRandomSpawnPos(TmpDirection, 1.1f, pattern.HeightRate, pattern.HeightRate);

		for (int i = 0; i < pattern.Count; i++)
		{
			Spawner_Enemies.instance.SpawnEnemy(pattern.enemyType, SpawnType.Normal, pattern.Level, TmpSpawnPos, true);

			if (i < pattern.Count - 1)
			{
				yield return new WaitForSeconds(pattern.IntervalTime);
			}
		}

		PendingCount--;
	}
}
