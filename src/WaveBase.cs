using UnityEngine;

/// <summary>
/// 스테이지 시트의 웨이브 한 줄에 공통으로 들어가는 값.
/// A wave runs from StartTime for LastTime seconds (a negative LastTime lasts to the end of the
/// stage) and tries a spawn every MinIntervalTime to MaxIntervalTime seconds; each try spawns with
/// the chance RateOfSpawn (0..1). Times are seconds of Mng_Timer.SpawnerTime.
/// </summary>
[System.Serializable]
public class WaveBase
{
	public string	WaveName			= string.Empty;		// 에디터에서 보이는 이름
	public int		RandomSpawn;							// 0보다 크면 패턴 대신 하나씩 랜덤 위치에 스폰
	public float	RateOfSpawn			= 1f;				// 스폰 확률 (0~1)
	public bool		RandomStartTime;						// 첫 스폰을 첫 간격 안에서 랜덤하게 늦춤
	public float	PreventOverlap;							// 같은 종류의 스폰끼리 최소 간격 (초)
	public float	StartTime;								// 웨이브 시작 시간
	public float	LastTime			= 10f;				// 웨이브 지속 시간 (음수면 스테이지 끝까지)
	public float	MinIntervalTime		= 1f;				// 스폰 간격 최소값
	public float	MaxIntervalTime		= 2f;				// 스폰 간격 최대값
	public int		Level;									// 몹 레벨 (시트 레벨)

	public float		RateOfEasy			= 1f;			// 난이도 확률 (Hard 는 나머지)
	public float		RateOfNormal;
	public float		RateOfHard;

	public SpawnType	spawnType			= SpawnType.Normal;
	public float		spawnposX			= 0.5f;			// Middle 스폰 위치 (0~1)
	public float		spawnposY			= 0.5f;

	public WaveBase()
	{
	}

	protected void CopyBase(WaveBase wave)
	{
		WaveName = wave.WaveName;
		RandomSpawn = wave.RandomSpawn;
		RateOfSpawn = wave.RateOfSpawn;
		RandomStartTime = wave.RandomStartTime;
		PreventOverlap = wave.PreventOverlap;
		StartTime = wave.StartTime;
		LastTime = wave.LastTime;
		MinIntervalTime = wave.MinIntervalTime;
		MaxIntervalTime = wave.MaxIntervalTime;
		Level = wave.Level;
		RateOfEasy = wave.RateOfEasy;
		RateOfNormal = wave.RateOfNormal;
		RateOfHard = wave.RateOfHard;
		spawnType = wave.spawnType;
		spawnposX = wave.spawnposX;
		spawnposY = wave.spawnposY;
	}
}
