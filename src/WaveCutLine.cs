using UnityEngine;

/// <summary>
/// 웨이브 연출 타이밍 (시트의 "WaveCutLine"): the spawner time at which a new part of the stage
/// begins. Mng_Wave counts the parts in Mng_Wave.WaveLevel and measures the current one for
/// Mng_Timer.GetWaveProgressRate.
/// </summary>
[System.Serializable]
public class WaveCutLine
{
	public float	StartTime;
}
