using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 보스 웨이브 (시트의 "Boss"). The boss enemyType appears at StartTime and runs the spawns
/// (its children waves) as BossBaseAI.InitPattern takes them.
/// </summary>
[System.Serializable]
public class WaveOfBoss : WaveBase
{
	public EnemiesType				enemyType	= EnemiesType.BossApple;
	public List<WaveOfSpawnByBoss>	spawns		= new List<WaveOfSpawnByBoss>();

	public WaveOfBoss()
	{
	}

	public WaveOfBoss(WaveOfBoss wave)
	{
		CopyBase(wave);
		enemyType = wave.enemyType;
		spawns = new List<WaveOfSpawnByBoss>();
		for (int i = 0; i < wave.spawns.Count; i++)
		{
			spawns.Add(new WaveOfSpawnByBoss(wave.spawns[i]));
		}
	}
}
