/// <summary>
/// Values of the mini SATIs (pets): base damage, the passive skills by passive level, the skill
/// of each property (rock, ice, electricity, fire) by skill level, and the SATI set bonuses
/// (B: by power-shot tier 0..2, C: fixed). Tables by level have five entries (levels 0..4); the
/// last entry serves higher levels.
/// </summary>
public static class CVPet
{
	//--------------------------------------------------------------------------------------------
	// 기본 공격력

	static readonly float[]	DefaultDamage	= { 3f, 4f, 5f, 6f };	// by class

	/// <summary>
	/// Damage of a pet of a class at a level: the class base, +25% a level.
	/// </summary>
	public static float GetDefaultDamagePet(int petClass, int level)
	{
		// Scales the class base linearly by level. With a base of 4 at level 2 the damage is 4 ×
		// (1 + 0.5) = 6, level 4 doubles the base, and level 0 gives the base itself.
		return FrequencyFunction.GetValueInArray(petClass, DefaultDamage) * (1f + 0.25f * level);
	}

	//--------------------------------------------------------------------------------------------
	// 패시브 (by passive level)

	public static readonly float[]	MiniSATI_DamageRate_All				= { 0.05f, 0.07f, 0.09f, 0.12f, 0.15f };
	/// <summary>
	/// Every fruit table, and the Boss one, holds exactly twice the All value at each level (0.05
	/// becomes 0.10, 0.15 becomes 0.30).
	/// </summary>
	public static readonly float[]	MiniSATI_DamageRate_Apple			= { 0.10f, 0.14f, 0.18f, 0.24f, 0.30f };
	public static readonly float[]	MiniSATI_DamageRate_Orange			= { 0.10f, 0.14f, 0.18f, 0.24f, 0.30f };
	public static readonly float[]	MiniSATI_DamageRate_Strawberry		= { 0.10f, 0.14f, 0.18f, 0.24f, 0.30f };
	public static readonly float[]	MiniSATI_DamageRate_Pineapple		= { 0.10f, 0.14f, 0.18f, 0.24f, 0.30f };
	public static readonly float[]	MiniSATI_DamageRate_Watermelon		= { 0.10f, 0.14f, 0.18f, 0.24f, 0.30f };
	public static readonly float[]	MiniSATI_DamageRate_Banana			= { 0.10f, 0.14f, 0.18f, 0.24f, 0.30f };
	public static readonly float[]	MiniSATI_DamageRate_Boss			= { 0.10f, 0.14f, 0.18f, 0.24f, 0.30f };

	/// <summary>
	/// The defensive tables repeat the damage tables entry for entry, except that there is no Boss
	/// table.
	/// </summary>
	public static readonly float[]	MiniSATI_DefensiveRate_All			= { 0.05f, 0.07f, 0.09f, 0.12f, 0.15f };
	public static readonly float[]	MiniSATI_DefensiveRate_Apple		= { 0.10f, 0.14f, 0.18f, 0.24f, 0.30f };
	public static readonly float[]	MiniSATI_DefensiveRate_Orange		= { 0.10f, 0.14f, 0.18f, 0.24f, 0.30f };
	public static readonly float[]	MiniSATI_DefensiveRate_Strawberry	= { 0.10f, 0.14f, 0.18f, 0.24f, 0.30f };
	public static readonly float[]	MiniSATI_DefensiveRate_Pineapple	= { 0.10f, 0.14f, 0.18f, 0.24f, 0.30f };
	public static readonly float[]	MiniSATI_DefensiveRate_Watermelon	= { 0.10f, 0.14f, 0.18f, 0.24f, 0.30f };
	public static readonly float[]	MiniSATI_DefensiveRate_Banana		= { 0.10f, 0.14f, 0.18f, 0.24f, 0.30f };

	/// <summary>
	/// Rates are fractions, so 0.20 at the top level means 20%.
	/// </summary>
	public static readonly float[]	IncreaseHealthEarthRate				= { 0.05f, 0.08f, 0.11f, 0.15f, 0.20f };	// of the shield's max health
	/// <summary>
	/// This table uses the same steps as MiniSATI_DamageRate_All, from 5% to 15%.
	/// </summary>
	public static readonly float[]	DecreaseRateChargingTime			= { 0.05f, 0.07f, 0.09f, 0.12f, 0.15f };
	public static readonly float[]	MiniSATI_IncreaseRateGoldBonusRate	= { 0.05f, 0.08f, 0.11f, 0.15f, 0.20f };
	/// <summary>
	/// These are the smallest rates in this block, rising one point a level from 2% to 6%.
	/// </summary>
	public static readonly float[]	MiniSATI_BonusCubeRate				= { 0.02f, 0.03f, 0.04f, 0.05f, 0.06f };
	public static readonly float[]	MiniSATI_ShotHeartRate				= { 0.05f, 0.07f, 0.09f, 0.12f, 0.15f };
	public static readonly float[]	MiniSATI_ShotFestivalRate			= { 0.05f, 0.07f, 0.09f, 0.12f, 0.15f };
	/// <summary>
	/// Unlike the tables around them, these two add time rather than a fraction. The ice steps are
	/// 0.2 s, then 0.3 s for the last two levels.
	/// </summary>
	public static readonly float[]	MiniSATI_Increase_IceTime			= { 0.5f, 0.7f, 0.9f, 1.2f, 1.5f };			// seconds
	public static readonly float[]	MiniSATI_Increase_StunTime			= { 0.3f, 0.4f, 0.5f, 0.7f, 1.0f };			// seconds
	public static readonly float[]	MiniSATI_ShieldRate					= { 0.05f, 0.07f, 0.09f, 0.12f, 0.15f };
	/// <summary>
	/// Shield time grows one second a level, then two seconds for the last step (6 to 8).
	/// </summary>
	public static readonly float[]	MiniSATI_ShieldTime					= { 3f, 4f, 5f, 6f, 8f };					// seconds

	//--------------------------------------------------------------------------------------------
	// 속성 스킬 (by skill level); distances in screen units of the base screen, sizes against 100

	// 바위
	public static readonly float[]	Rock_Normal_BonusDamageRate			= { 0.05f, 0.07f, 0.09f, 0.12f, 0.15f };
	/// <summary>
	/// Full-power damage rates reach 2.0 at level 4, while the normal bonus for rock tops out at
	/// 0.15.
	/// </summary>
	public static readonly float[]	Rock_FullPower_DamageRate			= { 1.0f, 1.2f, 1.4f, 1.7f, 2.0f };
	/// <summary>
	/// Measured against 100, level 4's 160 is 1.6 times the base size; each level adds 15.
	/// </summary>
	public static readonly float[]	Rock_FullPower_Size					= { 100f, 115f, 130f, 145f, 160f };
	/// <summary>
	/// Speed and acceleration are single values, the same at every skill level. The ice rock of set
	/// 4 uses the same pair (200 and 300).
	/// </summary>
	public static readonly float	Rock_FullPower_MovingSpeed			= 200f;
	public static readonly float	Rock_FullPower_Acceleration			= 300f;

	// 얼음
	public static readonly float[]	Ice_Normal_SlowRate					= { 0.2f, 0.25f, 0.3f, 0.35f, 0.4f };
	/// <summary>
	/// The steps between levels are 0.3, 0.3, 0.4 and 0.5 seconds.
	/// </summary>
	public static readonly float[]	Ice_Normal_Duration					= { 1.0f, 1.3f, 1.6f, 2.0f, 2.5f };
	public static readonly float[]	Ice_FullPower_SlowTime				= { 1.5f, 2.0f, 2.5f, 3.0f, 3.5f };

	// 전기
	public static readonly float[]	Electricity_Normal_BonusDamageRate	= { 0.1f, 0.13f, 0.16f, 0.2f, 0.25f };
	/// <summary>
	/// The electricity and fire normal tables are equal entry for entry; the two properties differ
	/// only in their full-power values.
	/// </summary>
	public static readonly float[]	Electricity_Normal_Duration			= { 2f, 2.5f, 3f, 3.5f, 4f };
	public static readonly float[]	Electricity_FullPower_DamageRate	= { 0.5f, 0.6f, 0.7f, 0.85f, 1.0f };
	/// <summary>
	/// Electricity reach rises 25 units a level from 200, while fire's rises 20 a level from 150.
	/// </summary>
	public static readonly float[]	Electricity_FullPower_Distance		= { 200f, 225f, 250f, 275f, 300f };

	// 불
	public static readonly float[]	Fire_Normal_BonusDamageRate			= { 0.1f, 0.13f, 0.16f, 0.2f, 0.25f };
	public static readonly float[]	Fire_Normal_Duration				= { 2f, 2.5f, 3f, 3.5f, 4f };
	public static readonly float[]	Fire_FullPower_DamageRate			= { 0.8f, 0.9f, 1.0f, 1.2f, 1.5f };
	public static readonly float[]	Fire_FullPower_Distance				= { 150f, 170f, 190f, 210f, 230f };

	//--------------------------------------------------------------------------------------------
	// 세트 효과 (B: by power-shot tier, C: full-power sound wave)

	public static readonly float[]	Set_SATI0_B_DamageRate				= { 0.1f, 0.15f, 0.2f };
	/// <summary>
	/// The tier-2 stun of 1.0 s is twice the fixed C stun of 0.5 s.
	/// </summary>
	public static readonly float[]	Set_SATI0_B_StunTime				= { 0.5f, 0.75f, 1.0f };
	public static readonly float	Set_SATI0_C_StunTime				= 0.5f;

	/// <summary>
	/// This is an int table: tier 0 gives 2 missiles and tier 2 gives 4, while the C effect fixes
	/// the count at 3.
	/// </summary>
	public static readonly int[]	Set_SATI1_B_MissileCount			= { 2, 3, 4 };
	public static readonly int		Set_SATI1_C_MissileCount			= 3;
	public static readonly float	Set_SATI1_C_MissileSpeed			= 600f;
	public static readonly float	Set_SATI1_C_DamageRate				= 0.3f;

	public static readonly float[]	Set_SATI2_B_DamageRate				= { 0.1f, 0.15f, 0.2f };
	public static readonly float[]	Set_SATI2_B_DistanceRate			= { 0.1f, 0.15f, 0.2f };
	/// <summary>
	/// This is stated as a multiplier (1.2), not as an added fraction like the B rates of 0.1 to
	/// 0.2.
	/// </summary>
	public static readonly float	Set_SATI2_C_SizeRate				= 1.2f;

	public static readonly float[]	Set_SATI3_B_BonusGoldTime			= { 1f, 2f, 3f };
	public static readonly int		Set_SATI3_C_MinGold					= 1;		// seeds, Random.Range: 1..2
	/// <summary>
	/// Unity's int Random.Range excludes its maximum, so with 3 here the result is 1 or 2; making
	/// this 4 would add 3 as a possible result.
	/// </summary>
	public static readonly int		Set_SATI3_C_MaxGold					= 3;

	public static readonly float[]	Set_SATI4_B_DamageRate				= { 0.1f, 0.15f, 0.2f };
	public static readonly float[]	Set_SATI4_B_IceTime					= { 0.5f, 0.75f, 1.0f };
	/// <summary>
	/// Measured against 100 like the rock sizes, 120 falls between rock levels 1 (115) and 2 (130).
	/// </summary>
	public static readonly float	Set_SATI4_C_IceRock_Size			= 120f;
	public static readonly float	Set_SATI4_C_IceRock_DamageRate		= 0.5f;
	public static readonly float	Set_SATI4_C_IceRock_MovingSpeed		= 200f;
	public static readonly float	Set_SATI4_C_IceRock_Acceleration	= 300f;
	/// <summary>
	/// This fixed 1.5 s equals the level-0 Ice_FullPower_SlowTime.
	/// </summary>
	public static readonly float	Set_SATI4_C_IceRock_IceTime			= 1.5f;

	/// <summary>
	/// Tiers 0 and 1 share a count of 1; only tier 2 raises it to 2.
	/// </summary>
	public static readonly int[]	Set_SATI5_B_Count					= { 1, 1, 2 };
	public static readonly int		Set_SATI5_C_Count					= 2;
	public static readonly float	Set_SATI5_C_DamageRate				= 0.3f;
	public static readonly float	Set_SATI5_C_AttackSpeed				= 0.5f;
	public static readonly float	Set_SATI5_C_AttackRange				= 150f;
	public static readonly float	Set_SATI5_C_Time					= 3f;
}
