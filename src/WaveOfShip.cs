using UnityEngine;

/// <summary>
/// 우주선 웨이브 (시트의 "Ship"): the ships to bring home safely (see ShipPattern, Spawner_Ship).
/// SpawnPos (0..1) places a ship along the top edge; out of that range it is random.
/// </summary>
[System.Serializable]
public class WaveOfShip : WaveBase
{
	public float		RateOfEasy		= 1f;
	public float		RateOfNormal;
	public float		RateOfHard;

	public SpawnType	spawnType		= SpawnType.Normal;
	public float		spawnposX		= 0.5f;
	public float		spawnposY		= 0.5f;

	public bool			IsPattern;
	public int			PatternIndex;
	public int			SpawnPos		= -1;

	public WaveOfShip()
	{
	}

	public WaveOfShip(WaveOfShip wave)
	{
		CopyBase(wave);
		RateOfEasy = wave.RateOfEasy;
		RateOfNormal = wave.RateOfNormal;
		RateOfHard = wave.RateOfHard;
		spawnType = wave.spawnType;
		spawnposX = wave.spawnposX;
		spawnposY = wave.spawnposY;
		IsPattern = wave.IsPattern;
		PatternIndex = wave.PatternIndex;
		SpawnPos = wave.SpawnPos;
	}
}
