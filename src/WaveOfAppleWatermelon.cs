using UnityEngine;

/// <summary>
/// 사과, 수박 웨이브 (시트의 "Apple", "Watermelon").
/// Each spawn picks a way (Pattern, Special or Crowd by RateOfPattern and RateOfSpecial, Crowd takes
/// the rest) and a difficulty (RateOfEasy, RateOfNormal, Hard the rest); see AppleWatermelonPattern.
/// </summary>
[System.Serializable]
public class WaveOfAppleWatermelon : WaveBase
{
	public float		RateOfPattern;
	public float		RateOfSpecial	= 1f;
	public float		RateOfCrowd;

	public int			Index			= -1;		// 패턴 번호, Special 이면 개수 (0 이하: 난이도별 3, 5, 7)
	public float		SpawnPos		= -1f;		// 위쪽 스폰 위치 (0~1, 음수면 랜덤)
	public int			enemyClass;					// 사과 종류 (0: 일반, 1: 큰 사과)

	public WaveOfAppleWatermelon()
	{
	}

	public WaveOfAppleWatermelon(WaveOfAppleWatermelon wave)
	{
		CopyBase(wave);
		RateOfPattern = wave.RateOfPattern;
		RateOfSpecial = wave.RateOfSpecial;
		RateOfCrowd = wave.RateOfCrowd;
		Index = wave.Index;
		SpawnPos = wave.SpawnPos;
		enemyClass = wave.enemyClass;
	}
}
