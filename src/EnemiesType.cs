// Enemy ids. The numbers are the enemy codes of the collection ("collection_Enemies"): the
// dictionary pages (MessageBox_Dictionary.IndexFixForFruit) and BookManager's conversion from the
// old numbering use them, a skin variant adds 1 or 2 to the code, and the wave sheets store them.

/// <summary>
/// Kinds of enemy. Codes: fruit 10..90, drop ships 100..140, bosses 1000..1060 (the dictionary
/// codes); tutorial apples, kiwano, rock and the golden fruit have no dictionary page and get free
/// codes.
/// </summary>
public enum EnemiesType
{
	TutorialApple0		= 0,
	TutorialApple1		= 1,
	TutorialApple2		= 2,

	Apple				= 10,
	AppleHard			= 20,
	Pear				= 30,
	Peach				= 35,
	Orange				= 40,
	Strawberry			= 50,
	Pineapple			= 60,
	Watermelon			= 70,
	Banana				= 80,
	Kiwano				= 85,
	StarFruit			= 90,

	DropShipApple		= 100,
	DropShipOrange		= 110,
	DropShipStrawberry	= 120,
	DropShipPineapple	= 130,
	DropShipWatermelon	= 140,

	Rock				= 150,

	GoldenApple			= 200,
	GoldenOrange		= 210,
	GoldenStrawberry	= 220,
	GoldenPineapple		= 230,
	GoldenWatermelon	= 240,
	GoldenAppleBig		= 250,

	BossApple			= 1000,
	BossPear			= 1010,
	BossAppleHard		= 1020,
	BossOrange			= 1030,
	BossStrawberry		= 1040,
	BossPineapple		= 1050,
	BossWatermelon		= 1060,
}

/// <summary>
/// Dictionary entries of the enemies. The value is the collection code (EnemiesType code plus the
/// skin variant: 0 base, 1 second, 2 third, as BookManager.GetDictionaryEnemyType picks them), so
/// "FruitName{code}" names the same entry everywhere.
/// </summary>
public enum DictionaryEnemyType
{
	TutorialApple				= 0,

	Apple						= 10,
	OfficeApple					= 11,
	PoliceApple					= 12,
	BigApple					= 20,
	SoldierBigApple				= 21,
	RangerBigApple				= 22,
	Pear						= 30,
	DiggerPear					= 31,
	FarmerPear					= 32,
	Peach						= 35,
	Orange						= 40,
	BaseballOrange				= 41,
	FootballOrange				= 42,
	Strawberry					= 50,
	SnowBoarderStrawberry		= 51,
	PilotStrawberry				= 52,
	Pineapple					= 60,
	DJPineapple					= 61,
	ReggaePineapple				= 62,
	Watermelon					= 70,
	PainterWatermelon			= 71,
	ChefWatermelon				= 72,
	Banana						= 80,
	StarFruit					= 90,

	Ship_Apple					= 100,
	Ship_Orange					= 110,
	Ship_Strawberry				= 120,
	Ship_Pineapple				= 130,
	Ship_Watermelon				= 140,

	Boss_Apple					= 1000,
	Boss_BossApple				= 1001,
	Boss_CaptainApple			= 1002,
	Boss_Pear					= 1010,
	Boss_MinerPear				= 1011,
	Boss_FarmerPear				= 1012,
	Boss_BigApple				= 1020,
	Boss_GeneralBigApple		= 1021,
	Boss_CommanderBigApple		= 1022,
	Boss_Orange					= 1030,
	Boss_BaseballOrange			= 1031,
	Boss_FootballOrange			= 1032,
	Boss_Strawberry				= 1040,
	Boss_SnowBoarderStrawberry	= 1041,
	Boss_PilotStrawberry		= 1042,
	Boss_Pineapple				= 1050,
	Boss_DJPineapple			= 1051,
	Boss_ReggaePineapple		= 1052,
	Boss_Watermelon				= 1060,
	Boss_PainterWatermelon		= 1061,
	Boss_ChefWatermelon			= 1062,
}

/// <summary>
/// The three fruits of the first tutorial (TutorialApple0..2), entered in the collection when the
/// tutorial starts: their dictionary codes TutorialApple, Apple and BigApple.
/// </summary>
public enum BookEnemies
{
	MissionApple	= 0,
	MissionGrape	= 10,
	MissionPear		= 20,
}
