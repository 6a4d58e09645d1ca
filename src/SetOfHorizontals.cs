using UnityEngine;

/// <summary>
/// 가로 웨이브 (시트의 "Horizontal"): at each spawn every entry of waves starts at once.
/// </summary>
[System.Serializable]
public class SetOfHorizontals : WaveBase
{
	public WaveOfHorizontal[]	waves	= new WaveOfHorizontal[0];

	public SetOfHorizontals()
	{
	}

	public SetOfHorizontals(SetOfHorizontals wave)
	{
		CopyBase(wave);
		waves = new WaveOfHorizontal[wave.waves.Length];
		for (int i = 0; i < wave.waves.Length; i++)
		{
			waves[i] = new WaveOfHorizontal(wave.waves[i]);
		}
	}
}
