using UnityEngine;

/// <summary>
/// Life, speed, damage and score of the enemies by level (CVEnemiesLevel). Each kind has a base
/// at level 0; life and damage grow by a few percent a level, speed slowly, and hard mode
/// (mission level above 0) is tougher and pays more. Damage is what an enemy takes off the earth
/// shield or a ship when it reaches them, as a share of a level-1 shield (CVEarthShield gives 1);
/// speed is in screen units a second on the base screen.
/// </summary>
public static class CVEnemiesAbilities
{
	const float LifeGrowth		= 1.035f;	// per level
	const float DamageGrowth	= 1.04f;
	const float SpeedGrowth		= 0.005f;
	const float MaxSpeedRate	= 1.5f;
	const float ScoreGrowth		= 0.05f;

	const float HardLifeRate	= 1.2f;
	const float HardDamageRate	= 1.2f;
	const float HardScoreRate	= 1.5f;

	public static float GetEnemyLife(int MissionLevel, EnemiesType enemyType, int Level)
	{
		float life = GetBase(enemyType)[0] * Mathf.Pow(LifeGrowth, ClampLevel(Level));
		if (MissionLevel > 0)
		{
			life *= HardLifeRate;
		}
		return life;
	}

	public static float GetEnemySpeed(int MissionLevel, EnemiesType enemyType, int Level)
	{
		float rate = Mathf.Min(1f + SpeedGrowth * ClampLevel(Level), MaxSpeedRate);
		return GetBase(enemyType)[1] * rate;
	}

	public static float GetEnemyDamage(int MissionLevel, EnemiesType enemyType, int Level)
	{
		float damage = GetBase(enemyType)[2] / 100f * Mathf.Pow(DamageGrowth, ClampLevel(Level));
		if (MissionLevel > 0)
		{
			damage *= HardDamageRate;
		}
		return damage;
	}

	public static int GetEnemyScore(int MissionLevel, EnemiesType enemyType, int Level)
	{
		float score = GetBase(enemyType)[3] * (1f + ScoreGrowth * ClampLevel(Level));
		if (MissionLevel > 0)
		{
			score *= HardScoreRate;
		}
		return Mathf.RoundToInt(score);
	}

	/// <summary>
	/// Life of the ship the player escorts (SafeReturn), by the stage's ship level.
	/// </summary>
	public static float GetShipLife(int MissionLevel, int Level)
	{
		float life = Mathf.Pow(DamageGrowth, ClampLevel(Level));
		if (MissionLevel > 0)
		{
			life *= HardLifeRate;
		}
		return life;
	}

	public static float GetShipSpeed(int MissionLevel, int Level)
	{
		return 60f * Mathf.Min(1f + SpeedGrowth * ClampLevel(Level), MaxSpeedRate);
	}

	static int ClampLevel(int Level)
	{
		return (Level < 0) ? 0 : Level;
	}

	/// <summary>
	/// Level-0 values of a kind: {life, speed, damage, score}; damage in hundredths of a shield.
	/// </summary>
	static float[] GetBase(EnemiesType enemyType)
	{
		switch (enemyType)
		{
		case EnemiesType.TutorialApple0:		return new float[] { 10f,		0f,		5f,		10f };
		case EnemiesType.TutorialApple1:		return new float[] { 15f,		0f,		5f,		10f };
		case EnemiesType.TutorialApple2:		return new float[] { 20f,		0f,		5f,		10f };

		case EnemiesType.Apple:					return new float[] { 10f,		80f,	10f,	10f };
		case EnemiesType.AppleHard:				return new float[] { 30f,		60f,	15f,	20f };
		case EnemiesType.Pear:					return new float[] { 15f,		80f,	10f,	12f };
		case EnemiesType.Peach:					return new float[] { 15f,		90f,	10f,	12f };
		case EnemiesType.Orange:				return new float[] { 12f,		110f,	10f,	12f };
		case EnemiesType.Strawberry:			return new float[] { 12f,		100f,	10f,	12f };
		case EnemiesType.Pineapple:				return new float[] { 20f,		80f,	12f,	15f };
		case EnemiesType.Watermelon:			return new float[] { 40f,		50f,	20f,	25f };
		case EnemiesType.Banana:				return new float[] { 10f,		120f,	8f,		15f };
		case EnemiesType.Kiwano:				return new float[] { 25f,		0f,		0f,		20f };
		case EnemiesType.StarFruit:				return new float[] { 15f,		150f,	0f,		30f };
		case EnemiesType.Rock:					return new float[] { 50f,		60f,	20f,	5f };

		case EnemiesType.DropShipApple:
		case EnemiesType.DropShipOrange:
		case EnemiesType.DropShipStrawberry:
		case EnemiesType.DropShipPineapple:
		case EnemiesType.DropShipWatermelon:	return new float[] { 150f,	60f,	30f,	100f };

		case EnemiesType.GoldenApple:
		case EnemiesType.GoldenOrange:
		case EnemiesType.GoldenStrawberry:
		case EnemiesType.GoldenPineapple:
		case EnemiesType.GoldenWatermelon:		return new float[] { 1f,		100f,	0f,		50f };
		case EnemiesType.GoldenAppleBig:		return new float[] { 200f,	40f,	0f,		100f };

		case EnemiesType.BossApple:
		case EnemiesType.BossAppleHard:
		case EnemiesType.BossPear:
		case EnemiesType.BossOrange:
		case EnemiesType.BossStrawberry:
		case EnemiesType.BossPineapple:
		case EnemiesType.BossWatermelon:		return new float[] { 500f,	30f,	50f,	500f };
		}

		return new float[] { 10f, 80f, 10f, 10f };
	}
}
