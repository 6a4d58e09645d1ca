using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 파인애플 웨이브 (시트의 "Pineapple"). A spawn puts MinEnemyCount to MaxEnemyCount-1
/// pineapples (or the layout PatternIndex when IsPattern) on spawnDirection's edge; each hops
/// MinMovingCount to MaxMovingCount-1 times along listPath or random points, resting MinDelayTime
/// to MaxDelayTime seconds (see PineapplePattern).
/// </summary>
[System.Serializable]
public class WaveOfPineapple : WaveBase
{
	public int				MinEnemyCount	= 1;
	public int				MaxEnemyCount	= 2;
	public int				MinMovingCount	= 3;
	public int				MaxMovingCount	= 5;
	public float			MinDelayTime	= 0.5f;
	public float			MaxDelayTime	= 1f;
	public SpawnDirection	spawnDirection	= SpawnDirection.Top;
	public float			PosRate			= -1f;
	public bool				IsPattern;
	public int				PatternIndex	= -1;
	public List<Vector2>	listPath		= new List<Vector2>();

	public WaveOfPineapple()
	{
	}

	public WaveOfPineapple(WaveOfPineapple wave)
	{
		CopyBase(wave);
		MinEnemyCount = wave.MinEnemyCount;
		MaxEnemyCount = wave.MaxEnemyCount;
		MinMovingCount = wave.MinMovingCount;
		MaxMovingCount = wave.MaxMovingCount;
		MinDelayTime = wave.MinDelayTime;
		MaxDelayTime = wave.MaxDelayTime;
		spawnDirection = wave.spawnDirection;
		PosRate = wave.PosRate;
		IsPattern = wave.IsPattern;
		PatternIndex = wave.PatternIndex;
		listPath = new List<Vector2>(wave.listPath);
	}
}
