using UnityEngine;

/// <summary>
/// 우주선 웨이브 (시트의 "Ship"): the ships to bring home safely (see ShipPattern, Spawner_Ship).
/// SpawnPos (0..1) places a ship along the top edge; out of that range it is random.
/// </summary>
[System.Serializable]
public class WaveOfShip : WaveBase
{
	public bool			IsPattern;
	public int			PatternIndex;
	public int			SpawnPos		= -1;

	public WaveOfShip()
	{
	}

	public WaveOfShip(WaveOfShip wave)
	{
		CopyBase(wave);
		IsPattern = wave.IsPattern;
		PatternIndex = wave.PatternIndex;
		SpawnPos = wave.SpawnPos;
	}
}
