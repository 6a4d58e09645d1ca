/*
 * Schedules and spawns pineapple enemies using a time-sorted queue and a growable pool. CheckSpawn
 * takes the head entry of listPineapple once Mng_Timer.SpawnerTime reaches it and settles its side
 * and position. It then spawns either a number of single pineapples or a pattern group. In a
 * group, the first member builds a movement path and the others copy it with their offset from
 * that leader. Members of a group share a GroupIndex that increases for each new group.
 * PineapplePattern holds one scheduled entry, filled from a wave with randomized counts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spawner_Pineapple : MonoBehaviour
{
	/// <summary>
	/// Cached prefab, loaded once by GetPrefabPineapple.
	/// </summary>
	private Enemies_Pineapple Pf_AIPineapple;
	/// <summary>
	/// Incremented for every pattern instance, so each group gets a new number; nothing in this
	/// class resets it.
	/// </summary>
	private int GroupIndex;
	public List<Enemies_Pineapple> listPooledEnemy = new List<Enemies_Pineapple>();
	public List<PineapplePattern> listPineapple = new List<PineapplePattern>();

	/// <summary>
	/// Chooses the Normal or Hard prefab by GameManager.MissionLevel (0 means Normal), and only on
	/// the first call.
	/// </summary>
	public Enemies_Pineapple GetPrefabPineapple()
	{
		if (Pf_AIPineapple == null)
		{
			if (GameManager.MissionLevel == 0)
			{
				Pf_AIPineapple = (Enemies_Pineapple)Resources.Load("Prefabs/40_Play/Enemies/Normal/AI_Pineapple", typeof(Enemies_Pineapple));
			}
			else
			{
				Pf_AIPineapple = (Enemies_Pineapple)Resources.Load("Prefabs/40_Play/Enemies/Hard/AI_Pineapple", typeof(Enemies_Pineapple));
			}
		}
		return Pf_AIPineapple;
	}

	/// <summary>
	/// Pre-creates Count inactive pineapples at y 5000. The pool still grows later if they run out.
	/// </summary>
	public void InitPoolList(int Count)
	{
		listPooledEnemy.Clear();
		for (int i = 0; i < Count; i++)
		{
			Enemies_Pineapple tmpEnemy = (Enemies_Pineapple)Instantiate(GetPrefabPineapple(), new Vector3(0f, 5000f, 0f), Quaternion.identity);
			tmpEnemy.OffActive();
			listPooledEnemy.Add(tmpEnemy);
		}
	}
	/// <summary>
	/// Ordered insert; a new entry goes after any entry with an equal time, so CheckSpawn only
	/// reads index 0.
	/// </summary>
	public void AddPineapplePattern(float TmpSpawnTime, WaveOfPineapple wave)
	{
		int Index = listPineapple.Count;
		for (int i = 0; i < listPineapple.Count; i++)
		{
			if (TmpSpawnTime < listPineapple[i].TimeOfSpawn)
			{
				Index = i;
				break;
			}
		}
		listPineapple.Insert(Index, new PineapplePattern(TmpSpawnTime, wave));
	}

	public void AddCurrentTime(float TmpTime)
	{
		for (int i = 0; i < listPineapple.Count; i++)
		{
			listPineapple[i].TimeOfSpawn += TmpTime;
		}
	}

	/// <summary>
	/// The backward walk keeps RemoveAt from skipping entries. Entries at exactly TmpTime stay.
	/// </summary>
	public void ClearSpawnerBeforeCurrentTime(float TmpTime)
	{
		for (int i = listPineapple.Count - 1; i >= 0; i--)
		{
			if (listPineapple[i].TimeOfSpawn < TmpTime)
			{
				listPineapple.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Processes at most one due entry per call and removes it afterwards.
	/// </summary>
	public void CheckSpawn()
	{
		if (listPineapple.Count > 0)
		{
			if (Mng_Timer.SpawnerTime >= listPineapple[0].TimeOfSpawn)
			{
				// An entry whose direction has underlying value 0 gets a random one of Top, Left
				// or Right, since Random.Range(0, 3) yields 0 to 2. The choice is written back
				// into the entry.
				if ((int)(listPineapple[0].spawnDirection) == 0)
				{
					int rnd = Random.Range(0, 3);
					switch (rnd)
					{
						case 0:
							listPineapple[0].spawnDirection = SpawnDirection.Top;
							break;
						case 1:
							listPineapple[0].spawnDirection = SpawnDirection.Left;
							break;
						case 2:
							listPineapple[0].spawnDirection = SpawnDirection.Right;
							break;
					}
				}
				Vector3 SpawnPos = Vector3.zero;
				switch (listPineapple[0].spawnType)
				{
					case SpawnType.Normal:
						// A non-negative PosRate is used as both bounds, which pins the position
						// along that side. A negative one uses default spans instead: 0 to 1 on
						// top, 0.5 to 0.6 on the sides.
						if (listPineapple[0].PosRate >= 0)
						{
							switch (listPineapple[0].spawnDirection)
							{
								case SpawnDirection.Top:
									SpawnPos = Spawner_Enemies.instance.GetRandomSpawnPosAtTopInRect(1.2f, listPineapple[0].PosRate, listPineapple[0].PosRate);
									break;
								case SpawnDirection.Left:
									SpawnPos = Spawner_Enemies.instance.GetRandomSpawnPosAtLeft(1.2f, listPineapple[0].PosRate, listPineapple[0].PosRate);
									break;
								case SpawnDirection.Right:
									SpawnPos = Spawner_Enemies.instance.GetRandomSpawnPosAtRight(1.2f, listPineapple[0].PosRate, listPineapple[0].PosRate);
									break;
							}
						}
						else
						{
							switch (listPineapple[0].spawnDirection)
							{
								case SpawnDirection.Top:
									SpawnPos = Spawner_Enemies.instance.GetRandomSpawnPosAtTopInRect(1.2f, 0.0f, 1f);
									break;
								case SpawnDirection.Left:
									SpawnPos = Spawner_Enemies.instance.GetRandomSpawnPosAtLeft(1.2f, 0.5f, 0.6f);
									break;
								case SpawnDirection.Right:
									SpawnPos = Spawner_Enemies.instance.GetRandomSpawnPosAtRight(1.2f, 0.5f, 0.6f);
									break;
							}
						}
						break;
					case SpawnType.Middle:
						// Converts 0..1 rates to screen-centred pixels; for example, spawnposY
						// 0.25 on a 1920-high screen gives -480.
						SpawnPos.x = (listPineapple[0].spawnposX - 0.5f) * Screen.width;
						SpawnPos.y = (listPineapple[0].spawnposY - 0.5f) * Screen.height;
						break;
				}
				if (!listPineapple[0].IsPattern)
				{
					// Every single pineapple starts at the same SpawnPos and builds its own path
					// with CreatePos.
					for (int i = 0; i < listPineapple[0].EnemyCount; i++)
						SpawnPineapple(listPineapple[0].spawnType, SpawnPos, listPineapple[0].Level, listPineapple[0].MovingCount, listPineapple[0].DelayTime, listPineapple[0].listPath, -1, false);
				}
				else
				{
					string tmpPath = "";
					// A spawn type with underlying value 0 picks the Side or Top folder by
					// direction; any other spawn type uses Middle.
					if ((int)listPineapple[0].spawnType == 0)
					{
						switch (listPineapple[0].spawnDirection)
						{
							case SpawnDirection.Left:
							case SpawnDirection.Right:
								tmpPath = "Prefabs/40_Play/Patterns/Pineapple/Side";
								break;
							case SpawnDirection.Top:
								tmpPath = "Prefabs/40_Play/Patterns/Pineapple/Top";
								break;
						}
					}
					else
					{
						tmpPath = "Prefabs/40_Play/Patterns/Pineapple/Middle";
					}
					object[] TmpLoadObjects = Resources.LoadAll(tmpPath, typeof(Pattern));
					if ((TmpLoadObjects != null) && (TmpLoadObjects.Length > 0))
					{
						int TmpIndex = listPineapple[0].PatternIndex;
						// A negative PatternIndex picks a random asset. An index past the end only
						// logs, and nothing spawns.
						if (TmpIndex < 0)
						{
							TmpIndex = UnityEngine.Random.Range(0, TmpLoadObjects.Length);
						}
						if (TmpIndex < TmpLoadObjects.Length)
						{
							Pattern pattern = (Pattern)TmpLoadObjects[TmpIndex];
							SpawnPineapplePattern(listPineapple[0].spawnType, SpawnPos, listPineapple[0].Level,  listPineapple[0].MovingCount, listPineapple[0].DelayTime, pattern, false, listPineapple[0].listPath, false);
						}
						else
						{
							FADebug.Log("Therer is no Pineapple Pattern");
						}
					}
				}
				listPineapple.RemoveAt(0);
				if (listPineapple.Count == 0)
				{
					listPineapple.Clear();
				}
			}
		}
	}

	/// <summary>
	/// Initialises a pooled pineapple and optionally marks it with BeIgnoreScoreGold. It then
	/// builds the pineapple's own path with CreatePos.
	/// </summary>
	public void SpawnPineapple(SpawnType spawnType, Vector3 TmpPos, int TmpLevel, int MovingCount, float DelayTime, List<Vector2> listPath, int StopIndex, bool IgnoreScoreGold)
	{
		Enemies_Pineapple Obj = GetPooledEnemy();
		if (Obj != null)
		{
			Obj.Init(spawnType, TmpLevel, TmpPos, StopIndex);
			if (IgnoreScoreGold)
			{
				Obj.BeIgnoreScoreGold(true, true);
			}
			Obj.CreatePos(MovingCount, listPath, DelayTime, true);
		}
	}

	public void SpawnPineapplePattern(SpawnType spawnType, Vector3 TmpPos, int TmpLevel, int MovingCount, float DelayTime, Pattern pattern, bool SpawnInScreen, List<Vector2> listPath, bool IgnoreScoreGold)
	{
		StartCoroutine(SpawnPineapplePatternInCoroutine(spawnType, TmpPos, TmpLevel, MovingCount, DelayTime, pattern, SpawnInScreen, listPath, IgnoreScoreGold));
	}

	private IEnumerator SpawnPineapplePatternInCoroutine(SpawnType spawnType, Vector3 TmpPos, int TmpLevel, int MovingCount, float DelayTime, Pattern pattern, bool SpawnInScreen, List<Vector2> listPath, bool IgnoreScoreGold)
	{
		if (pattern != null)
		{
			pattern = (Pattern)Instantiate(pattern, TmpPos, Quaternion.identity);
		}
		if (pattern != null)
		{ 
			GroupIndex++;
			pattern.Init();
			Enemies_Pineapple leaderPineapple = null;
			List<Vector3> listPos = pattern.GetAllSpawnPos(PatternSortType.None);
			// The positions were read before this optional effect wait; the pineapples are placed
			// only after it.
			if (SpawnInScreen)
			{
				Mng_Audios.instance.OneShotAudio("Sounds/40_Play/fruit_apear", true);

				for (int i = 0; i < listPos.Count; i++)
				{
					Mng_Effect.instance.CreateEffectSpawnEnemy(EnemiesType.Pineapple, listPos[i] + Vector3.forward);
				}
				yield return new WaitForSeconds(CVEnemies.EffectSpawnAnimTime);
			}
			for (int i = 0; i < listPos.Count; i++)
			{
				Enemies_Pineapple TmpPineapple = GetPooledEnemy();
				if (TmpPineapple != null)
				{
					TmpPineapple.Init(spawnType, TmpLevel, listPos[i], -1);
					if (IgnoreScoreGold)
					{
						TmpPineapple.BeIgnoreScoreGold(true, true);
					}
					TmpPineapple.SetGroupIndex(GroupIndex);
					// The first member to spawn becomes the leader and builds the path. Each later
					// member copies the leader's MovingPos shifted by the difference between its
					// own transform position and the leader's.
					if (leaderPineapple == null)
					{
						TmpPineapple.CreatePos(MovingCount, listPath, DelayTime, false);
						leaderPineapple = TmpPineapple;
					}
					else
					{
						Vector3 relativePos = TmpPineapple.transform.position - leaderPineapple.transform.position;
						TmpPineapple.CopyMovingPos(leaderPineapple.MovingPos, DelayTime, relativePos);
					}
				}
			}
			// FindNextTargetPos runs on the leader only after every follower has copied its path.
			if (leaderPineapple != null)
			{
				leaderPineapple.FindNextTargetPos();
			}
			Destroy(pattern.gameObject);
		}
	}

	/// <summary>
	/// Returns the first inactive entry, or adds a new inactive instance to the pool when all are
	/// in use.
	/// </summary>
	private Enemies_Pineapple GetPooledEnemy()
	{
		for (int i = 0; i < listPooledEnemy.Count; i++)
		{
			if (!listPooledEnemy[i].gameObject.activeInHierarchy)
			{
				return listPooledEnemy[i];
			}
		}
		Enemies_Pineapple tmpEnemy = (Enemies_Pineapple)Instantiate(GetPrefabPineapple(), new Vector3(0f, 5000f, 0f), Quaternion.identity);
		tmpEnemy.OffActive();
		listPooledEnemy.Add(tmpEnemy);
		return tmpEnemy;
	}
}

/// <summary>
/// One scheduled pineapple entry, marked serializable so lists of it can be stored as
/// Unity-serialized data.
/// </summary>
[System.Serializable]
public class PineapplePattern
{
	public float TimeOfSpawn;
	public int Level;
	public int EnemyCount;
	public int MovingCount;
	public float DelayTime;
	public SpawnDirection spawnDirection;
	public float PosRate;
	public bool IsPattern;
	public int PatternIndex;

	public SpawnType spawnType;
	public float spawnposX = 0.5f;
	public float spawnposY = 0.5f;

	public List<Vector2> listPath = new List<Vector2>();

	public PineapplePattern()
	{

	}

	/// <summary>
	/// Draws EnemyCount and MovingCount with the int Random.Range, whose upper bound is exclusive:
	/// min 2 and max 5 gives 2, 3 or 4. listPath is the wave's list itself, not a copy.
	/// </summary>
	public PineapplePattern(float TmpTimeOfSpawn, WaveOfPineapple wave)
	{
		TimeOfSpawn = TmpTimeOfSpawn;
		Level = wave.Level;
		EnemyCount = UnityEngine.Random.Range(wave.MinEnemyCount, wave.MaxEnemyCount);
		MovingCount = UnityEngine.Random.Range(wave.MinMovingCount, wave.MaxMovingCount);
		DelayTime = UnityEngine.Random.Range(wave.MinDelayTime, wave.MaxDelayTime);
		spawnDirection = wave.spawnDirection;
		PosRate = wave.PosRate;
		IsPattern = wave.IsPattern;
		PatternIndex = wave.PatternIndex;
		listPath = wave.listPath;
		spawnType = wave.spawnType;
		spawnposX = wave.spawnposX;
		spawnposY = wave.spawnposY;
	}

	/// <summary>
	/// Copies every field, but listPath still refers to the source's list, so changing its contents
	/// affects both entries.
	/// </summary>
	public PineapplePattern(PineapplePattern pattern)
	{
		TimeOfSpawn = pattern.TimeOfSpawn;
		Level = pattern.Level;
		EnemyCount = pattern.EnemyCount;
		MovingCount = pattern.MovingCount;
		DelayTime = pattern.DelayTime;
		spawnDirection = pattern.spawnDirection;
		PosRate = pattern.PosRate;
		IsPattern = pattern.IsPattern;
		PatternIndex = pattern.PatternIndex;
		listPath = pattern.listPath;
		spawnType = pattern.spawnType;
		spawnposX = pattern.spawnposX;
		spawnposY = pattern.spawnposY;
	}
}
