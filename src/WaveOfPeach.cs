using UnityEngine;

/// <summary>
/// 복숭아 웨이브 (시트의 "Peach"). Ways and difficulty as the apple wave (see PeachPattern);
/// the peaches of one spawn come SpawnDelay seconds apart in SortType order, and each hides after
/// StartDelay for HideTime seconds and shows again for AppearTime seconds (Enemies_Peach).
/// </summary>
[System.Serializable]
public class WaveOfPeach : WaveBase
{
	public float			RateOfEasy		= 1f;
	public float			RateOfNormal;
	public float			RateOfHard;

	public SpawnType		spawnType		= SpawnType.Normal;
	public float			spawnposX		= 0.5f;
	public float			spawnposY		= 0.5f;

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
		RateOfEasy = wave.RateOfEasy;
		RateOfNormal = wave.RateOfNormal;
		RateOfHard = wave.RateOfHard;
		spawnType = wave.spawnType;
		spawnposX = wave.spawnposX;
		spawnposY = wave.spawnposY;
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
