using UnityEngine;

/// <summary>
/// 스타프루트 웨이브 (시트의 "StarFruit", 개수는 "MaxCount"). A spawn sends Count star fruits from
/// the sides one after another (see StarFruitPattern); killing one drops a random box.
/// </summary>
[System.Serializable]
public class WaveOfStarFruit : WaveBase
{
	public int			Count			= 1;
	public int			WaitingTime;

	public WaveOfStarFruit()
	{
	}

	public WaveOfStarFruit(WaveOfStarFruit wave)
	{
		CopyBase(wave);
		Count = wave.Count;
		WaitingTime = wave.WaitingTime;
	}
}
