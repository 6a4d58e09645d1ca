using UnityEngine;

/// <summary>
/// 보스 주변에 나오는 몹 하나의 위치. Circle: Distance units from the boss at Angle degrees
/// (0 straight up, clockwise). Grid: SpawnPos units from the boss. The child appears WaitingTime
/// seconds into the spawn (BossBaseAI).
/// </summary>
[System.Serializable]
public class PatternOfBossChild
{
	public BossChildSpawnType	bosschildSpawnType	= BossChildSpawnType.Circle;
	public Vector2				SpawnPos			= Vector2.zero;
	public float				Angle;
	public float				Distance			= 150f;
	public float				WaitingTime;

	public PatternOfBossChild()
	{
	}

	public PatternOfBossChild(PatternOfBossChild pattern)
	{
		bosschildSpawnType = pattern.bosschildSpawnType;
		SpawnPos = pattern.SpawnPos;
		Angle = pattern.Angle;
		Distance = pattern.Distance;
		WaitingTime = pattern.WaitingTime;
	}
}
