/// <summary>
/// In-game values of the player side: combos and score bonuses, bombs, the earth and the sound
/// ball. Heights given as rates are fractions of the screen; positions and distances are in
/// screen units of the base screen.
/// </summary>
public static class CVLevel
{
	//--------------------------------------------------------------------------------------------
	// 콤보

	/// <summary>
	/// Combo reaching each count raises the combo level to that index (ascending, starting at 0).
	/// </summary>
	public static readonly int[]	ComboCountForLevel				= { 0, 10, 30, 60, 100 };

	/// <summary>
	/// Score multiplier by combo level (level 0 is not multiplied).
	/// </summary>
	public static readonly float[]	ComboBonusRateByLevel			= { 1.0f, 1.1f, 1.2f, 1.3f, 1.5f };

	/// <summary>
	/// Combo counts where the combo label changes colour.
	/// </summary>
	public static readonly int[]	ComboCountColorLimit			= { 10, 30, 60 };

	/// <summary>
	/// A SATI combo whose score reaches a limit gets the bonus of that tier (ascending; same length
	/// as ComboBonusScore and CVSATI.PowerShot_FillAmountByComboBonus).
	/// </summary>
	public static readonly int[]	ComboBonusScoreLimit			= { 100, 300, 600, 1000 };
	public static readonly float[]	ComboBonusScore					= { 50f, 150f, 300f, 500f };

	/// <summary>
	/// Danger score counted as one "danger" for the records.
	/// </summary>
	public static readonly float	DangerScore						= 100f;

	/// <summary>
	/// Score of a ship that got home safely.
	/// </summary>
	public static readonly int		ScoreRemainShipC				= 500;

	/// <summary>
	/// Coin slots shown as gained at a level-up.
	/// </summary>
	public static readonly int		LevelUpCoinSlotD				= 1;

	//--------------------------------------------------------------------------------------------
	// 폭탄 아이템

	public static readonly int		Item_Bomb_Count					= 3;
	public static readonly float	Item_Bomb_MinSpawnHeight		= 0.4f;
	public static readonly float	Item_Bomb_MaxSpawnHeight		= 0.8f;
	public static readonly float	Item_Bomb_TimeInterval			= 0.3f;
	public static readonly float	Item_Bomb_Distance				= 200f;

	// Damage as a share of the enemy's total life.
	public static readonly float	Item_Bomb_DamageRateNormalEnemy	= 1.0f;
	public static readonly float	Item_Bomb_DamageRateDropship	= 0.5f;
	public static readonly float	Item_Bomb_DamageRateBoss		= 0.2f;

	/// <summary>
	/// Seconds the revival popup waits for the player.
	/// </summary>
	public static readonly float	WaitingTimeRevivalWithItem		= 5f;

	//--------------------------------------------------------------------------------------------
	// 지구, 눈바람, 사운드볼

	public static readonly float	YPosCenterOfEarth				= -700f;
	public static readonly float	YPosDangerPoint					= -150f;
	public static readonly float	XPosOceanHeroShip				= 200f;

	public static readonly float	SnowWind_MinSizeRate			= 0.8f;
	public static readonly float	SnowWind_MaxSizeRate			= 1.5f;
	public static readonly float	SnowWind_MovingSpeed			= 300f;
	public static readonly float	SnowWind_SpawnMinHeightRate		= 0.3f;
	public static readonly float	SnowWind_SpawnMaxHeightRate		= 0.8f;

	// Scale of the sound ball from no charge to full charge.
	public static readonly float	SoundBall_DefaultSize			= 1.0f;
	public static readonly float	SoundBall_MaxSize				= 2.0f;
}
