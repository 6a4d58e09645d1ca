using UnityEngine;

/// <summary>
/// 키와노 웨이브 (시트의 "Kiwano"). A spawn puts MinCount to MaxCount-1 kiwanos on screen one
/// after another, or the layout Index of the difficulty folder when IsPattern (see KiwanoPattern).
/// </summary>
[System.Serializable]
public class WaveOfKiwano : WaveBase
{
	public bool			IsPattern;
	public int			Index			= -1;
	public int			MinCount		= 1;
	public int			MaxCount		= 2;
	public int			WaitingTime;

	public WaveOfKiwano()
	{
	}

	public WaveOfKiwano(WaveOfKiwano wave)
	{
		CopyBase(wave);
		IsPattern = wave.IsPattern;
		Index = wave.Index;
		MinCount = wave.MinCount;
		MaxCount = wave.MaxCount;
		WaitingTime = wave.WaitingTime;
	}
}
