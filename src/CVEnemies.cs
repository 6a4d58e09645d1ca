/// <summary>
/// Fixed values of enemy behaviour: appearing, juice counts, paths and spawn areas. Distances are
/// in screen units of the 640-wide base screen (callers multiply by Mng_Resolution.ScreenRate);
/// *Rate values that place things on screen are fractions of its width or height; times are in
/// seconds.
/// </summary>
public static class CVEnemies
{
	//--------------------------------------------------------------------------------------------
	// 등장 연출

	public static readonly float	EffectSpawnAnimTime					= 0.5f;

	public static readonly float	EnemiesAppearTime_Apple				= 0.5f;
	public static readonly float	EnemiesAppearTime_Strawberry		= 0.5f;
	public static readonly float	EnemiesAppearTime_Pineapple			= 0.5f;
	public static readonly float	EnemiesAppearTime_Watermelon		= 0.6f;
	public static readonly float	EnemiesAppearTime_Peach				= 0.5f;
	public static readonly float	EnemiesAppearTime_Pear				= 0.5f;
	public static readonly float	EnemiesAppearTime_Ship				= 0.8f;

	// Size and colour an enemy starts its appearance with, and the colour it ends at.
	public static readonly float	EnemiesAppearStartingSizeRate		= 0.3f;
	public static readonly float	EnemiesAppearStartingColorRate		= 0.3f;
	public static readonly float	EnemiesAppearFinalColorRate			= 1.0f;

	// Speed while coming down into the screen, as a multiple of the moving speed.
	public static readonly float	AppearDownSpeed_Apple				= 3.0f;
	public static readonly float	AppearDownSpeed_Strawberry			= 3.0f;
	public static readonly float	AppearDownSpeed_Pineapple			= 3.0f;
	public static readonly float	AppearDownSpeed_Watermelon			= 2.5f;
	public static readonly float	AppearDownSpeed_Peach				= 3.0f;
	public static readonly float	AppearDownSpeed_Pear				= 3.0f;

	//--------------------------------------------------------------------------------------------
	// 주스 (처치할 때 병에 들어가는 개수)

	public static readonly int		Apple_JuiceCount					= 1;
	public static readonly int		AppleHard_JuiceCount				= 1;
	public static readonly int		Pear_JuiceCount						= 1;
	public static readonly int		Orange_JuiceCount					= 1;
	public static readonly int		Strawberry_JuiceCount				= 1;
	public static readonly int		Pineapple_JuiceCount				= 1;
	public static readonly int		Watermelon_JuiceCount				= 1;
	public static readonly int		Peach_JuiceCount					= 1;
	public static readonly int		Banana_JuiceCount					= 1;
	public static readonly int		Kiwano_JuiceCount					= 1;
	public static readonly int		StarFruit_JuiceCount				= 1;

	public static readonly int		BossApple_JuiceCount				= 10;
	public static readonly int		BossAppleHard_JuiceCount			= 10;
	public static readonly int		BossPear_JuiceCount					= 10;
	public static readonly int		BossOrange_JuiceCount				= 10;
	public static readonly int		BossStrawberry_JuiceCount			= 10;
	public static readonly int		BossPineapple_JuiceCount			= 10;
	public static readonly int		BossWatermelon_JuiceCount			= 10;

	public static readonly int		DropShipApple_JuiceCount			= 5;
	public static readonly int		DropShipOrange_JuiceCount			= 5;
	public static readonly int		DropShipStrawberry_JuiceCount		= 5;
	public static readonly int		DropShipPineapple_JuiceCount		= 5;
	public static readonly int		DropShipWatermelon_JuiceCount		= 5;

	//--------------------------------------------------------------------------------------------
	// 종류별 능력

	/// <summary>
	/// Damage a watermelon takes through its shield, as a share.
	/// </summary>
	public static readonly float	Watermelon_DefenceRate				= 0.5f;

	/// <summary>
	/// Speed multiple of a strawberry's dash to its target.
	/// </summary>
	public static readonly float	Strawberry_SpeedUpRate				= 2.0f;

	/// <summary>
	/// Lifetime of a kiwano by level (it goes through three equal stages); the last entry serves
	/// every higher level.
	/// </summary>
	public static readonly float[]	DisappearTimeOfKiwano				= { 9f, 8f, 7f, 6f };
	public static readonly float	Kiwano_BlackHoleTime				= 3.0f;

	// 오렌지 포탈, 경로
	public static readonly float	Orange_TimeOpenPortal				= 0.5f;
	public static readonly float	Orange_TimeClosePortal				= 0.3f;
	public static readonly float	Orange_WaitingTimeClosePortal		= 1.0f;
	public static readonly float	Orange_NearDistance					= 20f;
	public static readonly float	Orange_FarDistance					= 1500f;
	public static readonly int		OrangePath_MinHeightCount			= 6;		// Random.Range: 6..9 points
	public static readonly int		OrangePath_MaxHeightCount			= 10;
	public static readonly float	OrangePath_MinWidthRate				= 0.3f;
	public static readonly float	OrangePath_MaxWidthRate				= 0.8f;

	// 별 (스타프루트)
	public static readonly float	StartFruit_BackSpeedRate			= 0.5f;
	public static readonly float	StartFruit_CircleMinWidth			= 100f;
	public static readonly float	StartFruit_CircleMaxWidth			= 200f;
	public static readonly float	StartFruit_MinHeightRate			= 0.5f;
	public static readonly float	StartFruit_MaxHeightRate			= 0.85f;

	// 우주선, 보스
	public static readonly float	DropShip_MinMovingHeight			= 80f;
	public static readonly float	DropShip_MaxMovingHeight			= 150f;
	public static readonly float	MinDistanceBossMoving				= 150f;

	/// <summary>
	/// Seeds a damaged big golden apple drops per point of damage.
	/// </summary>
	public static readonly float	BigGoldenApple_Damaged_SeedDropRate	= 0.1f;

	//--------------------------------------------------------------------------------------------
	// 하나씩 스폰

	/// <summary>
	/// {x min, x max, y min, y max} as fractions of the screen.
	/// </summary>
	public static readonly float[]	OneByOne_SpawnArea					= { 0.1f, 0.9f, 0.45f, 0.85f };
	public static readonly float	OneByOne_SpawnDelay					= 0.3f;
	public static readonly float	OneByOneMinObjectDistance			= 80f;
}
