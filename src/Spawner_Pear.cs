/*
 * Schedules and spawns pear enemies. Wave entries sit in listPear, sorted by spawn time.
 * CheckSpawn is called repeatedly and compares the head entry with Mng_Timer.SpawnerTime. Once
 * that entry is due, ReserveSpawnPear turns it into enemies in one of four ways: a loaded pattern,
 * a crowd layout, a centred line, or a coroutine that drops pears one at a time at random, spaced
 * points. Every enemy comes from a pool that grows on demand, so InitPoolList only pre-warms it.
 * AddCurrentTime and ClearSpawnerBeforeCurrentTime shift or prune the scheduled times.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spawner_Pear : MonoBehaviour
{
	/// <summary>
	/// Cached prefab; it is filled on the first GetPrefabPear call and reused afterwards.
	/// </summary>
	private Enemies_Pear Pf_AIPear;
	public List<Enemies_Pear> listPooledEnemy = new List<Enemies_Pear>();
	public List<AppleWatermelonPattern> listPear = new List<AppleWatermelonPattern>();

	/// <summary>
	/// Chooses the Normal or Hard prefab folder from GameManager.MissionLevel, where 0 means Normal
	/// and any other value Hard. The choice is made only on the first call; later changes of
	/// MissionLevel do not replace the cached prefab.
	/// </summary>
	public Enemies_Pear GetPrefabPear()
	{
		if (Pf_AIPear == null)
		{
			if (GameManager.MissionLevel == 0)
			{
				Pf_AIPear = (Enemies_Pear)Resources.Load("Prefabs/40_Play/Enemies/Normal/AI_Pear", typeof(Enemies_Pear));
			}
			else
			{
				Pf_AIPear = (Enemies_Pear)Resources.Load("Prefabs/40_Play/Enemies/Hard/AI_Pear", typeof(Enemies_Pear));
			}
		}
		return Pf_AIPear;
	}

	/// <summary>
	/// Drops references to any earlier pool entries and creates Count inactive pears parked at y
	/// 5000. With Count 0 the pool starts empty and GetPooledEnemy fills it later.
	/// </summary>
	public void InitPoolList(int Count)
	{
		listPooledEnemy.Clear();
		for (int i = 0; i < Count; i++)
		{
			Enemies_Pear tmpEnemy = (Enemies_Pear)Instantiate(GetPrefabPear(), new Vector3(0f, 5000f, 0f), Quaternion.identity);
			tmpEnemy.OffActive();
			listPooledEnemy.Add(tmpEnemy);
		}
	}

	/// <summary>
	/// Inserts in time order so CheckSpawn only has to read index 0. The strict &lt; places a new
	/// entry after any entries with the same time: inserting 3 into times 1, 3, 3, 5 gives index 3,
	/// just before 5.
	/// </summary>
	public void AddPattern(float TmpSpawnTime, WaveOfAppleWatermelon wave)
	{
		int Index = listPear.Count;
		for (int i = 0; i < listPear.Count; i++)
		{
			if (TmpSpawnTime < listPear[i].TimeOfSpawn)
			{
				Index = i;
				break;
			}
		}
		listPear.Insert(Index, new AppleWatermelonPattern(TmpSpawnTime, wave));
	}

	/// <summary>
	/// Same ordered insert as the overload above, but it stores the given pattern object itself.
	/// </summary>
	public void AddPattern(AppleWatermelonPattern pattern)
	{
		int Index = listPear.Count;
		for (int i = 0; i < listPear.Count; i++)
		{
			if (pattern.TimeOfSpawn < listPear[i].TimeOfSpawn)
			{
				Index = i;
				break;
			}
		}
		listPear.Insert(Index, pattern);
	}

	/// <summary>
	/// Shifts every scheduled time by TmpTime, so an entry at 2 becomes 12 with TmpTime 10. This
	/// lets a wave defined from zero start after the current timer value.
	/// </summary>
	public void AddCurrentTime(float TmpTime)
	{
		for (int i = 0; i < listPear.Count; i++)
		{
			listPear[i].TimeOfSpawn += TmpTime;
		}
	}

	/// <summary>
	/// Walks backward so RemoveAt does not shift entries that have not been visited yet. Entries
	/// exactly at TmpTime are kept.
	/// </summary>
	public void ClearSpawnerBeforeCurrentTime(float TmpTime)
	{
		for (int i = listPear.Count - 1; i >= 0; i--)
		{
			if (listPear[i].TimeOfSpawn < TmpTime)
			{
				listPear.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Handles at most one due entry per call, even when several are overdue. The rest follow on
	/// later calls because the list stays sorted.
	/// </summary>
	public void CheckSpawn()
	{
		if (listPear.Count > 0)
		{
			if (Mng_Timer.SpawnerTime >= listPear[0].TimeOfSpawn)
			{
				ReserveSpawnPear();
			}
		}
	}

	/// <summary>
	/// Builds the spawn from the head entry and then removes that entry, whether or not anything
	/// spawned.
	/// </summary>
	private void ReserveSpawnPear()
	{
		int tmpPatternIndex = listPear[0].patternIndex;
		Vector3 SpawnPos = Vector3.zero;
		float tmpPosX = listPear[0].SpawnPos;
		switch (listPear[0].spawnType)
		{
			case SpawnType.Normal:
			{
				// An out-of-range rate becomes a random horizontal position. This also changes
				// tmpPosX for the Special line further down.
				if (tmpPosX < 0.0f || tmpPosX > 1.0f)
				{
					tmpPosX = UnityEngine.Random.Range(0.0f, 1.0f);
				}
				SpawnPos = Spawner_Enemies.instance.GetSpawnPosAtTopWithPercent(tmpPosX);
				break;
			}
			case SpawnType.Middle:
				// Maps 0..1 rates to screen-centred pixels: spawnposX 0.75 on a 1080-wide screen
				// gives 270.
				SpawnPos.x = (listPear[0].spawnposX - 0.5f) * Screen.width;
				SpawnPos.y = (listPear[0].spawnposY - 0.5f) * Screen.height;
				break;
		}
		switch (listPear[0].wayOfSpawn)
		{
			case WayOfSpawn.Pattern:
			{
				string tmpPath = "Prefabs/40_Play/Patterns/Apple/";
				Pattern tmpPattern = null;
				// A negative index picks a random pattern from the whole difficulty folder.
				// Otherwise the index is appended as the asset name inside that folder.
				if (tmpPatternIndex < 0)
				{
					switch (listPear[0].levelOfDifficulty)
					{
						case LevelOfDifficulty.Easy:
							tmpPath = Mng_Text.CombineString(tmpPath, "Easy");
							break;
						case LevelOfDifficulty.Normal:
							tmpPath = Mng_Text.CombineString(tmpPath, "Normal");
							break;
						case LevelOfDifficulty.Hard:
							tmpPath = Mng_Text.CombineString(tmpPath, "Hard");
							break;
					}
					object[] TmpLoadObjects = Resources.LoadAll(tmpPath, typeof(Pattern));
					// LoadAll gives an empty array when the folder holds no Pattern assets. That
					// leaves tmpPattern null, and nothing spawns.
					if ((TmpLoadObjects != null) && (TmpLoadObjects.Length > 0))
					{
						tmpPattern = (Pattern)TmpLoadObjects[Random.Range(0, TmpLoadObjects.Length)];
					}
					else
					{
						FADebug.Log("There is no Pear Pattern");
					}
				}
				else
				{
					switch (listPear[0].levelOfDifficulty)
					{
						case LevelOfDifficulty.Easy:
							tmpPath = Mng_Text.CombineString(tmpPath, "Easy/", tmpPatternIndex.ToString());
							break;
						case LevelOfDifficulty.Normal:
							tmpPath = Mng_Text.CombineString(tmpPath, "Normal/", tmpPatternIndex.ToString());
							break;
						case LevelOfDifficulty.Hard:
							tmpPath = Mng_Text.CombineString(tmpPath, "Hard/", tmpPatternIndex.ToString());
							break;
					}
					try
					{
						// Resources.Load returns null for a missing asset, so an unknown index
						// also ends with nothing spawned.
						tmpPattern = (Pattern)Resources.Load(tmpPath, typeof(Pattern));
					}
					catch
					{
						FADebug.Log("Pear IndexOfPattern Is Fuck !");
					}
				}
				if (tmpPattern != null)
				{
					// With RandomSpawn set, the pattern only supplies a count. A copy is made
					// off-screen, its number of positions becomes the number of pears dropped one
					// by one in the shared OneByOne area, and the copy is destroyed.
					if (listPear[0].RandomSpawn > 0)
					{
						// Apear one by one as random
						if (tmpPattern != null)
						{
							tmpPattern = (Pattern)Instantiate(tmpPattern, new Vector3(0.0f, 5000.0f, 0.0f), Quaternion.identity);
						}
						List<Vector3> listSpawnPos = tmpPattern.GetAllSpawnPos(PatternSortType.None);
						int MaxCount = listSpawnPos.Count;
						StartCoroutine(TimeAttackOfEnemies(listPear[0].spawnType, MaxCount, CVEnemies.OneByOne_SpawnArea[0], CVEnemies.OneByOne_SpawnArea[1], CVEnemies.OneByOne_SpawnArea[2], CVEnemies.OneByOne_SpawnArea[3], CVEnemies.OneByOne_SpawnDelay, listPear[0].Level));
						Destroy(tmpPattern.gameObject);
					}
					else
					{
						// The loaded pattern asset is passed as it is; SpawnPearPatternInCoroutine
						// makes its own instance at SpawnPos.
						SpawnPattern(listPear[0].spawnType, SpawnPos, listPear[0].Level, tmpPattern, false, false);
					}
				}
				break;
			}
			case WayOfSpawn.Crowd:
			{
				string tmpPath = "Prefabs/40_Play/Crowd/";
				Pattern tmpPattern = null;
				if (tmpPatternIndex < 0)
				{
					switch (listPear[0].levelOfDifficulty)
					{
						case LevelOfDifficulty.Easy:
							tmpPath = Mng_Text.CombineString(tmpPath, "Easy");
							break;
						case LevelOfDifficulty.Normal:
							tmpPath = Mng_Text.CombineString(tmpPath, "Normal");
							break;
						case LevelOfDifficulty.Hard:
							tmpPath = Mng_Text.CombineString(tmpPath, "Hard");
							break;
					}
					object[] TmpLoadObjects = Resources.LoadAll(tmpPath, typeof(Pattern));
					if ((TmpLoadObjects != null) && (TmpLoadObjects.Length > 0))
					{
						tmpPattern = (Pattern)TmpLoadObjects[Random.Range(0, TmpLoadObjects.Length)];
					}
					else
					{
						FADebug.Log("There is no Pear Crowd");
					}
				}
				else
				{
					switch (listPear[0].levelOfDifficulty)
					{
						case LevelOfDifficulty.Easy:
							tmpPath = Mng_Text.CombineString(tmpPath, "Easy/", tmpPatternIndex.ToString());
							break;
						case LevelOfDifficulty.Normal:
							tmpPath = Mng_Text.CombineString(tmpPath, "Normal/", tmpPatternIndex.ToString());
							break;
						case LevelOfDifficulty.Hard:
							tmpPath = Mng_Text.CombineString(tmpPath, "Hard/", tmpPatternIndex.ToString());
							break;
					}
					try
					{
						tmpPattern = (Pattern)Resources.Load(tmpPath, typeof(Pattern));
					}
					catch
					{
						FADebug.Log("Pear IndexOfCrowd Is Fuck !");
					}
				}
				// The instance is placed at SpawnPos so its spawn points come out around that
				// position. It is destroyed once every point has a pear.
				if (tmpPattern != null)
				{
					tmpPattern = (Pattern)Instantiate(tmpPattern, SpawnPos, Quaternion.identity);
				}
				if (tmpPattern != null)
				{
					tmpPattern.Init();
					List<Vector3> listSpawnPos = tmpPattern.GetAllSpawnPos(PatternSortType.None);
					for (int i = 0; i < listSpawnPos.Count; i++)
						SpawnPear(listPear[0].spawnType, listSpawnPos[i], listPear[0].Level, -1, false);
					Destroy(tmpPattern.gameObject);
				}
				break;
			}
			case WayOfSpawn.Special:
			{
				#region spawn in line
				// For Special, patternIndex is the number of pears in the line. A value of 0 or
				// less falls back to 3, 5 or 7 by difficulty.
				int SpawnCount = tmpPatternIndex;
				if (SpawnCount <= 0)
				{
					switch (listPear[0].levelOfDifficulty)
					{
						case LevelOfDifficulty.Easy:
							SpawnCount = 3;
							break;
						case LevelOfDifficulty.Normal:
							SpawnCount = 5;
							break;
						case LevelOfDifficulty.Hard:
							SpawnCount = 7;
							break;
					}
				}
				int TmpSpawnCount = SpawnCount;
				float tmpInterval = 0.15f;

				// Centres the line on tmpPosX with 0.15 spacing. Five pears from 0.5 start at 0.5
				// - 0.3 = 0.2, giving 0.2, 0.35, 0.5, 0.65, 0.8. Four pears start at 0.5 - 0.075 -
				// 0.15 = 0.275, giving 0.275, 0.425, 0.575, 0.725.
				if (TmpSpawnCount % 2 != 0)
				{
					tmpPosX += -tmpInterval * ((TmpSpawnCount - 1) * 0.5f);
				}
				else
				{
					tmpPosX += -tmpInterval * 0.5f - tmpInterval * (((TmpSpawnCount - 2) * 0.5f));
				}

				for (int i = 0; i < TmpSpawnCount; i++)
				{
					SpawnPear(listPear[0].spawnType, Spawner_Enemies.instance.GetSpawnPosAtTopWithPercent(tmpPosX), listPear[0].Level, -1, false);
					tmpPosX += tmpInterval;
				}

				#endregion
				break;
			}
			case WayOfSpawn.OnebyOne:
			{
				// For OneByOne, patternIndex is the count, and the entry's own area and interval
				// are used.
				StartCoroutine(TimeAttackOfEnemies(listPear[0].spawnType, tmpPatternIndex, listPear[0].XMin, listPear[0].XMax, listPear[0].YMin, listPear[0].YMax, listPear[0].IntervalTime, listPear[0].Level));
				break;
			}
		}
		// Coroutines started above already received their arguments, so removing the head here
		// does not affect them.
		if (listPear.Count > 0)
		{
			listPear.RemoveAt(0);
		}
		// clear spawner
		CheckSpawnFinish();
	}

	/// <summary>
	/// Setting IgnoreScoreGold picks the variant that shows a spawn effect first and marks each
	/// enemy with BeIgnoreScoreGold.
	/// </summary>
	public void StartTimeAttackOfEnemies(SpawnType spawnType, int MaxCnt, float XMin, float XMax, float YMin, float YMax, float WaitingTime, int TmpLevel, bool IgnoreScoreGold)
	{
		if (!IgnoreScoreGold)
		{
			StartCoroutine(TimeAttackOfEnemies(spawnType, MaxCnt, XMin, XMax, YMin, YMax, WaitingTime, TmpLevel));
		}
		else
		{
			StartCoroutine(TimeAttackOfEnemiesIgnoreScoreGold(spawnType, MaxCnt, XMin, XMax, YMin, YMax, WaitingTime, TmpLevel));
		}
	}

	// 적들을 랜덤한 위치에서 시간에 따라 출발
	private IEnumerator TimeAttackOfEnemies(SpawnType spawnType, int MaxCnt, float XMin, float XMax, float YMin, float YMax, float WaitingTime, int TmpLevel)
	{
		int Cnt = 0;
		List<Transform> listSpawnPos = new List<Transform>();
		while (Cnt < MaxCnt)
		{
			Vector3 SpawnPos = Vector3.zero;
			bool Escape = true;
			int LoopCnt = 0;
			while (true)
			{
				Escape = true;
				SpawnPos = Spawner_Enemies.instance.GetRandomPosInScreen(XMin, XMax, YMin, YMax);
				for (int i = 0; i < listSpawnPos.Count; i++)
				{
					// Compares against each pear's current transform position, so spacing follows
					// pears that have moved since spawning. Pears back in the pool are inactive
					// and no longer count.
					if ((listSpawnPos[i] != null && listSpawnPos[i].gameObject.activeInHierarchy) &&
						(Vector3.Distance(SpawnPos, listSpawnPos[i].position) < CVEnemies.OneByOneMinObjectDistance * Mng_Resolution.ScreenRate))
					{
						Escape = false;
						break;
					}
				}
				LoopCnt++;
				if (Escape)
				{
					break;
				}
				if (LoopCnt >= 10)
				{
					break;
				}
			}
			if (Escape)
			{
				Transform TmpTf = SpawnPear(spawnType, SpawnPos, TmpLevel, -1, false).transform;
				listSpawnPos.Add(TmpTf);
			}
			Cnt++;
			if (WaitingTime > 0.0f)
			{
				yield return new WaitForSeconds(WaitingTime);
			}
		}
	}

	// 적들을 랜덤한 위치에서 시간에 따라 출발
	private IEnumerator TimeAttackOfEnemiesIgnoreScoreGold(SpawnType spawnType, int MaxCnt, float XMin, float XMax, float YMin, float YMax, float WaitingTime, int TmpLevel)
	{
		int Cnt = 0;
		List<Vector3> listSpawnPos = new List<Vector3>();
		while (Cnt < MaxCnt)
		{
			Vector3 SpawnPos = Vector3.zero;
			bool Escape = true;
			int LoopCnt = 0;
			while (true)
			{
				Escape = true;
				SpawnPos = Spawner_Enemies.instance.GetRandomPosInScreen(XMin, XMax, YMin, YMax);
				for (int i = 0; i < listSpawnPos.Count; i++)
				{
					if (Vector3.Distance(SpawnPos, listSpawnPos[i]) < CVEnemies.OneByOneMinObjectDistance * Mng_Resolution.ScreenRate)
					{
						Escape = false;
						break;
					}
				}
				LoopCnt++;
				if (Escape)
				{
					break;
				}
				if (LoopCnt >= 10)
				{
					break;
				}
			}
			if (Escape)
			{
				StartCoroutine(SpawnPearWithEffect(spawnType, SpawnPos, TmpLevel, -1));
				listSpawnPos.Add(SpawnPos);
			}
			Cnt++;
			if (WaitingTime > 0.0f)
			{
				yield return new WaitForSeconds(WaitingTime);
			}
		}
	}

	/// <summary>
	/// Plays the appear sound and effect, waits EffectSpawnAnimTime, then spawns the pear with
	/// IgnoreScoreGold set.
	/// </summary>
	private IEnumerator SpawnPearWithEffect(SpawnType spawnType, Vector3 SpawnPos, int TmpLevel, int StopIndex)
	{
		Mng_Audios.instance.OneShotAudio("Sounds/40_Play/fruit_apear", true);

		Mng_Effect.instance.CreateEffectSpawnEnemy(EnemiesType.Pear, SpawnPos + Vector3.forward);
		yield return new WaitForSeconds(CVEnemies.EffectSpawnAnimTime);
		SpawnPear(spawnType, SpawnPos, TmpLevel, StopIndex, true);
	}

	/// <summary>
	/// GetPooledEnemy grows the pool instead of failing, so callers use the returned pear directly.
	/// </summary>
	public Enemies_Pear SpawnPear(SpawnType spawnType, Vector3 TmpSpawnPos, int TmpLevel, int StopIndex, bool IgnoreScoreGold)
	{
		Enemies_Pear Obj = GetPooledEnemy();
		if (Obj != null)
		{
			Obj.Init(spawnType, TmpLevel, TmpSpawnPos, StopIndex);
			if (IgnoreScoreGold)
			{
				Obj.BeIgnoreScoreGold(true, true);
			}
		}
		return Obj;
	}

	public void SpawnPattern(SpawnType spawnType, Vector3 TmpPos, int TmpLevel, Pattern pattern, bool SpawnInScreen, bool IgnoreScoreGold)
	{
		StartCoroutine(SpawnPearPatternInCoroutine(spawnType, TmpPos, TmpLevel, pattern, SpawnInScreen, IgnoreScoreGold));
	}

	/// <summary>
	/// Positions are read from the instance before the optional effect wait, and the pears spawn
	/// only after it. The instance is destroyed at the end.
	/// </summary>
	private IEnumerator SpawnPearPatternInCoroutine(SpawnType spawnType, Vector3 TmpPos, int TmpLevel, Pattern pattern, bool SpawnInScreen, bool IgnoreScoreGold)
	{
		if (pattern != null)
		{
			pattern = (Pattern)Instantiate(pattern, TmpPos, Quaternion.identity);
		}
		if (pattern != null)
		{
			pattern.Init();
			List<Vector3> listPos = pattern.GetAllSpawnPos(PatternSortType.None);
			if (SpawnInScreen)
			{
				Mng_Audios.instance.OneShotAudio("Sounds/40_Play/fruit_apear", true);

				for (int i = 0; i < listPos.Count; i++)
				{
					Mng_Effect.instance.CreateEffectSpawnEnemy(EnemiesType.Strawberry, listPos[i] + Vector3.forward);
				}
				yield return new WaitForSeconds(CVEnemies.EffectSpawnAnimTime);
			}
			for (int i = 0; i < listPos.Count; i++)
			{
				SpawnPear(spawnType, listPos[i], TmpLevel, -1, IgnoreScoreGold);
			}
			Destroy(pattern.gameObject);
		}
	}

	private void CheckSpawnFinish()
	{
		if (listPear.Count == 0)
		{
			listPear.Clear();
		}
	}

	/// <summary>
	/// Returns the first pool entry whose object is inactive in the hierarchy. When all are in use,
	/// it creates, deactivates and adds a new one, so the pool only grows.
	/// </summary>
	private Enemies_Pear GetPooledEnemy()
	{
		for (int i = 0; i < listPooledEnemy.Count; i++)
		{
			if (!listPooledEnemy[i].gameObject.activeInHierarchy)
			{
				return listPooledEnemy[i];
			}
		}
		Enemies_Pear tmpEnemy = (Enemies_Pear)Instantiate(GetPrefabPear(), new Vector3(0f, 5000f, 0f), Quaternion.identity);
		tmpEnemy.OffActive();
		listPooledEnemy.Add(tmpEnemy);
		return tmpEnemy;
	}
}
