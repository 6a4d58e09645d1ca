using UnityEngine;

/// <summary>
/// 쉐이커 아이템 웨이브 (NormalWaveData.LoadWaveOfShaker): a shakerType item coming from
/// direction at a height between MinHeight and MaxHeight; IsFree items cost nothing.
/// </summary>
[System.Serializable]
public class WaveOfShaker : WaveBase
{
	public float			RateOfEasy		= 1f;
	public float			RateOfNormal;
	public float			RateOfHard;

	public SpawnType		spawnType		= SpawnType.Normal;
	public float			spawnposX		= 0.5f;
	public float			spawnposY		= 0.5f;

	public bool				IsFree;
	public SpawnDirection	direction		= SpawnDirection.Rnd;
	public ShakerType		shakerType		= ShakerType.DamageUP;
	public float			MinHeight		= 0.5f;
	public float			MaxHeight		= 0.8f;

	public WaveOfShaker()
	{
	}

	public WaveOfShaker(WaveOfShaker wave)
	{
		CopyBase(wave);
		RateOfEasy = wave.RateOfEasy;
		RateOfNormal = wave.RateOfNormal;
		RateOfHard = wave.RateOfHard;
		spawnType = wave.spawnType;
		spawnposX = wave.spawnposX;
		spawnposY = wave.spawnposY;
		IsFree = wave.IsFree;
		direction = wave.direction;
		shakerType = wave.shakerType;
		MinHeight = wave.MinHeight;
		MaxHeight = wave.MaxHeight;
	}
}
