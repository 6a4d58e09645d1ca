using UnityEngine;

/// <summary>
/// 복숭아 웨이브 (시트의 "Peach"). Ways and difficulty as the apple wave (see PeachPattern);
/// the peaches of one spawn come SpawnDelay seconds apart in SortType order, and each hides after
/// StartDelay for HideTime seconds and shows again for AppearTime seconds (Enemies_Peach).
/// </summary>
[System.Serializable]
public class WaveOfPeach : WaveBase
{
	public float			RateOfPattern;
	public float			RateOfSpecial	= 1f;
	public float			RateOfCrowd;

	public int				Index			= -1;
	public float			SpawnPos		= -1f;

	public float			SpawnDelay;
	public float			StartDelay		= 1f;
	public float			HideTime		= 1f;
	public float			AppearTime		= 2f;
	public PatternSortType	SortType		= PatternSortType.None;

	public WaveOfPeach()
	{
	}

	public WaveOfPeach(WaveOfPeach wave)
	{
		CopyBase(wave);
		RateOfPattern = wave.RateOfPattern;
		RateOfSpecial = wave.RateOfSpecial;
		RateOfCrowd = wave.RateOfCrowd;
		Index = wave.Index;
		SpawnPos = wave.SpawnPos;
		SpawnDelay = wave.SpawnDelay;
		StartDelay = wave.StartDelay;
		HideTime = wave.HideTime;
		AppearTime = wave.AppearTime;
		SortType = wave.SortType;
	}
}
