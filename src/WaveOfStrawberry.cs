using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 딸기 웨이브 (시트의 "Strawberry"). A spawn puts MinCount to MaxCount-1 strawberries (or the
/// layout PatternIndex when IsPattern) on spawnDirection's edge; they follow listPath or a path of
/// difficulty LOD, and a layout group rushes StartingDelayTime after spawning, IntervalTime apart
/// (see StrawberryPattern).
/// </summary>
[System.Serializable]
public class WaveOfStrawberry : WaveBase
{
	public int					MinCount			= 1;
	public int					MaxCount			= 2;
	public SpawnDirection		spawnDirection		= SpawnDirection.Top;
	public float				PosRate				= -1f;
	public LevelOfDifficulty	LOD					= LevelOfDifficulty.Easy;
	public bool					IsPattern;
	public int					PatternIndex		= -1;
	public float				StartingDelayTime	= 1f;
	public float				IntervalTime		= 0.3f;
	public List<Vector2>		listPath			= new List<Vector2>();

	public WaveOfStrawberry()
	{
	}

	public WaveOfStrawberry(WaveOfStrawberry wave)
	{
		CopyBase(wave);
		MinCount = wave.MinCount;
		MaxCount = wave.MaxCount;
		spawnDirection = wave.spawnDirection;
		PosRate = wave.PosRate;
		LOD = wave.LOD;
		IsPattern = wave.IsPattern;
		PatternIndex = wave.PatternIndex;
		StartingDelayTime = wave.StartingDelayTime;
		IntervalTime = wave.IntervalTime;
		listPath = new List<Vector2>(wave.listPath);
	}
}
