using UnityEngine;

/// <summary>
/// 바나나 웨이브 (시트의 "Banana"). A spawn drops MinCount to MaxCount-1 bananas at random top
/// positions, or one banana at SpawnPos (0..1) when SpawnPos is not negative.
/// </summary>
[System.Serializable]
public class WaveOfBanana : WaveBase
{
	public float		RateOfEasy		= 1f;
	public float		RateOfNormal;
	public float		RateOfHard;

	public SpawnType	spawnType		= SpawnType.Normal;
	public float		spawnposX		= 0.5f;
	public float		spawnposY		= 0.5f;

	public int			MinCount		= 1;
	public int			MaxCount		= 2;
	public float		SpawnPos		= -1f;

	public WaveOfBanana()
	{
	}

	public WaveOfBanana(WaveOfBanana wave)
	{
		CopyBase(wave);
		RateOfEasy = wave.RateOfEasy;
		RateOfNormal = wave.RateOfNormal;
		RateOfHard = wave.RateOfHard;
		spawnType = wave.spawnType;
		spawnposX = wave.spawnposX;
		spawnposY = wave.spawnposY;
		MinCount = wave.MinCount;
		MaxCount = wave.MaxCount;
		SpawnPos = wave.SpawnPos;
	}
}
