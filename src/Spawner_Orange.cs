using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 오렌지 스포너 (Spawner_Enemies.spawnerOrange). Keeps the orange waves in spawn-time order; each
/// due entry opens an OrangePath at the edge, and the path asks SpawnOrange for its oranges one by
/// one. Fever waves give golden oranges.
/// </summary>
public class Spawner_Orange : MonoBehaviour
{
	Enemies_Orange Pf_AIOrange;
	Enemies_Orange Pf_AIGoldenOrange;
	OrangePath Pf_OrangePath;

	public List<Enemies_Orange> listPooledEnemy = new List<Enemies_Orange>();
	public List<OrangePattern> listOrange = new List<OrangePattern>();

	// 경로마다 번호를 붙여서 풀에서 다시 쓰인 오렌지가 예전 경로를 따라가지 않게 한다.
	private int PathIndex = 0;

	public Enemies_Orange GetPrefabOrange()
	{
		if (Pf_AIOrange == null)
		{
			if (GameManager.MissionLevel.Get() == 0)	Pf_AIOrange = Resources.Load("Prefabs/40_Play/Enemies/Normal/AI_Orange", typeof(Enemies_Orange)) as Enemies_Orange;
			else	Pf_AIOrange = Resources.Load("Prefabs/40_Play/Enemies/Hard/AI_Orange", typeof(Enemies_Orange)) as Enemies_Orange;
		}
		return Pf_AIOrange;
	}

	public Enemies_Orange GetPrefabGoldenOrange()
	{
		if (Pf_AIGoldenOrange == null)
		{
			Pf_AIGoldenOrange = Resources.Load("Prefabs/40_Play/Enemies/AI_GoldenOrange", typeof(Enemies_Orange)) as Enemies_Orange;
		}
		return Pf_AIGoldenOrange;
	}

	public OrangePath GetPrefabOrangePath()
	{
		if (Pf_OrangePath == null)
		{
			Pf_OrangePath = Resources.Load("Prefabs/40_Play/Etc/OrangePath", typeof(OrangePath)) as OrangePath;
		}
		return Pf_OrangePath;
	}

	public void AddPattern(float TmpSpawnTime, WaveOfOrange wave)
	{
		int InsertIndex = listOrange.Count;
		for (int i = 0; i < listOrange.Count; i++)
		{
			if (TmpSpawnTime < listOrange[i].TimeOfSpawn)
			{
				InsertIndex = i;
				break;
			}
		}
		listOrange.Insert(InsertIndex, new OrangePattern(TmpSpawnTime, wave));
	}

	public void AddCurrentTime(float TmpTime)
	{
		for (int i = 0; i < listOrange.Count; i++)
		{
			listOrange[i].TimeOfSpawn += TmpTime;
		}
	}

	public void ClearSpawnerBeforeCurrentTime(float TmpTime)
	{
		for (int i = listOrange.Count - 1; i >= 0; i--)
		{
			if (listOrange[i].TimeOfSpawn < TmpTime)	listOrange.RemoveAt(i);
		}
	}

	/// <summary>
	/// At most the head entry per call, like the other spawners.
	/// </summary>
	public void CheckSpawn()
	{
		if (listOrange.Count > 0 && Mng_Timer.SpawnerTime >= listOrange[0].TimeOfSpawn)
		{
			OrangePattern TmpPattern = listOrange[0];
			listOrange.RemoveAt(0);

			SpawnOrangePath(GetStartPos(TmpPattern), TmpPattern.Level, TmpPattern.Count, TmpPattern.listPath, true, false);
		}
	}

	/// <summary>
	/// Where the chain comes in: Normal spawns just outside the edge of spawnDirection (a random
	/// side for Rnd or None) at PosRate along it, or a random place when PosRate is negative;
	/// Middle spawns at spawnposX, spawnposY of the screen.
	/// </summary>
	private Vector3 GetStartPos(OrangePattern pattern)
	{
		Vector3 TmpPos = Vector3.zero;

		if (pattern.spawnType == SpawnType.Middle)
		{
			TmpPos.x = (pattern.spawnposX - 0.5f) * Screen.width;
			TmpPos.y = (pattern.spawnposY - 0.5f) * Screen.height;
			return TmpPos;
		}

		SpawnDirection TmpDirection = pattern.spawnDirection;
		if (TmpDirection != SpawnDirection.Top && TmpDirection != SpawnDirection.Left && TmpDirection != SpawnDirection.Right)
		{
			switch (Random.Range(0, 3))
			{
				case 0: TmpDirection = SpawnDirection.Top; break;
				case 1: TmpDirection = SpawnDirection.Left; break;
				case 2: TmpDirection = SpawnDirection.Right; break;
			}
		}

		switch (TmpDirection)
		{
			case SpawnDirection.Top:
				if (pattern.PosRate >= 0)	TmpPos = Spawner_Enemies.instance.GetRandomSpawnPosAtTopInRect(1.1f, pattern.PosRate, pattern.PosRate);
				else	TmpPos = Spawner_Enemies.instance.GetRandomSpawnPosAtTopInRect(1.1f, 0.1f, 0.9f);
				break;
			case SpawnDirection.Left:
				if (pattern.PosRate >= 0)	TmpPos = Spawner_Enemies.instance.GetRandomSpawnPosAtLeft(1.1f, pattern.PosRate, pattern.PosRate);
				else	TmpPos = Spawner_Enemies.instance.GetRandomSpawnPosAtLeft(1.1f, 0.6f, 0.85f);
				break;
			case SpawnDirection.Right:
				if (pattern.PosRate >= 0)	TmpPos = Spawner_Enemies.instance.GetRandomSpawnPosAtRight(1.1f, pattern.PosRate, pattern.PosRate);
				else	TmpPos = Spawner_Enemies.instance.GetRandomSpawnPosAtRight(1.1f, 0.6f, 0.85f);
				break;
		}

		return TmpPos;
	}

	/// <summary>
	/// Opens a chain of Count oranges (at least two) at StartPos, following listPath (screen rates)
	/// when it has points, else a zigzag down to the earth.
	/// </summary>
	public OrangePath SpawnOrangePath(Vector3 StartPos, int TmpLevel, int Count, List<Vector2> listPath, bool ShowPortal, bool IgnoreScoreGold)
	{
		OrangePath Pf_Path = GetPrefabOrangePath();
		if (Pf_Path == null)
		{
			FADebug.Log("There is no OrangePath");
			return null;
		}

		OrangePath TmpPath = Instantiate(Pf_Path, Vector3.zero, Quaternion.identity) as OrangePath;

		// The path needs a point for the start, one for each targeted point or zigzag step, and
		// the end on the earth.
		int NeedPoints = CVEnemies.OrangePath_MaxHeightCount;
		if (listPath != null && listPath.Count + 2 > NeedPoints)
		{
			NeedPoints = listPath.Count + 2;
		}
		while (TmpPath.Path.Spline.m_points.Count < NeedPoints)
		{
			TmpPath.Path.Spline.m_points.Add(new BezierSpline.ControlPoint());
		}

		PathIndex++;
		TmpPath.Init(StartPos, TmpLevel, Count, IgnoreScoreGold, PathIndex);

		if (listPath != null && listPath.Count > 0)
		{
			TmpPath.CreatePathByTargeting(listPath, ShowPortal);
		}
		else
		{
			TmpPath.CreatePath(StartPos.y, ShowPortal);
		}

		return TmpPath;
	}

	/// <summary>
	/// One orange of a chain at TmpPos; OrangePath moves it. Fever oranges are golden and new.
	/// </summary>
	public Enemies_Orange SpawnOrange(int TmpLevel, Vector3 TmpPos, bool IgnoreScoreGold)
	{
		Enemies_Orange TmpAI = null;
		if (Mng_Wave.waveType != WaveCategory.Fever)
		{
			TmpAI = GetPooledEnemy();
		}
		else
		{
			TmpAI = Instantiate(GetPrefabGoldenOrange(), new Vector3(0, 5000, 0), Quaternion.identity) as Enemies_Orange;
		}

		if (TmpAI != null)
		{
			TmpAI.Init(SpawnType.Normal, TmpLevel, TmpPos, -1);

			if (IgnoreScoreGold)
			{
				TmpAI.BeIgnoreScoreGold(true, true);
			}
		}
		return TmpAI;
	}

	private Enemies_Orange GetPooledEnemy()
	{
		for (int i = 0; i < listPooledEnemy.Count; i++)
		{
			if (!listPooledEnemy[i].gameObject.activeInHierarchy)
			{
				return listPooledEnemy[i];
			}
		}

		Enemies_Orange temp = Instantiate(GetPrefabOrange(), new Vector3(0, 5000, 0), Quaternion.identity) as Enemies_Orange;
		temp.OffActive();
		listPooledEnemy.Add(temp);

		return temp;
	}
}
