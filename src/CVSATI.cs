using UnityEngine;

/// <summary>
/// Values of the SATI (the player's character): base damage, the sound wave it fires, the
/// power-shot gauge and the power shot of each SATI type. Tables indexed by the power-shot tier
/// have three entries (tiers 0..2); tables indexed by SATI type have six (types 0..5).
/// </summary>
public static class CVSATI
{
	//--------------------------------------------------------------------------------------------
	// 기본 공격력

	static readonly float[]	DefaultDamage						= { 10f, 11f, 12f, 12f, 13f, 14f };
	const float				DamageGrowth						= 1.12f;	// per level

	/// <summary>
	/// Damage of a SATI type at a level (0..29): its base times 1.12 a level.
	/// </summary>
	public static float GetDefaultDamageSATI(int type, int level)
	{
		return FrequencyFunction.GetValueInArray(type, DefaultDamage) * Mathf.Pow(DamageGrowth, Mathf.Max(0, level));
	}

	//--------------------------------------------------------------------------------------------
	// 사운드 웨이브 (per SATI type)

	public static readonly float[]	SATI_SoundWaveDefaultSizeRate		= { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f };
	public static readonly float[]	SATI_SoundWaveDefaultSpeed			= { 300f, 320f, 300f, 280f, 300f, 320f };
	public static readonly float[]	SATI_SoundWaveDefaultSpeedUpgrade	= { 5f, 5f, 5f, 5f, 5f, 5f };
	public static readonly float[]	SATI_SoundWaveAcceleration			= { 200f, 200f, 220f, 200f, 200f, 220f };
	public static readonly float[]	SATI_SoundWaveAccelerationUpgrade	= { 2f, 2f, 2f, 2f, 2f, 2f };

	// Size at full charge by level; the last entry serves higher levels.
	public static readonly float[]	SATI_SoundWaveMaxSizeSATI0			= MaxSizeTable(2.0f);
	public static readonly float[]	SATI_SoundWaveMaxSizeSATI1			= MaxSizeTable(2.0f);
	public static readonly float[]	SATI_SoundWaveMaxSizeSATI2			= MaxSizeTable(2.2f);
	public static readonly float[]	SATI_SoundWaveMaxSizeSATI3			= MaxSizeTable(2.0f);
	public static readonly float[]	SATI_SoundWaveMaxSizeSATI4			= MaxSizeTable(2.1f);
	public static readonly float[]	SATI_SoundWaveMaxSizeSATI5			= MaxSizeTable(2.2f);

	// Touch-hold seconds to the first and second full-power step, and the damage at each step.
	public static readonly float	SATI_FullPowerTime_First			= 1.0f;
	public static readonly float	SATI_FullPowerTime_Second			= 1.0f;
	public static readonly float	SATI_FullPowerBonusDamageRate_Default	= 1.0f;
	public static readonly float	SATI_FullPowerBonusDamageRate_First	= 1.5f;
	public static readonly float	SATI_FullPowerBonusDamageRate_Second	= 2.0f;

	public static readonly float	Skill_SATI2_BonusDamageRateBoss		= 0.3f;
	public static readonly float	Skill_SATI5_ShieldShipBonusHealthRate	= 0.5f;

	//--------------------------------------------------------------------------------------------
	// 파워샷 게이지

	/// <summary>
	/// Seconds to fill each of the three gauges.
	/// </summary>
	public static readonly float[]	PowerShotTime						= { 10f, 12f, 15f };
	public static readonly float	PowerShotChargingSpeed				= 1.0f;

	// Gauge seconds added by events; the combo table follows CVLevel.ComboBonusScoreLimit.
	public static readonly float	PowerShot_FillAmountByDamaged		= 1.0f;
	public static readonly float	PowerShot_FillAmountByDangerBonus	= 0.5f;
	public static readonly float[]	PowerShot_FillAmountByComboBonus	= { 0.5f, 1.0f, 1.5f, 2.0f };

	//--------------------------------------------------------------------------------------------
	// 파워샷 (per tier)

	// SATI0: stunning blast
	public static readonly float[]	PowerShot_SATI0_DamageRate			= { 2f, 3f, 4f };
	public static readonly float[]	PowerShot_SATI0_StunTime			= { 1f, 1.5f, 2f };

	// SATI1: missiles
	public static readonly int[]	PowerShot_SATI1_ShotCount			= { 5, 8, 12 };
	public static readonly float[]	PowerShot_SATI1_DamageRate			= { 0.5f, 0.6f, 0.7f };
	public static readonly float	PowerShot_SATI1_MovingSpeed			= 600f;
	public static readonly float	PowerShot_SATI1_DelayTimeShot		= 0.1f;

	// SATI2: rolling bomb
	public static readonly float[]	PowerShot_SATI2_DamageRate			= { 3f, 4f, 5f };
	public static readonly float	PowerShot_SATI2_AttackRange			= 250f;
	public static readonly float	PowerShot_SATI2_MovingSpeed			= 400f;

	// SATI3: gold bonus (rate of the SATI's damage paid as gold, for a time)
	public static readonly float[]	PowerShot_SATI3_GoldBonusRate		= { 0.1f, 0.15f, 0.2f };
	public static readonly float[]	PowerShot_SATI3_GoldBonusTime		= { 5f, 7f, 10f };

	// SATI4: freeze
	public static readonly float[]	PowerShot_SATI4_DamageRate			= { 1.5f, 2f, 2.5f };
	public static readonly float[]	PowerShot_SATI4_IceTime				= { 2f, 3f, 4f };

	// SATI5: helpers that fly in and shoot (area as fractions of the screen)
	public static readonly int[]	PowerShot_SATI5_Count				= { 2, 3, 4 };
	public static readonly float[]	PowerShot_SATI5_DamageRate			= { 0.5f, 0.7f, 0.9f };
	public static readonly float	PowerShot_SATI5_AttackRange			= 200f;
	public static readonly float	PowerShot_SATI5_AttackSpeed			= 0.5f;
	public static readonly float	PowerShot_SATI5_Time				= 5f;
	public static readonly float	PowerShot_SATI5_MovingSpeed			= 300f;
	public static readonly float	PowerShot_SATI5_MovingSpeedInAppear	= 600f;
	public static readonly float	PowerShot_SATI5_MinWidth			= 0.1f;
	public static readonly float	PowerShot_SATI5_MaxWidth			= 0.9f;
	public static readonly float	PowerShot_SATI5_MinHeight			= 0.4f;
	public static readonly float	PowerShot_SATI5_MaxHeight			= 0.85f;

	//--------------------------------------------------------------------------------------------

	/// <summary>
	/// Full-charge wave size for levels 0..29: the level-0 size growing 0.02 a level.
	/// </summary>
	static float[] MaxSizeTable(float first)
	{
		float[] table = new float[30];
		for (int i = 0; i < table.Length; i++)
		{
			table[i] = first + 0.02f * i;
		}
		return table;
	}
}
