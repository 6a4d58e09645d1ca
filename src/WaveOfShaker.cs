using UnityEngine;

/// <summary>
/// 쉐이커 아이템 웨이브 (NormalWaveData.LoadWaveOfShaker): a shakerType item coming from
/// direction at a height between MinHeight and MaxHeight; IsFree items cost nothing.
/// </summary>
[System.Serializable]
public class WaveOfShaker : WaveBase
{
	public bool				IsFree;
	public SpawnDirection	direction		= SpawnDirection.Rnd;
	public ShakerType		shakerType		= ShakerType.DamageUP;
	public float			MinHeight		= 0.5f;
	public float			MaxHeight		= 0.8f;

	public WaveOfShaker()
	{
	}
}
