using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 드랍쉽 웨이브 (시트의 "DropShip"). MinCount to MaxCount-1 ships come in from the side
/// (spawnDirection) at a height between MinHeightRate and MaxHeightRate, MinTime to MaxTime
/// seconds apart. A ship crosses the screen, turns MinTurn to MaxTurn-1 times and drops
/// enemyType's fruit (level DropEnemyLevel) at each x rate of listSpawnPosXRate; Option1, Option2
/// and listPath go to the dropped fruit as in Spawner_Enemies.SpawnEnemies, PatternIndex picks
/// the drop pattern when IsPattern.
/// </summary>
[System.Serializable]
public class WaveOfDropShip : WaveBase
{
	public EnemiesType		enemyType			= EnemiesType.DropShipApple;

	public int				MinCount			= 1;
	public int				MaxCount			= 2;
	public float			MinTime				= 1f;
	public float			MaxTime				= 2f;

	public int				DropEnemyLevel;
	public SpawnDirection	spawnDirection		= SpawnDirection.Rnd;
	public int				MinTurn;
	public int				MaxTurn				= 1;
	public float			MinHeightRate		= 0.6f;
	public float			MaxHeightRate		= 0.8f;

	public float			Option1;
	public float			Option2;

	public List<float>		listSpawnPosXRate	= new List<float>();
	public bool				IsPattern;
	public int				PatternIndex		= -1;
	public List<Vector2>	listPath			= new List<Vector2>();

	public WaveOfDropShip()
	{
	}

	public WaveOfDropShip(WaveOfDropShip wave)
	{
		CopyBase(wave);
		enemyType = wave.enemyType;
		MinCount = wave.MinCount;
		MaxCount = wave.MaxCount;
		MinTime = wave.MinTime;
		MaxTime = wave.MaxTime;
		DropEnemyLevel = wave.DropEnemyLevel;
		spawnDirection = wave.spawnDirection;
		MinTurn = wave.MinTurn;
		MaxTurn = wave.MaxTurn;
		MinHeightRate = wave.MinHeightRate;
		MaxHeightRate = wave.MaxHeightRate;
		Option1 = wave.Option1;
		Option2 = wave.Option2;
		listSpawnPosXRate = new List<float>(wave.listSpawnPosXRate);
		IsPattern = wave.IsPattern;
		PatternIndex = wave.PatternIndex;
		listPath = new List<Vector2>(wave.listPath);
	}
}
