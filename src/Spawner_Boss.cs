using UnityEngine;

/// <summary>
/// 보스 위치. Bosses walk about the upper half of the screen (Boss_* pick a new target when they
/// leave it).
/// </summary>
public static class Spawner_Boss
{
	/// <summary>
	/// The next point a boss walks to: a random point of the upper half, kept a little inside the
	/// screen, at least MinDistance (base screen units) from where the boss is, if ten tries find
	/// one. The bigger bosses keep further from the sides.
	/// </summary>
	public static Vector3 GetBossPos(Vector3 CurrentPos, EnemiesType enemyType, float MinDistance)
	{
		float WidthRate = 0.35f;
		switch (enemyType)
		{
			case EnemiesType.BossWatermelon:
			case EnemiesType.BossAppleHard:
				WidthRate = 0.25f;
				break;
		}

		Vector3 TmpPos = CurrentPos;
		for (int i = 0; i < 10; i++)
		{
			TmpPos = new Vector3(Random.Range(-WidthRate, WidthRate) * Screen.width, Random.Range(0.1f, 0.35f) * Screen.height, CurrentPos.z);

			if (Vector3.Distance(TmpPos, CurrentPos) >= MinDistance * Mng_Resolution.ScreenRate)
				break;
		}

		return TmpPos;
	}
}
