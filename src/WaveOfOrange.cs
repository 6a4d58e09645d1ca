using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 오렌지 웨이브 (시트의 "Orange"). A spawn opens a portal on spawnDirection's side and sends a
/// chain of MinCount to MaxCount-1 oranges down a path: listPath (screen rates) when it has points,
/// else a random zigzag (see OrangePattern, OrangePath). PosRate (0..1) pins the portal along the
/// edge; -1 picks it at random.
/// </summary>
[System.Serializable]
public class WaveOfOrange : WaveBase
{
	public int				MinCount		= 3;
	public int				MaxCount		= 4;
	public SpawnDirection	spawnDirection	= SpawnDirection.Top;
	public float			PosRate			= -1f;
	public List<Vector2>	listPath		= new List<Vector2>();

	public WaveOfOrange()
	{
	}

	public WaveOfOrange(WaveOfOrange wave)
	{
		CopyBase(wave);
		MinCount = wave.MinCount;
		MaxCount = wave.MaxCount;
		spawnDirection = wave.spawnDirection;
		PosRate = wave.PosRate;
		listPath = new List<Vector2>(wave.listPath);
	}
}
