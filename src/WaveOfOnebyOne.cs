using UnityEngine;

/// <summary>
/// 하나씩 나오는 웨이브 (시트의 "OnebyOne"). A spawn puts MinCount to MaxCount-1 enemyType
/// enemies one by one at random points of the screen area XMin..XMax, YMin..YMax (rates 0..1),
/// MinTime to MaxTime seconds apart.
/// </summary>
[System.Serializable]
public class WaveOfOnebyOne : WaveBase
{
	public EnemiesType	enemyType	= EnemiesType.Apple;

	public int			MinCount	= 1;
	public int			MaxCount	= 2;
	public float		MinTime		= 0.3f;
	public float		MaxTime		= 0.3f;
	public float		SpawnPos	= -1f;

	public float		XMin		= 0.1f;
	public float		XMax		= 0.9f;
	public float		YMin		= 0.45f;
	public float		YMax		= 0.85f;

	public WaveOfOnebyOne()
	{
		spawnType = SpawnType.Middle;
	}

	public WaveOfOnebyOne(WaveOfOnebyOne wave)
	{
		CopyBase(wave);
		enemyType = wave.enemyType;
		MinCount = wave.MinCount;
		MaxCount = wave.MaxCount;
		MinTime = wave.MinTime;
		MaxTime = wave.MaxTime;
		SpawnPos = wave.SpawnPos;
		XMin = wave.XMin;
		XMax = wave.XMax;
		YMin = wave.YMin;
		YMax = wave.YMax;
	}
}
