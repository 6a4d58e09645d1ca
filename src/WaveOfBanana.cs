using UnityEngine;

/// <summary>
/// 바나나 웨이브 (시트의 "Banana"). A spawn drops MinCount to MaxCount-1 bananas at random top
/// positions, or one banana at SpawnPos (0..1) when SpawnPos is not negative.
/// </summary>
[System.Serializable]
public class WaveOfBanana : WaveBase
{
	public int			MinCount		= 1;
	public int			MaxCount		= 2;
	public float		SpawnPos		= -1f;

	public WaveOfBanana()
	{
	}

	public WaveOfBanana(WaveOfBanana wave)
	{
		CopyBase(wave);
		MinCount = wave.MinCount;
		MaxCount = wave.MaxCount;
		SpawnPos = wave.SpawnPos;
	}
}
