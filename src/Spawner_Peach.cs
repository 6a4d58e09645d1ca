using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 복숭아 스포너. Keeps the peach waves in spawn-time order and spawns the head entry once the
/// spawner clock reaches it, in the way it rolled (pattern, crowd or a row); the peaches of one
/// entry come SpawnDelay apart, in SortType order for a layout. Peaches come from a pool.
/// </summary>
public class Spawner_Peach : MonoBehaviour
{
	Enemies_Peach Pf_AIPeach;
	public List<Enemies_Peach> listPooledEnemy = new List<Enemies_Peach>();
	public List<PeachPattern> listPeach = new List<PeachPattern>();

	// 아직 다 나오지 않은 묶음의 수 (Mng_Wave 가 스테이지 끝을 판단할 때 본다)
	public int PendingCount = 0;

	public Enemies_Peach GetPrefabPeach()
	{
		if (Pf_AIPeach == null)
		{
			if (GameManager.MissionLevel.Get() == 0)	Pf_AIPeach = Resources.Load("Prefabs/40_Play/Enemies/Normal/AI_Peach", typeof(Enemies_Peach)) as Enemies_Peach;
			else	Pf_AIPeach = Resources.Load("Prefabs/40_Play/Enemies/Hard/AI_Peach", typeof(Enemies_Peach)) as Enemies_Peach;
		}
		return Pf_AIPeach;
	}

	public void AddPattern(float TmpSpawnTime, WaveOfPeach wave)
	{
		int InsertIndex = listPeach.Count;
		for (int i = 0; i < listPeach.Count; i++)
		{
			if (TmpSpawnTime < listPeach[i].TimeOfSpawn)
			{
				InsertIndex = i;
				break;
			}
		}
		listPeach.Insert(InsertIndex, new PeachPattern(TmpSpawnTime, wave));
	}

	public void AddCurrentTime(float TmpTime)
	{
		for (int i = 0; i < listPeach.Count; i++)
		{
			listPeach[i].TimeOfSpawn += TmpTime;
		}
	}

	public void ClearSpawnerBeforeCurrentTime(float TmpTime)
	{
		for (int i = listPeach.Count - 1; i >= 0; i--)
		{
			if (listPeach[i].TimeOfSpawn < TmpTime)	listPeach.RemoveAt(i);
		}
	}

	public void CheckSpawn()
	{
		if (listPeach.Count > 0 && Mng_Timer.SpawnerTime >= listPeach[0].TimeOfSpawn)
		{
			PeachPattern TmpPattern = listPeach[0];
			listPeach.RemoveAt(0);

			ReserveSpawnPeach(TmpPattern);
		}
	}

	private void ReserveSpawnPeach(PeachPattern pattern)
	{
		Vector3 TmpSpawnPos = Vector3.zero;
		float TmpPos = pattern.SpawnPos;
		switch (pattern.spawnType)
		{
			case SpawnType.Normal:
				// A position outside 0..1 means a random top position.
				if (TmpPos < 0 || TmpPos > 1)
				{
					TmpPos = Random.Range(0f, 1f);
				}
				TmpSpawnPos = Spawner_Enemies.instance.GetSpawnPosAtTopWithPercent(TmpPos);
				break;
			case SpawnType.Middle:
				TmpSpawnPos.x = (pattern.spawnposX - 0.5f) * Screen.width;
				TmpSpawnPos.y = (pattern.spawnposY - 0.5f) * Screen.height;
				break;
		}

		switch (pattern.wayOfSpawn)
		{
			case WayOfSpawn.Pattern:
				SpawnLayout("Prefabs/40_Play/Patterns/Peach/", pattern, TmpSpawnPos);
				break;
			case WayOfSpawn.Crowd:
				SpawnLayout("Prefabs/40_Play/Crowd/", pattern, TmpSpawnPos);
				break;
			case WayOfSpawn.Special:
				// A row across the top centred on the position, 0.15 of the width apart; a zero or
				// negative index gives 3, 5 or 7 peaches by difficulty.
				int TmpCount = pattern.patternIndex;
				if (TmpCount <= 0)
				{
					switch (pattern.levelOfDifficulty)
					{
						case LevelOfDifficulty.Easy:	TmpCount = 3;	break;
						case LevelOfDifficulty.Normal:	TmpCount = 5;	break;
						case LevelOfDifficulty.Hard:	TmpCount = 7;	break;
					}
				}
				float TmpDeltaPos = 0.15f;
				TmpPos += -TmpDeltaPos * ((TmpCount - 1) * 0.5f);

				List<Vector3> listPos = new List<Vector3>();
				for (int i = 0; i < TmpCount; i++)
				{
					listPos.Add(Spawner_Enemies.instance.GetSpawnPosAtTopWithPercent(TmpPos));
					TmpPos += TmpDeltaPos;
				}
				StartCoroutine(SpawnListInCoroutine(pattern, listPos));
				break;
		}
	}

	/// <summary>
	/// A layout of the difficulty folder under TmpPath: a random one for a negative index, else the
	/// one named by the index. Missing layouts spawn nothing.
	/// </summary>
	private void SpawnLayout(string TmpPath, PeachPattern pattern, Vector3 TmpSpawnPos)
	{
		switch (pattern.levelOfDifficulty)
		{
			case LevelOfDifficulty.Easy:	TmpPath = Mng_Text.CombineString(TmpPath, "Easy");	break;
			case LevelOfDifficulty.Normal:	TmpPath = Mng_Text.CombineString(TmpPath, "Normal");	break;
			case LevelOfDifficulty.Hard:	TmpPath = Mng_Text.CombineString(TmpPath, "Hard");	break;
		}

		Pattern TmpPattern = null;
		if (pattern.patternIndex < 0)
		{
			Object[] TmpArray = Resources.LoadAll(TmpPath, typeof(Pattern));
			if (TmpArray != null && TmpArray.Length > 0)
			{
				TmpPattern = TmpArray[Random.Range(0, TmpArray.Length)] as Pattern;
			}
			else
			{
				FADebug.Log("There is no Peach Pattern");
			}
		}
		else
		{
			TmpPattern = Resources.Load(Mng_Text.CombineString(TmpPath, "/", pattern.patternIndex.ToString()), typeof(Pattern)) as Pattern;
		}

		if (TmpPattern == null)
			return;

		TmpPattern = Instantiate(TmpPattern, TmpSpawnPos, Quaternion.identity) as Pattern;
		TmpPattern.Init();
		List<Vector3> listPos = TmpPattern.GetAllSpawnPos(pattern.SortType);
		Destroy(TmpPattern.gameObject);

		StartCoroutine(SpawnListInCoroutine(pattern, listPos));
	}

	IEnumerator SpawnListInCoroutine(PeachPattern pattern, List<Vector3> listPos)
	{
		PendingCount++;

		for (int i = 0; i < listPos.Count; i++)
		{
			SpawnPeach(pattern.spawnType, listPos[i], pattern.Level, pattern.StartDelay, pattern.HideTime, pattern.AppearTime, false, -1, false);

			if (pattern.SpawnDelay > 0f && i < listPos.Count - 1)
			{
				yield return new WaitForSeconds(pattern.SpawnDelay);
			}
		}

		PendingCount--;
	}

	public Enemies_Peach SpawnPeach(SpawnType spawnType, Vector3 TmpSpawnPos, int TmpLevel, float StartDelay, float HideTime, float AppearTime, bool IsHorizontal, int StopIndex, bool IgnoreScoreGold)
	{
		Enemies_Peach TmpAI = GetPooledEnemy();
		if (TmpAI != null)
		{
			TmpAI.IsHorizontal = IsHorizontal;
			TmpAI.Init(spawnType, TmpLevel, TmpSpawnPos, StopIndex);
			TmpAI.SetValuables(StartDelay, HideTime, AppearTime);

			if (IgnoreScoreGold)
			{
				TmpAI.BeIgnoreScoreGold(true, true);
			}
		}
		return TmpAI;
	}

	private Enemies_Peach GetPooledEnemy()
	{
		for (int i = 0; i < listPooledEnemy.Count; i++)
		{
			if (!listPooledEnemy[i].gameObject.activeInHierarchy)
			{
				return listPooledEnemy[i];
			}
		}

		Enemies_Peach temp = Instantiate(GetPrefabPeach(), new Vector3(0, 5000, 0), Quaternion.identity) as Enemies_Peach;
		temp.OffActive();
		listPooledEnemy.Add(temp);

		return temp;
	}
}
