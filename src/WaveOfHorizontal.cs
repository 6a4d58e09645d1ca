using UnityEngine;

/// <summary>
/// 가로로 지나가는 몹 묶음 하나 (SetOfHorizontals.waves 의 원소). After DelayTime, Count
/// enemyType enemies cross the screen from spawnDirection, IntervalTime apart, at one height
/// rolled between MinHeightRate and MaxHeightRate (see HorizontalPattern).
/// </summary>
[System.Serializable]
public class WaveOfHorizontal
{
	public EnemiesType		enemyType		= EnemiesType.Apple;
	public int				Level;
	public int				Count			= 1;
	public float			DelayTime;
	public float			IntervalTime	= 0.5f;
	public SpawnDirection	spawnDirection	= SpawnDirection.Rnd;
	public float			MinHeightRate	= 0.5f;
	public float			MaxHeightRate	= 0.8f;

	public WaveOfHorizontal()
	{
	}

	public WaveOfHorizontal(WaveOfHorizontal wave)
	{
		enemyType = wave.enemyType;
		Level = wave.Level;
		Count = wave.Count;
		DelayTime = wave.DelayTime;
		IntervalTime = wave.IntervalTime;
		spawnDirection = wave.spawnDirection;
		MinHeightRate = wave.MinHeightRate;
		MaxHeightRate = wave.MaxHeightRate;
	}
}
