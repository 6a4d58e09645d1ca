using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 적 스포너 허브 (scene 3). Holds the spawner of each enemy kind, the life bar prefabs, the item
/// icon slots and the dropped seeds, and answers the spawn positions the spawners and enemies ask
/// for. Positions are world units with the screen centre at (0, 0): a rate of 0..1 across the
/// screen maps to (rate - 0.5) * Screen.width (or height), and a distance rate of 1 is the screen
/// edge (1.2 is a fifth of half the screen outside it).
/// </summary>
public class Spawner_Enemies : MonoBehaviour
{
	private static Spawner_Enemies s_Instance = null;

	public static Spawner_Enemies instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Spawner_Enemies)) as Spawner_Enemies;
			}
			return s_Instance;
		}
	}

	public Spawner_Apple		spawnerApple;
	public Spawner_Pear			spawnerPear;
	public Spawner_Orange		spawnerOrange;
	public Spawner_Strawberry	spawnerStrawberry;
	public Spawner_Pineapple	spawnerPineapple;
	public Spawner_Watermelon	spawnerWatermelon;
	public Spawner_Peach		spawnerPeach;
	public Spawner_Banana		spawnerBanana;
	public Spawner_Kiwano		spawnerKiwano;
	public Spawner_StarFruit	spawnerStarFruit;
	public Spawner_Ship			spawnerShip;
	public Spawner_Rock			spawnerRock;
	public Spawner_Horizontal	spawnerHorizontal;

	// 체력 바 (일반, 드랍쉽, 보스)
	public UIProgressBar		Prg_EnemyEnemies;
	public UIProgressBar		Prg_EnemyDropShip;
	public UIProgressBar		Prg_EnemyBoss;

	// 쉐이커 아이템 아이콘 자리
	public Transform[]			Tf_ItemIconPos;

	// 보스가 마지막으로 죽을 때의 체력 비율 (다시 나오는 보스는 이 체력으로 시작, 0 이면 가득)
	public float				LastBossHealthRate = 0f;
	// 스폰이 끝난 시간 (Mng_Timer.OnStopSpawner 이후 골드 계산용)
	public float				StopSpawnerTime = 0f;
	// 골드 부스트: 스테이지 골드에 더해지는 비율
	public float				BonusGoldRateByAbilities = 0f;

	private int					StopIndexCount = 0;

	private EatingItem			Pf_EatingItem;
	public List<EatingItem>		listPooledItem = new List<EatingItem>();

	#region Gold

	/// <summary>
	/// A gold boost item adds a tenth of the stage's gold per point: 1 for the normal boost
	/// (+10%), 4 for the special one (+40%).
	/// </summary>
	public void AddBonusGoldRate(int TmpRate)
	{
		BonusGoldRateByAbilities += TmpRate * 0.1f;
	}

	#endregion

	#region Spawn position

	/// <summary>
	/// Just above the top edge, at TmpPercent (0..1) of the screen width.
	/// </summary>
	public Vector3 GetSpawnPosAtTopWithPercent(float TmpPercent)
	{
		return new Vector3((TmpPercent - 0.5f) * Screen.width, Screen.height * 0.5f * 1.1f, 0f);
	}

	public Vector3 GetRandomSpawnPosAtTop()
	{
		return GetSpawnPosAtTopWithPercent(Random.Range(0.05f, 0.95f));
	}

	/// <summary>
	/// HeightRate times half the screen height up, at a width rate between MinRate and MaxRate.
	/// </summary>
	public Vector3 GetRandomSpawnPosAtTopInRect(float HeightRate, float MinRate, float MaxRate)
	{
		return new Vector3((Random.Range(MinRate, MaxRate) - 0.5f) * Screen.width, Screen.height * 0.5f * HeightRate, 0f);
	}

	public Vector3 GetRandomSpawnPosAtBottomInRect(float HeightRate, float MinRate, float MaxRate)
	{
		return new Vector3((Random.Range(MinRate, MaxRate) - 0.5f) * Screen.width, -Screen.height * 0.5f * HeightRate, 0f);
	}

	/// <summary>
	/// WidthRate times half the screen width to the left, at a height rate between MinHeightRate
	/// and MaxHeightRate (0 bottom, 1 top).
	/// </summary>
	public Vector3 GetRandomSpawnPosAtLeft(float WidthRate, float MinHeightRate, float MaxHeightRate)
	{
		return new Vector3(-Screen.width * 0.5f * WidthRate, (Random.Range(MinHeightRate, MaxHeightRate) - 0.5f) * Screen.height, 0f);
	}

	public Vector3 GetRandomSpawnPosAtRight(float WidthRate, float MinHeightRate, float MaxHeightRate)
	{
		return new Vector3(Screen.width * 0.5f * WidthRate, (Random.Range(MinHeightRate, MaxHeightRate) - 0.5f) * Screen.height, 0f);
	}

	public Vector3 GetRandomSpawnPosAtLeftOrRight(float WidthRate, float MinHeightRate, float MaxHeightRate)
	{
		if (Random.Range(0f, 1f) < 0.5f)
		{
			return GetRandomSpawnPosAtLeft(WidthRate, MinHeightRate, MaxHeightRate);
		}

		return GetRandomSpawnPosAtRight(WidthRate, MinHeightRate, MaxHeightRate);
	}

	/// <summary>
	/// A side spawn for things that cross the screen: Left or Right as asked, any other direction
	/// picks a side at random.
	/// </summary>
	public Vector3 GetHorizontalRandomSpawnPos(SpawnDirection direction, float WidthRate, float MinHeightRate, float MaxHeightRate)
	{
		switch (direction)
		{
			case SpawnDirection.Left:
				return GetRandomSpawnPosAtLeft(WidthRate, MinHeightRate, MaxHeightRate);
			case SpawnDirection.Right:
				return GetRandomSpawnPosAtRight(WidthRate, MinHeightRate, MaxHeightRate);
		}

		return GetRandomSpawnPosAtLeftOrRight(WidthRate, MinHeightRate, MaxHeightRate);
	}

	/// <summary>
	/// A point inside the screen: x between XMin and XMax, y between YMin and YMax (rates 0..1).
	/// </summary>
	public Vector3 GetRandomPosInScreen(float XMin, float XMax, float YMin, float YMax)
	{
		return new Vector3((Random.Range(XMin, XMax) - 0.5f) * Screen.width, (Random.Range(YMin, YMax) - 0.5f) * Screen.height, 0f);
	}

	/// <summary>
	/// The next hop of a pineapple: a little lower than TmpPos (and inside the screen, below the
	/// top tenth) and sideways within the screen, but never lower than a tenth of the screen below
	/// the centre, so the last hop still leaves room before the earth.
	/// </summary>
	public Vector3 GetPineappleNextPos(Vector3 TmpPos)
	{
		Vector3 NextPos = TmpPos;

		if (NextPos.y > Screen.height * 0.4f)
		{
			NextPos.y = Screen.height * 0.4f;
		}

		NextPos.y -= Random.Range(0.05f, 0.15f) * Screen.height;
		if (NextPos.y < -Screen.height * 0.1f)
		{
			NextPos.y = -Screen.height * 0.1f;
		}

		NextPos.x = Mathf.Clamp(TmpPos.x + Random.Range(-0.25f, 0.25f) * Screen.width, -Screen.width * 0.4f, Screen.width * 0.4f);

		return NextPos;
	}

	#endregion

	#region Spawn

	/// <summary>
	/// A new id for a group of enemies held still together (EnemiesBaseAI.StopIndex); the holder
	/// sets the members back to -1 to let them go.
	/// </summary>
	public int GetStopIndexCount()
	{
		StopIndexCount++;
		return StopIndexCount;
	}

	/// <summary>
	/// One enemy of enemyType appearing where it stands (a boss's child, a drop ship's load).
	/// Option1 and Option2 are what that kind needs: the apple class, the pineapple's hops and
	/// rest time, the orange chain's length; LOD and listPath give a strawberry's or pineapple's
	/// path.
	/// </summary>
	public void SpawnEnemies(EnemiesType enemyType, int Level, Vector3 SpawnPos, float Option1, float Option2, LevelOfDifficulty LOD, List<Vector2> listPath, int StopIndex)
	{
		SpawnEnemyOfType(enemyType, SpawnType.Middle, Level, SpawnPos, Option1, Option2, LOD, listPath, false, StopIndex);
	}

	/// <summary>
	/// One enemy of enemyType walking in (Normal) or appearing (Middle) at SpawnPos; IsHorizontal
	/// makes it cross the screen instead of heading for the earth, where that kind can.
	/// </summary>
	public void SpawnEnemy(EnemiesType enemyType, SpawnType spawnType, int Level, Vector3 SpawnPos, bool IsHorizontal)
	{
		SpawnEnemyOfType(enemyType, spawnType, Level, SpawnPos, 0f, 0f, LevelOfDifficulty.Easy, null, IsHorizontal, -1);
	}

	private void SpawnEnemyOfType(EnemiesType enemyType, SpawnType spawnType, int Level, Vector3 SpawnPos, float Option1, float Option2, LevelOfDifficulty LOD, List<Vector2> listPath, bool IsHorizontal, int StopIndex)
	{
		SpawnPos.z = 0f;

		switch (enemyType)
		{
			case EnemiesType.Apple:
			case EnemiesType.GoldenApple:
				if (spawnerApple != null) spawnerApple.SpawnApple(spawnType, SpawnPos, Level, (int)Option1, IsHorizontal, StopIndex, false);
				break;
			case EnemiesType.AppleHard:
				if (spawnerApple != null) spawnerApple.SpawnApple(spawnType, SpawnPos, Level, 1, IsHorizontal, StopIndex, false);
				break;
			case EnemiesType.Pear:
				if (spawnerPear != null) spawnerPear.SpawnPear(spawnType, SpawnPos, Level, StopIndex, false);
				break;
			case EnemiesType.Orange:
			case EnemiesType.GoldenOrange:
				if (spawnerOrange != null) spawnerOrange.SpawnOrangePath(SpawnPos, Level, (int)Option1, listPath, true, false);
				break;
			case EnemiesType.Strawberry:
			case EnemiesType.GoldenStrawberry:
				if (spawnerStrawberry != null) spawnerStrawberry.SpawnStrawberry(spawnType, SpawnPos, Level, LOD, listPath, IsHorizontal, StopIndex, false);
				break;
			case EnemiesType.Pineapple:
			case EnemiesType.GoldenPineapple:
				if (spawnerPineapple != null) spawnerPineapple.SpawnPineapple(spawnType, SpawnPos, Level, (int)Option1, Option2, listPath, StopIndex, false);
				break;
			case EnemiesType.Watermelon:
			case EnemiesType.GoldenWatermelon:
				if (spawnerWatermelon != null) spawnerWatermelon.SpawnWatermelon(spawnType, SpawnPos, Level, IsHorizontal, StopIndex, false);
				break;
			case EnemiesType.Peach:
				// A peach outside a peach wave hides and shows with the wave's default times.
				WaveOfPeach TmpPeachWave = new WaveOfPeach();
				if (spawnerPeach != null) spawnerPeach.SpawnPeach(spawnType, SpawnPos, Level, TmpPeachWave.StartDelay, TmpPeachWave.HideTime, TmpPeachWave.AppearTime, IsHorizontal, StopIndex, false);
				break;
			case EnemiesType.Banana:
				if (spawnerBanana != null) spawnerBanana.SpawnBanana(SpawnPos, Level);
				break;
			case EnemiesType.Kiwano:
				if (spawnerKiwano != null) spawnerKiwano.SpawnKiwano(SpawnPos, Level);
				break;
			case EnemiesType.StarFruit:
				if (spawnerStarFruit != null) spawnerStarFruit.SpawnStarFruit(SpawnPos, Level);
				break;
			case EnemiesType.Rock:
				if (spawnerRock != null) spawnerRock.SpawnRock(SpawnPos, Level);
				break;
			default:
				FADebug.Log("Spawner_Enemies: no spawner for " + enemyType.ToString());
				break;
		}
	}

	/// <summary>
	/// A drop ship of enemyType entering at SpawnPos, set up from its wave: turns, the x rates where
	/// it drops, and what it drops (see Enemies_DropShip).
	/// </summary>
	public Enemies_DropShip SpawnDropShip(EnemiesType enemyType, int Level, Vector3 SpawnPos, WaveOfDropShip wave)
	{
		string TmpPath = "Prefabs/40_Play/Enemies/Normal/AI_";
		if (GameManager.MissionLevel.get() != 0)
		{
			TmpPath = "Prefabs/40_Play/Enemies/Hard/AI_";
		}
		TmpPath = Mng_Text.CombineString(TmpPath, enemyType.ToString());

		Enemies_DropShip Pf_DropShip = Resources.Load(TmpPath, typeof(Enemies_DropShip)) as Enemies_DropShip;
		if (Pf_DropShip == null)
		{
			FADebug.Log("There is no DropShip : " + TmpPath);
			return null;
		}

		Enemies_DropShip TmpShip = Instantiate(Pf_DropShip, SpawnPos, Quaternion.identity) as Enemies_DropShip;
		TmpShip.enemyType = enemyType;
		TmpShip.Turn = Random.Range(wave.MinTurn, wave.MaxTurn);
		TmpShip.Option1 = wave.Option1;
		TmpShip.Option2 = wave.Option2;
		TmpShip.DropLevel = wave.DropEnemyLevel;
		TmpShip.IsPattern = wave.IsPattern;
		TmpShip.PatternIndex = wave.PatternIndex;
		TmpShip.listPath = new List<Vector2>(wave.listPath);
		if (TmpShip.listSpawnPosXRate == null)
		{
			TmpShip.listSpawnPosXRate = new List<float>();
		}
		TmpShip.CopyListSpawnPosXRate(wave.listSpawnPosXRate);
		TmpShip.Init(SpawnType.Normal, Level, SpawnPos, -1);

		return TmpShip;
	}

	public void SpawnBlackHole(Vector3 SpawnPos)
	{
		Object Pf_BlackHole = Resources.Load("Prefabs/40_Play/Etc/BlackHole", typeof(BlackHall));
		if (Pf_BlackHole != null)
		{
			Instantiate(Pf_BlackHole, SpawnPos, Quaternion.identity);
		}
	}

	/// <summary>
	/// Takes every enemy off the screen. ByAttack kills them as a hit would (score, gold, drops);
	/// otherwise they just vanish. Golden fruit stay unless IncludeGoldenFruit, and bosses always
	/// stay. Orange chains still to come are closed as well.
	/// </summary>
	public void KillAllEnemies(bool ByAttack, bool IncludeGoldenFruit)
	{
		EnemiesBaseAI[] Enemies = FindObjectsOfType(typeof(EnemiesBaseAI)) as EnemiesBaseAI[];
		if (Enemies != null)
		{
			for (int i = 0; i < Enemies.Length; i++)
			{
				EnemiesBaseAI TmpEnemy = Enemies[i];
				if (TmpEnemy == null || TmpEnemy.Dead)
					continue;

				if (TmpEnemy.getCategory() == EnemyCategory.Boss)
					continue;

				if (TmpEnemy.IsGoldenFruit() && !IncludeGoldenFruit)
					continue;

				if (ByAttack)
				{
					TmpEnemy.OnDamage(TmpEnemy.TotalLife * 10f + 1f, TmpEnemy.transform.position, Quaternion.identity, true, false);
				}
				else
				{
					TmpEnemy.BeIgnoreScoreGold(true, true);
					TmpEnemy.Die(0f);
				}
			}
		}

		OrangePath[] Paths = FindObjectsOfType(typeof(OrangePath)) as OrangePath[];
		if (Paths != null)
		{
			for (int i = 0; i < Paths.Length; i++)
			{
				if (Paths[i] != null && (IncludeGoldenFruit || !Paths[i].GoldenFruit))
				{
					Paths[i].Die();
				}
			}
		}
	}

	#endregion

	#region Eating items

	private EatingItem GetPrefabEatingItem()
	{
		if (Pf_EatingItem == null)
		{
			Pf_EatingItem = Resources.Load("Prefabs/40_Play/Etc/EatingItem", typeof(EatingItem)) as EatingItem;
		}
		return Pf_EatingItem;
	}

	// 씨앗은 먹으면 풀로 돌아간다 (EatingItem.OffActive).
	private EatingItem GetPooledItem()
	{
		for (int i = 0; i < listPooledItem.Count; i++)
		{
			if (listPooledItem[i] != null && !listPooledItem[i].gameObject.activeInHierarchy)
			{
				return listPooledItem[i];
			}
		}

		EatingItem TmpItem = Instantiate(GetPrefabEatingItem(), new Vector3(0f, 5000f, 0f), Quaternion.identity) as EatingItem;
		if (TmpItem != null)
		{
			TmpItem.OffActive();
			listPooledItem.Add(TmpItem);
		}
		return TmpItem;
	}

	public void SpawnSeed(EatingItemType itemType, Vector3 SpawnPos)
	{
		EatingItem TmpItem = GetPooledItem();
		if (TmpItem != null)
		{
			TmpItem.InitSeed(itemType, SpawnPos);
		}
	}

	/// <summary>
	/// A random box (a star fruit's drop); boxes are destroyed when eaten, so they are not pooled.
	/// </summary>
	public void SpawnRandomItem(EatingItemType itemType, Vector3 SpawnPos)
	{
		EatingItem TmpItem = Instantiate(GetPrefabEatingItem(), SpawnPos, Quaternion.identity) as EatingItem;
		if (TmpItem != null)
		{
			TmpItem.InitSeed(itemType, SpawnPos);
		}
	}

	/// <summary>
	/// Count seeds thrown from a killed enemy after DelayTime (halfway through its death), from where
	/// it is then. The seed's look follows the enemy: normal, drop ship or boss.
	/// </summary>
	public void DropEatingItems(int Count, EnemyCategory category, Transform Tf_Enemy, float DelayTime)
	{
		StartCoroutine(DropEatingItemsInCoroutine(Count, category, Tf_Enemy, Tf_Enemy.position, DelayTime));
	}

	public void DropEatingItems(int Count, EnemyCategory category, Vector3 SpawnPos)
	{
		EatingItemType TmpType = GetSeedType(category);
		for (int i = 0; i < Count; i++)
		{
			SpawnSeed(TmpType, SpawnPos);
		}
	}

	IEnumerator DropEatingItemsInCoroutine(int Count, EnemyCategory category, Transform Tf_Enemy, Vector3 SpawnPos, float DelayTime)
	{
		if (DelayTime > 0f)
		{
			yield return new WaitForSeconds(DelayTime);
		}

		if (Tf_Enemy != null)
		{
			SpawnPos = Tf_Enemy.position;
		}

		DropEatingItems(Count, category, SpawnPos);
	}

	private EatingItemType GetSeedType(EnemyCategory category)
	{
		switch (category)
		{
			case EnemyCategory.DropShip:
				return EatingItemType.Seed1;
			case EnemyCategory.Boss:
				return EatingItemType.Seed2;
		}
		return EatingItemType.Seed0;
	}

	#endregion
}
