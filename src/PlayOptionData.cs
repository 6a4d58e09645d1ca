/*
 * Serializable group of per-play settings, holding only public fields and no logic of its own.
 */
using UnityEngine;

[System.Serializable]
public class PlayOptionData
{
	public PlayType playType;
	public EarthPosition earthPosition;

	public float OceanHero_EarthMovingSpeed;
	public float OceanHero_EarthEndPos;
	public int SafeReturn_Count;
	public int LimitedChance_Count;
	public int WaveLevel;
	public int PetCount;
	public int ScoreLimit0;
	public int ScoreLimit1;
	public int ScoreLimit2;
	public int ScoreLimit3;
	public int NeedCoin;
}
