// Small enums and constant holders shared by many scripts. The order of the members is the one
// the callers rely on; where a number is fixed by a cast, an array, a sprite frame or saved data,
// the member is given that number.

//------------------------------------------------------------------------------------------------
// 게임 진행

/// <summary>
/// GameManager.gameState. GameOver is the default, so nothing runs before StartGame sets Play.
/// </summary>
public enum GameState
{
	GameOver = 0,
	Play,
}

/// <summary>
/// Mng_Wave.waveType. Fever waves stop the timer and the normal spawners.
/// </summary>
public enum WaveCategory
{
	Normal = 0,
	Fever,
}

/// <summary>
/// Stage play modes. The number is the Ps_PlayType / MessageBox_TypeNote frame and the value in the
/// wave sheets, so 3 is left free (TypeNote has no case 3).
/// </summary>
public enum PlayType
{
	Normal			= 0,
	OceanHero		= 1,
	SafeReturn		= 2,
	RockTheRock		= 4,
	LimitedChance	= 5,
	RunAndRun		= 6,
	Boss			= 7,
	Survival		= 8,
	PetParty		= 9,
}

/// <summary>
/// Read from the wave sheets by number. 0 normal, 1 hard.
/// </summary>
public enum MissionLevel
{
	Normal = 0,
	Hard,
}

/// <summary>
/// Mode passed to GameData.GetDifficultyLevel as the mission level: 0 normal, 1 hard.
/// </summary>
public enum DifficultyType
{
	Normal = 0,
	Hard,
}

/// <summary>
/// Pattern difficulty of a wave (wave sheet "LOD").
/// </summary>
public enum LevelOfDifficulty
{
	Easy = 0,
	Normal,
	Hard,
}

/// <summary>
/// Episodes of the stage map. Count is the number of episodes (Mng_Stage keeps three load flags),
/// and a clear episode equal to Count means every episode is done.
/// </summary>
public enum EpisodeType
{
	Episode1 = 0,
	Episode2,
	Episode3,
	Count,
}

/// <summary>
/// Stage index inside an episode; the first stage is 0.
/// </summary>
public enum StageType
{
	NormalStage1 = 0,
}

/// <summary>
/// Episode of a CheckStage button; (int)myEpisode is the episode index.
/// </summary>
public enum EPISODE
{
	NORMAL = 0,
	_02,
	_03,
}

/// <summary>
/// Stage of a CheckStage button; (int)myStage is the stage index 0..29 (30 stages an episode, the
/// horizontal buttons). E_01_B is the vertical event (survival) banner that follows them, and STAY
/// a placeholder button that shows nothing.
/// </summary>
public enum STAGE
{
	_01 = 0, _02, _03, _04, _05, _06, _07, _08, _09, _10,
	_11, _12, _13, _14, _15, _16, _17, _18, _19, _20,
	_21, _22, _23, _24, _25, _26, _27, _28, _29, _30,
	E_01_B,
	STAY,
}

/// <summary>
/// Hidden mission kinds (wave sheet "missionType").
/// </summary>
public enum HiddenMissionType
{
	BestScore = 0,
	MaxCombo,
	DangerScore,
	NoDamage,
	LimitShot,
	ShotDistance,
}

/// <summary>
/// Order in which a cube of the result screen is opened.
/// </summary>
public enum CubeOpenOrder
{
	First = 0,
	Second,
}

/// <summary>
/// Counters that Mng_GCAchievement keeps.
/// </summary>
public enum AchievementType
{
	CountKillEnemies = 0,
	CountKillBoss,
	CountKillStarFruit,
	CountIceEnemies,
	CountShaker,
	CountFever,
	CountCubeGold,
	MaxCombo,
}

//------------------------------------------------------------------------------------------------
// 적, 스폰

/// <summary>
/// What getCategory reports for an enemy.
/// </summary>
public enum EnemyCategory
{
	Normal = 0,
	DropShip,
	Boss,
}

/// <summary>
/// Normal enemies walk in from above; Middle ones fade in where they stand.
/// </summary>
public enum SpawnType
{
	Normal = 0,
	Middle,
}

/// <summary>
/// Wave sheet value; 0 (Rnd) makes the spawner pick Top, Left or Right.
/// </summary>
public enum SpawnDirection
{
	Rnd = 0,
	Top,
	Left,
	Right,
	None,
}

public enum WayOfSpawn
{
	Crowd = 0,
	OnebyOne,
	Pattern,
	Special,
}

/// <summary>
/// Order of a pattern's spawn points. None keeps the authored order.
/// </summary>
public enum PatternSortType
{
	None = 0,
	Normal,
	Reverse,
	Random,
}

public enum BossChildSpawnType
{
	Circle = 0,
	Grid,
}

/// <summary>
/// SpecialState.iceState. ToHardIce is the resting state, Iced after a freeze, ShakingIce while it
/// breaks.
/// </summary>
public enum IceState
{
	ToHardIce = 0,
	Iced,
	ShakingIce,
}

/// <summary>
/// Side of the watermelon shield that was hit.
/// </summary>
public enum ShieldDirection
{
	Bottom = 0,
	Left,
	Right,
}

/// <summary>
/// Basic apple of the tutorial, passed as its level.
/// </summary>
public enum BasicApple
{
	Normal = 0,
}

/// <summary>
/// Level of the shattering apple of the tutorial.
/// </summary>
public enum ShatterAppleLevel
{
	_1 = 1,
}

/// <summary>
/// Mng_Controller.MaxLevelFullPower steps the tutorial allows: one gauge, two gauges, big shot.
/// </summary>
public enum FullPowerState
{
	Normal = 0,
	TwiceOrYellow,
	Big,
}

/// <summary>
/// Frame of the pet rock sprite.
/// </summary>
public enum PetRock
{
	Default = 0,
	IceRock,
}

/// <summary>
/// Seeds (animation 0..3) and the random boxes, C bronze, B silver, A gold.
/// </summary>
public enum EatingItemType
{
	Seed0 = 0,
	Seed1,
	Seed2,
	Seed3,
	RandomBoxC,
	RandomBoxB,
	RandomBoxA,
}

/// <summary>
/// Score and combo effects that fly to the score labels.
/// </summary>
public enum CarrierType
{
	ComboPet = 0,
	ComboShaker,
	ComboDanger,
	ScoreRemainHealth,
	ScoreRemainShip,
	ScoreRemainShot,
}

/// <summary>
/// Shaker items (wave sheet "shakerType").
/// </summary>
public enum ShakerType
{
	DamageUP = 0,
}

//------------------------------------------------------------------------------------------------
// 맵, 날씨, 지구

/// <summary>
/// Wave sheet value; Rnd picks one of the four others.
/// </summary>
public enum Weather
{
	Sun = 0,
	Rain,
	Snow,
	Fog,
	Rnd,
}

public enum DayTime
{
	Day = 0,
	Night,
}

/// <summary>
/// Where the earth stands in the scene.
/// </summary>
public enum EarthPos
{
	Normal = 0,
	OceanHero,
}

/// <summary>
/// Side the earth moves to in OceanHero play (wave sheet "earthPosition"); Rnd picks one.
/// </summary>
public enum EarthPosition
{
	Left = 0,
	Right,
	Rnd,
}

//------------------------------------------------------------------------------------------------
// 아이템

/// <summary>
/// In-game items. None to DecreaseFullChargingTime_Special follow the "RandomItem" PlayerPrefs
/// value (RandomItemText + 1, 0 for none), so (ItemType)PlayerPrefs.GetInt("RandomItem") is the
/// starting buff.
/// </summary>
public enum ItemType
{
	None = 0,
	GoldBoost_Normal,
	GoldBoost_Special,
	SpecialSkillCoolTime_Normal,
	SpecialSkillCoolTime_Special,
	SATIDamageUp_Normal,
	SATIDamageUp_Special,
	DecreaseFullChargingTime_Normal,
	DecreaseFullChargingTime_Special,
	Bomb,
	Revival,
	RANDOM,
}

/// <summary>
/// Random buff index 0..7: even Normal, odd Special.
/// </summary>
public enum RandomItemText
{
	GoldBoost_Normal = 0,
	GoldBoost_Special,
	CoolTime_Normal,
	CoolTime_Special,
	SATIDamageUp_Normal,
	SATIDamageUp_Special,
	FullChargingTime_Normal,
	FullChargingTime_Special,
}

/// <summary>
/// Pages of MessageBox_PowerPlaying: the value is the index in its Items list and in the
/// CV.PowerUpValue_* tables (13 pages, 0..12). None is not a page.
/// </summary>
public enum PowerUp
{
	UpgradeSATI = 0,
	Earth,
	Item_Bomb,
	Item_Revival,
	UpgradePet,
	Item_Random,
	Blueprint,
	GetPet,
	Fusion,
	DoubleSlot,
	SATI03,
	SATI05,
	SATI06,
	None,
}

/// <summary>
/// What an advertisement rewards; the frame of the reward icon follows this order.
/// </summary>
public enum SelectedReward
{
	None = 0,
	GemSeed,
	Seed,
	BombItems,
	RevivalItems,
	ChanceItems,
	Cube,
	NormalTicket,
	ShakeSpeedUp,
}

/// <summary>
/// Icon of a 3-capsule prize (frame of PS_Item).
/// </summary>
public enum ItemIconIn3Capsule
{
	Cash = 0,
	Gold,
	Coin,
	Item_Starting,
	Item_Bomb,
	Item_Revival,
	PieceSATI,
	PurchasePet0,
	PurchasePet1,
	Furniture_TV_0,
	Furniture_TV_1,
	Furniture_TV_2,
	Furniture_TV_3,
	Cat,
	Refrigerator,
}

/// <summary>
/// Prize kinds of the 3-capsule popup.
/// </summary>
public enum ItemTypeIn3Capsule
{
	Cash_A = 0,
	Cash_B,
	Cash_C,
	Gold_A,
	Gold_B,
	Gold_C,
	Coin_A,
	Coin_B,
	Item_A,
	Item_B,
	PieceSATI_1,
	PieceSATI_2,
	PieceSATI_3,
	PieceSATI_4,
	PieceSATI_5,
	PurchasePet0,
	PurchasePet1,
	Furniture_TV_0,
	Furniture_TV_1,
	Furniture_TV_2,
	Furniture_TV_3,
	Cat,
	Refrigerator,
}

/// <summary>
/// Juice bottles. The value is the frame of the juice icon (Mng_MainJuice order).
/// </summary>
public enum JuiceType
{
	Apple = 0,
	BigApple,
	Pear,
	Orange,
	Banana,
	Strawberry,
	Pineapple,
	Watermelon,
	Peach,
}

/// <summary>
/// Packs of the sale store.
/// </summary>
public enum SALESTORE
{
	ElectricPack = 0,
	ItemPack,
	SATI4Pack,
	SATI5Pack,
	SATI6Pack,
	GoldPack,
}

//------------------------------------------------------------------------------------------------
// 사티, 미니사티

/// <summary>
/// Passive skills of a mini SATI. None is -1, so a passive's icon frame is (int)Passive + 1 and
/// frame 0 is the empty one. DamageRate_All..DamageRate_Boss (0..23) are the passives a pet rolls
/// (the cheat draws 0..22), ordered as AIPet's sprite ids; the Ps_/s passives come last, in the
/// order of the passive list.
/// </summary>
public enum PetPassiveType
{
	None = -1,
	DamageRate_All = 0,
	DamageRate_Apple,
	DamageRate_Orange,
	DamageRate_Strawberry,
	DamageRate_Pineapple,
	DamageRate_Watermelon,
	DamageRate_Banana,
	DefensiveRate_All,
	DefensiveRate_Apple,
	DefensiveRate_Orange,
	DefensiveRate_Strawberry,
	DefensiveRate_Pineapple,
	DefensiveRate_Watermelon,
	DefensiveRate_Banana,
	IncreaseHealthEarth,
	GoldBonusRate,
	DecreaseTimeCharging,
	Heart,
	Festival,
	GetRate_Cube,
	Increase_IceTime,
	Increase_StunTime,
	Shield_Earth,
	DamageRate_Boss,
	Ps_H_Mega,
	Ps_A_Boss,
	Ps_S_boss,
	Ps_G_Greedyman,
	EvoMatHeal,
	Ps_Luck_GoldUp,
	Ps_Luck_GemUp,
	Ps_Luck_GoldBar,
	sBandana_noHit,
	sWrench_PowerUp,
	sGoddess_ParabolaUp,
	Ps_Damage_increase,
	Ps_StrongParabola,
	Ps_Moreja_ParabolaUp,
}

/// <summary>
/// The twelve set mini SATIs (two per SATI, see CV.SATI_SetMiniSATIType); the value is the pet
/// type.
/// </summary>
public enum PET_TYPES
{
	MINISATI0 = 0,
	MINISATI1,
	MINISATI2,
	MINISATI3,
	MINISATI4,
	MINISATI5,
	MINISATI6,
	MINISATI7,
	MINISATI8,
	MINISATI9,
	MINISATI10,
	MINISATI11,
}

/// <summary>
/// SATI types as GameData.satis[i].Type holds them (0..5).
/// </summary>
public enum SATIType
{
	SATI_1 = 0,
	SATI_2,
	SATI_3,
	SATI_4,
	SATI_5,
	SATI_6,
}

/// <summary>
/// SATI types of the store; the first SATI is 0.
/// </summary>
public enum SATI_TYPES
{
	SATI0 = 0,
}

/// <summary>
/// Sonic (sound wave) skills shown by MessageBox_SonicInfo.
/// </summary>
public enum SATI_TYPE
{
	SATI0Sonic = 0,
	SATI1Sonic,
	SATI2Sonic,
}

/// <summary>
/// Blueprint pieces of SATI 1..5; the value is the 0-based blueprint index (type - 1) that the
/// cube effect receives.
/// </summary>
public class SAD
{
	public enum SATI
	{
		SATI1 = 0,
		SATI2,
		SATI3,
		SATI4,
		SATI5,
	}
}

//------------------------------------------------------------------------------------------------
// UI

/// <summary>
/// Order of the lobby popups that Mng_MessageBoxStack shows.
/// </summary>
public enum MainMenuPopUp
{
	OpenAd = 0,
	SpecialPurchase,
	DailyGift,
	AccordToLevel,
	DailyMission,
	SocialLogin,
	AppRating,
}

/// <summary>
/// Selector of MessageBox_Select: 2 opens the golden seed (gold) page, 3 the gem seed (cash) page.
/// </summary>
public enum MESSAGEBOX_SELECT
{
	CASHCHARGING = 3,
}

/// <summary>
/// Selectors for Mng_MessageBox.CreateMessageBox_Select (an int), as MESSAGEBOX_SELECT.
/// </summary>
public static class ButtonActionType
{
	public const int GoSelledChargingPage	= 2;	// 골드 충전
	public const int GoGemChargingPage		= 3;	// 캐시 충전
}

/// <summary>
/// Text anchor of the mini SATI state box.
/// </summary>
public enum AnchorState
{
	Left = 0,
	Center,
}

/// <summary>
/// Day stamp of the daily gift; the value is the DailyGiftCount of that day.
/// </summary>
public enum DayItem
{
	Day1 = 0,
	Day2,
	Day3,
	Day4,
	Day5,
	Day6,
	Day7,
}

/// <summary>
/// Corner a ResolutionPosition is pinned to.
/// </summary>
public enum coordinateLocation
{
	left_top_location = 0,
	right_top_location,
	left_bottom_location,
	right_bottom_location,
}

/// <summary>
/// Axis a ResolutionController object follows when resized.
/// </summary>
public enum SetSizeType
{
	Normal = 0,
	Width,
	Height,
}

/// <summary>
/// Faces of the dialogue popup.
/// </summary>
public enum DialogueFace
{
	Captain = 0,
	Staff,
	SpaceMan,
	DJ0,
	DJ1,
	DJ2,
	BossApple0,
	BossApple1,
	BossApple2,
	BossAppleHard0,
	BossAppleHard1,
	BossAppleHard2,
	BossPear0,
	BossPear1,
	BossPear2,
	BossOrange0,
	BossOrange1,
	BossOrange2,
	BossStrawberry0,
	BossStrawberry1,
	BossStrawberry2,
	BossPineapple0,
	BossPineapple1,
	BossPineapple2,
	BossWatermelon0,
	BossWatermelon1,
	BossWatermelon2,
}
