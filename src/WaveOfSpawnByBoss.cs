using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 보스가 소환하는 웨이브 하나 (WaveOfBoss.spawns). At SpawnTime seconds after the boss starts
/// (BossBaseAI.CopyToPattern) the boss stops for StartTimeDelay, spawns, and stays still for
/// EndTimeDelay. With IsPattern it drops the layout PatternIndex of its fruit; otherwise each of
/// patterns spawns one child (level Level) around the boss after its WaitingTime. Option1,
/// Option2, LOD and listPath go to the children as in Spawner_Enemies.SpawnEnemies; the
/// SpawnPosRate_* area is where a pear boss's children appear one by one.
/// </summary>
[System.Serializable]
public class WaveOfSpawnByBoss
{
	public float					SpawnTime;
	public int						Level;
	public float					StartTimeDelay		= 0.5f;
	public float					EndTimeDelay		= 0.5f;
	public float					Option1;
	public float					Option2;

	public float					SpawnPosRate_Left	= 0.1f;
	public float					SpawnPosRate_Right	= 0.9f;
	public float					SpawnPosRate_Top	= 0.85f;
	public float					SpawnPosRate_Bottom	= 0.45f;

	public LevelOfDifficulty		LOD					= LevelOfDifficulty.Easy;
	public bool						IsPattern;
	public int						PatternIndex;
	public List<Vector2>			listPath			= new List<Vector2>();
	public List<PatternOfBossChild>	patterns			= new List<PatternOfBossChild>();

	public WaveOfSpawnByBoss()
	{
	}

	public WaveOfSpawnByBoss(WaveOfSpawnByBoss wave)
	{
		SpawnTime = wave.SpawnTime;
		Level = wave.Level;
		StartTimeDelay = wave.StartTimeDelay;
		EndTimeDelay = wave.EndTimeDelay;
		Option1 = wave.Option1;
		Option2 = wave.Option2;
		SpawnPosRate_Left = wave.SpawnPosRate_Left;
		SpawnPosRate_Right = wave.SpawnPosRate_Right;
		SpawnPosRate_Top = wave.SpawnPosRate_Top;
		SpawnPosRate_Bottom = wave.SpawnPosRate_Bottom;
		LOD = wave.LOD;
		IsPattern = wave.IsPattern;
		PatternIndex = wave.PatternIndex;
		listPath = new List<Vector2>(wave.listPath);
		patterns = new List<PatternOfBossChild>();
		for (int i = 0; i < wave.patterns.Count; i++)
		{
			patterns.Add(new PatternOfBossChild(wave.patterns[i]));
		}
	}
}
