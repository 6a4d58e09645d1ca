using UnityEngine;

/// <summary>
/// Balance values of the lobby side: cubes, furniture and cats, daily gift, clear rewards, store
/// packs, juice bottles, power-up pages, and the ids those tables are indexed by.
/// </summary>
public static class CV
{
	//--------------------------------------------------------------------------------------------
	// 열거형

	public enum ClickMotion
	{
		PunchScale = 0,
	}

	/// <summary>
	/// Booster capsules; the value is the item index Mng_Cube.SetItem rolls (0 random, 1 bomb,
	/// 2 revival).
	/// </summary>
	public enum CONSUMEITEM
	{
		RANDOM_CAPSULE = 0,
		BONUS_CAPSULE,
		REVIVE_CAPSULE,
	}

	/// <summary>
	/// Cube grades; the value is the cube level 0/1/2.
	/// </summary>
	public enum CUBE
	{
		BRONZE = 0,
		SILVER,
		GOLD,
	}

	/// <summary>
	/// 0..11 are the prize kinds Mng_Cube hands to Effect_Cube (its itemkind numbers: 0 gem
	/// jackpot, 1 gold jackpot, 2 blueprint piece, 3 second cat, 4 gems, 5 rare coupon, 6 first
	/// cat, 7 furniture, 8 normal coupon, 9 booster capsule, 10 battery, 11 gold). From 12 on are the
	/// entries of the prize list shown on a cube (CV.Show*Items, CubeRewardItem).
	/// </summary>
	public enum CUBEDROPITEM
	{
		JACKPOT_CASH	= 0,
		JACKPOT_GOLD	= 1,
		PIECE			= 2,
		GOLD_CAT		= 3,
		CASH			= 4,
		RARE_CUPON		= 5,
		SILVER_CAT		= 6,
		FURNITURE_ITEM	= 7,
		NOMAL_CUPON		= 8,
		ITEM_CAPSULE	= 9,
		BATTERY			= 10,
		GOLD			= 11,

		SEED			= 12,
		GEMSEED,
		NORMALCUPON,
		RARECUPON,
		ITEM,
		ELECTROCITY,
		SATIPIECE,
		FURNITURE,
		GOLDCAT0,
		GOLDCAT1,
		SEEDJACKPOT,
		GEMSEEDJACKPOT,
	}

	/// <summary>
	/// Tabs of the dictionary; the value is the tab index of MessageBox_Dictionary.
	/// </summary>
	public enum Dictionary
	{
		SATI = 0,
		MINISATI,
		FRUIT,
	}

	/// <summary>
	/// Furniture kinds. 0..10 are the pieces of a furniture set (FURNITURE.Number; 2 is the cat),
	/// 11.. the production buildings. The name is the PlayerPrefs key of the chosen variant.
	/// </summary>
	public enum furniture
	{
		AUDIO = 0,
		CARPET,
		CAT,
		CENTER_EMBLEM,
		COMPUTER,
		FLOOR,
		INSTRUMENT,
		REFRIGERATOR,
		TV,
		WALL,
		WALL_DECO,

		FURNACE1,
		DRONEFACTORY1,
		MINERAL1,
		MINESTONE1,
		MINESTONE2,
		MINESTONE3,
		MINESTONE4,
		MINESTONE5,
		MINESTONE6,
		MINESTONE7,
	}

	public enum POPUP
	{
		SATI = 0,
		MINISATI,
	}

	/// <summary>
	/// SATI types of the SATI mini box (0..5).
	/// </summary>
	public enum SATI
	{
		STABLE = 0,
		EAGLE,
		TIGER,
		RABBIT,
		CAMELLIA,
		PENGUIN,
	}

	/// <summary>
	/// Build indices of scenes. Only InGame (3) exists in this build; the others name scenes of
	/// another build and get numbers past the last scene, so they never match.
	/// </summary>
	public enum Scenes
	{
		InGame		= 3,
		Promotion	= 7,
		ResultUI,
		EPCutScene,
		Talk,
	}

	/// <summary>
	/// Skill icons: frames 0..5 are the SATI types, Empty the frame after them.
	/// </summary>
	public enum SonicSkill
	{
		Empty = 6,
	}

	public enum SpecialSkill
	{
		Empty = 6,
	}

	//--------------------------------------------------------------------------------------------
	// 큐브

	// Each *_Detail table is a set of percentages summing to 100 over the tiers of the amount
	// table next to it (same length).
	public static readonly float[]	BronzeCubeProbGold_Detail	= { 60f, 30f, 10f };
	public static readonly int[]	BronzeGolds					= { 100, 200, 400 };
	public static readonly int[]	BronzeCashs					= { 1 };
	public static readonly float[]	BornzeCubeProbElec_Detail	= { 60f, 30f, 10f };
	public static readonly int[]	BronzeElecs					= { 1, 2, 3 };
	public static readonly float[]	BronzeCubeProbCupon_Detail	= { 90f, 10f };			// 일반, 레어
	public static readonly float[]	BronzeCubeProbItem_Detail	= { 40f, 30f, 30f };	// 랜덤, 폭탄, 부활
	public static readonly int		BronzeJackpot				= 5000;					// 골드

	public static readonly float[]	SilverCubeProbGold_Detail	= { 60f, 30f, 10f };
	public static readonly int[]	SilverGolds					= { 300, 600, 1200 };
	public static readonly float[]	SilverCubeProbCash_Detail	= { 60f, 30f, 10f };
	public static readonly int[]	SilverCashs					= { 2, 3, 5 };
	public static readonly float[]	SilverCubeProbCupon_Detail	= { 75f, 25f };
	public static readonly float[]	SilverCubeProbItem_Detail	= { 40f, 30f, 30f };
	public static readonly int		SilverJackpot				= 15000;				// 골드

	public static readonly float[]	GoldCubeProbGold_Detail		= { 60f, 30f, 10f };
	public static readonly int[]	GoldGolds					= { 1000, 2000, 4000 };
	public static readonly float[]	GoldCubeProbCash_Detail		= { 60f, 30f, 10f };
	public static readonly int[]	GoldCashs					= { 5, 10, 20 };
	public static readonly float[]	GoldCubeProbCupon_Detail	= { 50f, 50f };
	public static readonly float[]	GoldCubeProbItem_Detail		= { 40f, 30f, 30f };
	public static readonly int		GoldJackpot					= 100;					// 캐시

	/// <summary>
	/// Most pieces of each blueprint (types 1..5) a cube may give; the rest come from clear rewards
	/// and purchase (type 1 needs 8 pieces, the others 12).
	/// </summary>
	public static readonly int[] BlueprintGetInCubeMaxValue = { 6, 9, 9, 9, 9 };

	/// <summary>
	/// Prize list shown on each cube grade, in display order.
	/// </summary>
	public static readonly int[] ShowBronzeItems = {
		(int)CUBEDROPITEM.SEED, (int)CUBEDROPITEM.GEMSEED, (int)CUBEDROPITEM.NORMALCUPON, (int)CUBEDROPITEM.ITEM,
		(int)CUBEDROPITEM.ELECTROCITY, (int)CUBEDROPITEM.FURNITURE, (int)CUBEDROPITEM.SEEDJACKPOT };
	public static readonly int[] ShowSilverItems = {
		(int)CUBEDROPITEM.SEED, (int)CUBEDROPITEM.GEMSEED, (int)CUBEDROPITEM.NORMALCUPON, (int)CUBEDROPITEM.RARECUPON,
		(int)CUBEDROPITEM.ITEM, (int)CUBEDROPITEM.SATIPIECE, (int)CUBEDROPITEM.FURNITURE, (int)CUBEDROPITEM.SEEDJACKPOT };
	public static readonly int[] ShowGoldItems = {
		(int)CUBEDROPITEM.SEED, (int)CUBEDROPITEM.GEMSEED, (int)CUBEDROPITEM.RARECUPON, (int)CUBEDROPITEM.ITEM,
		(int)CUBEDROPITEM.SATIPIECE, (int)CUBEDROPITEM.GOLDCAT0, (int)CUBEDROPITEM.GOLDCAT1, (int)CUBEDROPITEM.GEMSEEDJACKPOT };

	//--------------------------------------------------------------------------------------------
	// 가구, 고양이

	/// <summary>
	/// Variants of each furniture kind (FURNITURE.Index / the PlayerPrefs variant); variant 0 is
	/// the one the home starts with.
	/// </summary>
	const int FurnitureVariants = 8;

	/// <summary>
	/// [furniture kind, variant]. Gold per minute 0.5 for variant 0, +0.3 a variant. The cat row
	/// is 0; a cat earns through CatRewardInfo.
	/// </summary>
	public static readonly float[,] Furniture_GetGoldPerMinute = FurnitureTable(0.5f, 0.3f);

	/// <summary>
	/// [furniture kind, variant]. Gold a piece stores before it must be collected: 100, +75 a
	/// variant.
	/// </summary>
	public static readonly float[,] Furniture_GetGoldMaxValue = FurnitureTable(100f, 75f);

	/// <summary>
	/// [furniture kind, variant]. Variant 0 is free; each later one costs more.
	/// </summary>
	public static readonly int[,] FurniturePriceGold = FurniturePrice(1500);
	public static readonly int[,] FurniturePriceCash = FurniturePrice(15);

	/// <summary>
	/// One row per cat (variant of furniture 2): {gold min, gold max, cash, gold threshold}. A roll
	/// 1..99 at or under the threshold brings gold from min..max, otherwise the cash amount; so
	/// 100 - threshold is the cat's luck. Every cash amount stays below every gold amount
	/// (MessageBox_CatReward tells them apart by cat 7's cash).
	/// </summary>
	public static readonly int[,] CatRewardInfo = {
		{ 100,	200,	1,	90 },
		{ 150,	300,	2,	85 },
		{ 200,	400,	3,	80 },
		{ 250,	500,	4,	75 },
		{ 300,	600,	5,	70 },
		{ 350,	700,	6,	65 },
		{ 400,	800,	7,	60 },
		{ 450,	900,	8,	55 } };

	/// <summary>
	/// Highest luck (100 - threshold) over the cats, the full length of the luck bar.
	/// </summary>
	public static float GetCatLuckMaxValue()
	{
		float max = 0f;
		for (int i = 0; i < CatRewardInfo.GetLength(0); i++)
		{
			max = Mathf.Max(max, 100 - CatRewardInfo[i, 3]);
		}
		return max;
	}

	/// <summary>
	/// Highest gold a cat can bring, the full length of the gold bar.
	/// </summary>
	public static float GetCatSeedMaxValue()
	{
		float max = 0f;
		for (int i = 0; i < CatRewardInfo.GetLength(0); i++)
		{
			max = Mathf.Max(max, CatRewardInfo[i, 1]);
		}
		return max;
	}

	//--------------------------------------------------------------------------------------------
	// 보상

	/// <summary>
	/// Daily gift by day: 0 cash, 1 cube, 2 cash, 3 batteries, 4 furniture, 5 boosters, 6 coupon.
	/// </summary>
	public static readonly int[] DailyItemCount = { 5, 1, 10, 3, 1, 2, 1 };

	/// <summary>
	/// [episode, act, column]: 0 cash, 1 blueprint type (0 none), 2 gold, 3 gold given instead of a
	/// blueprint that can no longer be had.
	/// </summary>
	public static readonly int[,,] ClearReward = {
		{ { 5,	1,	1000,	500 },	{ 5,	1,	1500,	500 },	{ 10,	2,	2000,	1000 } },
		{ { 10,	3,	3000,	1000 },	{ 10,	3,	4000,	1000 },	{ 15,	4,	5000,	1500 } },
		{ { 15,	5,	6000,	1500 },	{ 15,	5,	7000,	1500 },	{ 20,	0,	10000,	0 } } };

	public static readonly int[,,] ClearReward_Hard = {
		{ { 10,	2,	2000,	1000 },	{ 10,	2,	3000,	1000 },	{ 15,	3,	4000,	1500 } },
		{ { 15,	4,	6000,	1500 },	{ 15,	4,	7000,	1500 },	{ 20,	5,	8000,	2000 } },
		{ { 20,	5,	10000,	2000 },	{ 20,	0,	12000,	0 },	{ 30,	0,	15000,	0 } } };

	/// <summary>
	/// Where each blueprint (types 1..5, row type - 1) drops: {episode, first act, last act, 1 on
	/// the map or 0 in survival}.
	/// </summary>
	public static readonly int[,] SATI_GetEpisode = {
		{ 0,	0,	1,	1 },
		{ 0,	2,	2,	1 },
		{ 1,	0,	1,	1 },
		{ 1,	2,	2,	1 },
		{ 2,	0,	0,	0 } };

	/// <summary>
	/// The two set mini SATIs of each SATI type (row = SATI type 0..5), as pet types.
	/// </summary>
	public static readonly int[,] SATI_SetMiniSATIType = {
		{ (int)PET_TYPES.MINISATI0,		(int)PET_TYPES.MINISATI1 },
		{ (int)PET_TYPES.MINISATI2,		(int)PET_TYPES.MINISATI3 },
		{ (int)PET_TYPES.MINISATI4,		(int)PET_TYPES.MINISATI5 },
		{ (int)PET_TYPES.MINISATI6,		(int)PET_TYPES.MINISATI7 },
		{ (int)PET_TYPES.MINISATI8,		(int)PET_TYPES.MINISATI9 },
		{ (int)PET_TYPES.MINISATI10,	(int)PET_TYPES.MINISATI11 } };

	/// <summary>
	/// Gold per upgrade of a mini SATI: [class, level 0..3] is the price from that level to the
	/// next (level 4 is the top).
	/// </summary>
	public static readonly int[,] PetUpgradePrice = {
		{ 300,	600,	1200,	2400 },
		{ 500,	1000,	2000,	4000 },
		{ 800,	1600,	3200,	6400 },
		{ 1200,	2400,	4800,	9600 } };

	/// <summary>
	/// Bounds of the difficulty levels 0..4 shown before a stage: the ratio of the stage's
	/// recommended damage to the player's damage is compared with these in order, and the level is
	/// the number of bounds it exceeds.
	/// </summary>
	public static readonly float[] DifficultySection = { 0.8f, 1.0f, 1.3f, 1.7f };

	/// <summary>
	/// Counts shown with an advertisement reward for the player's level: gold of a seed reward,
	/// boosters, the cube grade (0 bronze, 1 silver, 2 gold) or tickets.
	/// </summary>
	public static int GetLevelOfAdvertise(SelectedReward reward, int userLevel)
	{
		int retval = 0;

		switch (reward)
		{
		case SelectedReward.Seed:
			retval = 100 + 20 * userLevel;
			break;
		case SelectedReward.BombItems:
		case SelectedReward.RevivalItems:
		case SelectedReward.ChanceItems:
			retval = 1 + userLevel / 20;
			break;
		case SelectedReward.Cube:
			if (userLevel < 10)			retval = 0;
			else if (userLevel < 25)	retval = 1;
			else						retval = 2;
			break;
		case SelectedReward.NormalTicket:
			retval = 1;
			break;
		}

		return retval;
	}

	//--------------------------------------------------------------------------------------------
	// 상점

	/// <summary>
	/// Rows 0 battery pack, 1 item pack: {count, gold, cash price}.
	/// </summary>
	public static readonly int[,] SaleStoreItem = {
		{ 5,	1000,	30 },
		{ 3,	2000,	50 } };

	/// <summary>
	/// [pack, which, item]: pack 0 gold, 1..3 SATI 4..6; which 0 when the SATI is owned (or the
	/// paid row of the gold pack), 1 when the pack brings the SATI too; item 0 gems, 1 gold,
	/// 2 rare tickets.
	/// </summary>
	public static readonly int[,,] LimitedPackageItem = {
		{ { 30,	20000,	1 },	{ 30,	20000,	1 } },
		{ { 60,	10000,	2 },	{ 20,	5000,	1 } },
		{ { 60,	10000,	2 },	{ 20,	5000,	1 } },
		{ { 60,	10000,	2 },	{ 20,	5000,	1 } } };

	/// <summary>
	/// Whether each limited package may be offered (above 0): gold, SATI 4, 5, 6.
	/// </summary>
	public static readonly int[] LimitedPackage_Probability = { 50, 50, 50, 50 };

	/// <summary>
	/// Gems of the special purchase by its level 0..2 (250%, 300%, 350% of the 20 gems of the 10-gem product).
	/// </summary>
	public static readonly int[] SpecialGemPurchaseCount = { 50, 60, 70 };

	/// <summary>
	/// Price shown when the store has not sent its product list.
	/// </summary>
	public static ProductInfo GetDefaultProductInto(StoreItemID storeItemID)
	{
		string price = string.Empty;

		switch (storeItemID)
		{
		case StoreItemID.TestGem10:				price = "$0.99";	break;
		case StoreItemID.TestGem60:				price = "$4.99";	break;
		case StoreItemID.TestGem120:			price = "$9.99";	break;
		case StoreItemID.TestGem240:			price = "$19.99";	break;
		case StoreItemID.TestGem600:			price = "$49.99";	break;
		case StoreItemID.LimitedPackage_Gold:	price = "$2.99";	break;
		case StoreItemID.LimitedPackage_SATI4:
		case StoreItemID.LimitedPackage_SATI5:
		case StoreItemID.LimitedPackage_SATI6:	price = "$9.99";	break;
		case StoreItemID.SpecialPurchase:		price = "$0.99";	break;
		}

		return new ProductInfo(price, string.Empty, "USD");
	}

	//--------------------------------------------------------------------------------------------
	// 주스, 파워업

	/// <summary>
	/// Fruit a juice bottle holds at a bottle level (0 first): the fruit's base times level + 1.
	/// </summary>
	public static int GetJuiceMaxCountForLevel(JuiceType type, int level)
	{
		int baseCount = 50;

		switch (type)
		{
		case JuiceType.Apple:		baseCount = 100;	break;
		case JuiceType.BigApple:	baseCount = 30;		break;
		case JuiceType.Pear:		baseCount = 60;		break;
		case JuiceType.Orange:		baseCount = 60;		break;
		case JuiceType.Banana:		baseCount = 20;		break;
		case JuiceType.Strawberry:	baseCount = 60;		break;
		case JuiceType.Pineapple:	baseCount = 50;		break;
		case JuiceType.Watermelon:	baseCount = 40;		break;
		case JuiceType.Peach:		baseCount = 30;		break;
		}

		if (level < 0)
		{
			level = 0;
		}

		return baseCount * (level + 1);
	}

	// Weights (summing to 100) of the power-up pages, indexed by PowerUp: UpgradeSATI, Earth,
	// Item_Bomb, Item_Revival, UpgradePet, Item_Random, Blueprint, GetPet, Fusion, DoubleSlot,
	// SATI03, SATI05, SATI06. Each special mode offers its own SATI.
	public static readonly float[] PowerUpValue_Normal		= { 20f, 20f, 10f, 10f, 15f, 5f, 5f, 5f, 5f, 5f, 0f, 0f, 0f };
	public static readonly float[] PowerUpValue_Boss		= { 15f, 15f, 10f, 10f, 15f, 5f, 5f, 5f, 5f, 5f, 10f, 0f, 0f };
	public static readonly float[] PowerUpValue_OceanHero	= { 15f, 15f, 10f, 10f, 15f, 5f, 5f, 5f, 5f, 5f, 0f, 10f, 0f };
	public static readonly float[] PowerUpValue_SafeReturn	= { 15f, 15f, 10f, 10f, 15f, 5f, 5f, 5f, 5f, 5f, 0f, 0f, 10f };

	//--------------------------------------------------------------------------------------------

	static float[,] FurnitureTable(float first, float step)
	{
		int kinds = System.Enum.GetValues(typeof(furniture)).Length;
		float[,] table = new float[kinds, FurnitureVariants];

		for (int n = 0; n < kinds; n++)
		{
			for (int i = 0; i < FurnitureVariants; i++)
			{
				table[n, i] = (n == (int)furniture.CAT) ? 0f : first + step * i;
			}
		}

		return table;
	}

	static int[,] FurniturePrice(int step)
	{
		int kinds = System.Enum.GetValues(typeof(furniture)).Length;
		int[,] table = new int[kinds, FurnitureVariants];

		for (int n = 0; n < kinds; n++)
		{
			for (int i = 0; i < FurnitureVariants; i++)
			{
				table[n, i] = step * i;
			}
		}

		return table;
	}
}
