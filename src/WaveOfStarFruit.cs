using UnityEngine;

/// <summary>
/// 스타프루트 웨이브 (시트의 "StarFruit", 개수는 "MaxCount"). A spawn sends Count star fruits from
/// the sides one after another (see StarFruitPattern); killing one drops a random box.
/// </summary>
[System.Serializable]
public class WaveOfStarFruit : WaveBase
{
	public float		RateOfEasy		= 1f;
	public float		RateOfNormal;
	public float		RateOfHard;

	public SpawnType	spawnType		= SpawnType.Normal;
	public float		spawnposX		= 0.5f;
	public float		spawnposY		= 0.5f;

	public int			Count			= 1;
	public int			WaitingTime;

	public WaveOfStarFruit()
	{
	}

	public WaveOfStarFruit(WaveOfStarFruit wave)
	{
		CopyBase(wave);
		RateOfEasy = wave.RateOfEasy;
		RateOfNormal = wave.RateOfNormal;
		RateOfHard = wave.RateOfHard;
		spawnType = wave.spawnType;
		spawnposX = wave.spawnposX;
		spawnposY = wave.spawnposY;
		Count = wave.Count;
		WaitingTime = wave.WaitingTime;
	}
}
