/*
 * Holds fixed tables and two lookups for daily missions: reward weights and amounts for clearing
 * one mission by difficulty row and for clearing all missions, a target value chosen by mission
 * kind and level, and the localized description text for a mission. GetMissionStandardValue and
 * GetMissionString keep no state and do not call each other. Both switch on MissionKind, so a new
 * kind needs a case in each. Without one, its target is 0 and its text key is built from its enum
 * name.
 */
using UnityEngine;

/// <summary>
/// Has no instance fields and every member is static, so the struct only groups the tables and
/// lookups.
/// </summary>
public struct CVDailyMission
{
	/// <summary>
	/// Rows are difficulty and columns are three reward choices; each row sums to 100 (Easy
	/// 30+20+50, Normal 40+30+30), so keep that total when editing a row.
	/// </summary>
	public static readonly int[,] MissionClearRewardProb	= { { 30, 20, 50 }
															  ,{ 40, 30, 30 }
															  ,{ 30, 20, 50 }};	//Easy/Normal/Hard

	/// <summary>
	/// Indexed as [difficulty, column, pair]: the middle index lines up with the three columns of
	/// MissionClearRewardProb, and each innermost pair holds two amounts in non-decreasing order,
	/// e.g. Normal's first column is 300 and 350 and its third is 3 and 3.
	/// </summary>
	public static readonly int[,,] MissionClearRewardCount	= 	{	{{100, 150},			{200, 250},			{1, 1}		}		//Easy
																	,{{300, 350},			{400, 450},			{3, 3}		}		//Normal
																	,{{500, 600},			{700, 800},			{1, 1}		}	};	//Hard

	/// <summary>
	/// Eleven weights summing to 100 (15+12+15+3+13+10+5+10+7+5+5); their order must match the rows
	/// of MissionAllClearRewardCount, and the trailing labels tie each index across both tables.
	/// </summary>
	public static readonly int[] MissionAllClearRewardProb	= {	15		//BaseGold
																,12		//EarthPeople
																,15		//EarthDrug
																,3		//Med_EarthHeal
																,13		//Med_EarthFeed
																,10		//Med_EarthPurity
																,5		//Comp_Piercing1
																,10		//Comp_Evolution1
																,7		//Comp_TimeStop
																,5		//Comp_Bazooka
																,5	};	//Comp_Critical

	/// <summary>
	/// One pair per entry of MissionAllClearRewardProb at the same index, e.g. index 0 holds 1000
	/// and 1500 and index 2 holds 2 and 2.
	/// </summary>
	public static readonly int[,] MissionAllClearRewardCount	= 	{	{1000		,1500}		//BaseGold
																	,{2000		,2500}		//EarthPeople
																	,{2			,2}			//EarthDrug
																	,{1			,1}			//Med_EarthHeal
																	,{1			,1}			//Med_EarthFeed
																	,{2			,2}			//Med_EarthPurity
																	,{3			,3}			//Comp_Piercing1
																	,{1			,1}			//Comp_Evolution1
																	,{1			,1}			//Comp_TimeStop
																	,{1			,1}			//Comp_Bazooka
																	,{1			,1}		};	//Comp_Critical

	/// <summary>
	/// Three entries, the same count as the reward columns of MissionClearRewardProb.
	/// </summary>
	public static readonly int[] ForceMissionClearRewardCount				= {1,100,200};
	public static readonly int ForceMissionAllClearRewardCount_Gold				= 500;

	/// <summary>
	/// Returns the target for a mission kind at level 0, 1 or 2. Fruit-kill kinds fill a 3x3 table
	/// whose row is the level and whose column is drawn at random, so repeated calls can differ.
	/// Every other listed kind fills a one-row table read straight by level. Kinds not listed leave
	/// both tables null and return 0.
	/// </summary>
	public static int GetMissionStandardValue(MissionKind mKind, int level)
	{
	    int[] arrayValue = null;
	    int[,] my2DimArrayValue = null;
		int retval = 0;

        // Each case allocates its own array on every call, even where the numbers match another
        // case, so one kind can be retuned without touching the others.
        switch (mKind)
        {
                // 적 처치
            // 사과 처치 0 1 2
            case MissionKind.A_1_EnemiesKill_Apple:
                // One row per level: at level 1, Apple yields one of 150, 200 or 250.
                my2DimArrayValue = new int[3, 3] { { 50, 80, 100 }, { 150, 200, 250 }, { 400, 450, 500 } };
                break;
            // 큰사과 처치 0 1 2
            case MissionKind.A_1_EnemiesKill_BigApple:
                my2DimArrayValue = new int[3, 3] { { 50, 80, 100 }, { 150, 200, 250 }, { 400, 450, 500 } };
                break;
            // 배 처치 0 1 2
            case MissionKind.A_1_EnemiesKill_Pear:
                my2DimArrayValue = new int[3, 3] { { 50, 80, 100 }, { 150, 200, 250 }, { 400, 450, 500 } };
                break;
            // 오렌지 처치 0 1 2
            case MissionKind.A_1_EnemiesKill_Orange:
                my2DimArrayValue = new int[3, 3] { { 50, 80, 100 }, { 150, 200, 250 }, { 400, 450, 500 } };
                break;
            // 딸기 처치 0 1 2
            case MissionKind.A_1_EnemiesKill_Strawberry:
                my2DimArrayValue = new int[3, 3] { { 30, 40, 50 }, { 80, 90, 100 }, { 130, 140, 150 } };
                break;
            // 파인애플 처치 0 1 2
            case MissionKind.A_1_EnemiesKill_Pineapple:
                my2DimArrayValue = new int[3, 3] { { 10, 20, 30 }, { 30, 40, 50 }, { 80, 90, 100 } };
                break;
            // 수박 처치 0 1 2
            case MissionKind.A_1_EnemiesKill_Watermelon:
                my2DimArrayValue = new int[3, 3] { { 30, 40, 50 }, { 80, 90, 100 }, { 130, 140, 150 } };
                break;
            // 바나나 처치 0 1 2
            case MissionKind.A_1_EnemiesKill_Banana:
                my2DimArrayValue = new int[3, 3] { { 30, 40, 50 }, { 80, 90, 100 }, { 130, 140, 150 } };
                break;
            // 별이 처치
            case MissionKind.A_1_EnemiesKill_StarFruits:
                // Unlike the other fruit kinds this is a one-row table, so the target is fixed:
                // level 2 gives 5.
                arrayValue = new int[3] { 1, 3, 5 };
                break;

            // 사과우주선 처치 0,1,2
            case MissionKind.A_1_EnemiesKill_AppleShip:
                arrayValue = new int[3] { 1, 5, 10 };
                break;
            // 오렌지우주선 처치 0,1,2
            case MissionKind.A_1_EnemiesKill_OrangeShip:
                arrayValue = new int[3] { 1, 5, 10 };
                break;
            // 딸기우주선 처치 0,1,2
            case MissionKind.A_1_EnemiesKill_StrawberryShip:
                arrayValue = new int[3] { 1, 5, 10 };
                break;
            // 파인애플우주선 처치 0,1,2
            case MissionKind.A_1_EnemiesKill_PineappleShip:
                arrayValue = new int[3] { 1, 5, 10 };
                break;
            // 수박우주선 처치 0,1,2
            case MissionKind.A_1_EnemiesKill_WatermelonShip:
                arrayValue = new int[3] { 1, 5, 10 };
                break;

            // 사과보스 처치 0 1 2
            case MissionKind.A_1_EnemiesKill_AppleBoss:
                arrayValue = new int[3] { 1, 3, 5 };
                break;
            // 큰사과보스 처치 0 1 2
            case MissionKind.A_1_EnemiesKill_BigAppleBoss:
                arrayValue = new int[3] { 1, 3, 5 };
                break;
            // 배보스 처치 0 1 2
            case MissionKind.A_1_EnemiesKill_PearBoss:
                arrayValue = new int[3] { 1, 3, 5 };
                break;
            // 오렌지보스 처치 0 1 2
            case MissionKind.A_1_EnemiesKill_OrangeBoss:
                arrayValue = new int[3] { 1, 3, 5 };
                break;
            // 파인애플보스 처치 0 1 2
            case MissionKind.A_1_EnemiesKill_PineappleBoss:
                arrayValue = new int[3] { 1, 3, 5 };
                break;
            // 딸기보스 처치 0 1 2
            case MissionKind.A_1_EnemiesKill_StrawberryBoss:
                arrayValue = new int[3] { 1, 3, 5 };
                break;
            // 수박보스 처치 0 1 2
            case MissionKind.A_1_EnemiesKill_WatermelonBoss:
                arrayValue = new int[3] { 1, 3, 5 };
                break;

                // 골드획득
            case MissionKind.B_1_GetGold:
                arrayValue = new int[3] { 1000, 2000, 3000 };
                break;
                // 출석체크
            case MissionKind.B_1_GoCat:
                // Levels 0 and 1 both give 1; only level 2 raises the target to 2.
                arrayValue = new int[3] { 1, 1, 2 };
                break;
                // 게임플레이
            case MissionKind.B_1_GamePlay:
				arrayValue = new int[3] { 3, 5, 10 };
                break;

                // 스테이지 완료, 별2
            case MissionKind.A_1_GameClear_Star2:
                arrayValue = new int[3] { 1, 3, 5 };
                break;
                // 스테이지 완료, 별3
            case MissionKind.A_1_GameClear_Star3: 
                arrayValue = new int[3] { 1, 3, 5 };
                break;

                // 원투뻥
            case MissionKind.A_2_OneGameCombo: 
                arrayValue = new int[3] { 20, 50, 100 };
                break;
                // 한방콤보
            case MissionKind.A_2_OneShotCombo: 
                arrayValue = new int[3] { 5, 10, 20 };
                break;

            case MissionKind.B_3_CenterEmblem_GetGold:
                arrayValue = new int[3] { 1, 3, 5 };
                break;
            case MissionKind.B_3_WallDeco_GetGold: 
                arrayValue = new int[3] { 1, 3, 5 };
                break;
            case MissionKind.B_3_Instrument_GetGold: 
                arrayValue = new int[3] { 1, 3, 5 };
                break;
            case MissionKind.B_3_Computer_GetGold: 
                arrayValue = new int[3] { 1, 3, 5 };
                break;
            case MissionKind.B_3_Audio_GetGold:
                arrayValue = new int[3] { 1, 3, 5 };
                break;
            case MissionKind.B_3_TV_GetGold:
                arrayValue = new int[3] { 1, 3, 5 };
                break;
            case MissionKind.B_3_Carpet_GetGold:
                arrayValue = new int[3] { 1, 3, 5 };
                break;
            case MissionKind.B_3_Refrigerator_GetGold:
                arrayValue = new int[3] { 1, 3, 5 };
                break;
            case MissionKind.B_3_Floor_GetGold: 
                arrayValue = new int[3] { 1, 3, 5 };
                break;
            case MissionKind.B_3_Wall_GetGold:
                arrayValue = new int[3] { 1, 3, 5 };
                break;

                // 친구초대
            case MissionKind.B_5_InvitedFriend:
				arrayValue = new int[3] { 3, 5, 10 };
                break;
                // 별지기 만들때 공유
            case MissionKind.B_5_ShareGacha:
                // Every level holds the same value, so the target is 1 whatever the level.
                arrayValue = new int[3] { 1, 1, 1 };
                break;
                // 꾸미기 저장할때 공유
            case MissionKind.B_5_ShareHome:
                arrayValue = new int[3] { 1, 1, 1 };
                break;

        }

		// The one-row table is checked first. A level of 3 or more fails its length test, and
		// retval stays 0 when neither table applies.
		if(arrayValue != null && arrayValue.Length > level)
		{
			retval = arrayValue[level];
		}
		else if(my2DimArrayValue != null && my2DimArrayValue.Length > level)
        {
 			// UnityEngine's integer Random.Range excludes its upper bound, so the column is 0, 1
 			// or 2 with equal chance; Pineapple at level 0 gives 10, 20 or 30.
 			retval = my2DimArrayValue[level, Random.Range(0,3)];
        }

		return retval;
	}

	/// <summary>
	/// Builds the description in two passes, choosing a noun and then a localization key for the
	/// kind. It then formats the localized template with the noun and count, or with the count
	/// alone.
	/// </summary>
	public static string GetMissionString(MissionKind mKind, int count)
	{
		string retval 		= string.Empty;
		string KeyStr_Noun		= string.Empty;
		string KeyStr_Descript	= string.Empty;

		// First pass picks only the noun. Fruit, ship and boss kinds get a name from GameData by a
		// fixed number. The two star-clear kinds get the star count as literal text. Furniture
		// kinds get the name GameData returns for that furniture category. Other kinds keep an
		// empty noun.
		switch (mKind)
		{
		case MissionKind.A_1_EnemiesKill_Apple:
			KeyStr_Noun = GameData.SetPronounFruitName(10);
			break;
		case MissionKind.A_1_EnemiesKill_BigApple:
			KeyStr_Noun = GameData.SetPronounFruitName(20);
			break;
		case MissionKind.A_1_EnemiesKill_Pear:
			KeyStr_Noun = GameData.SetPronounFruitName(30);
			break;
		case MissionKind.A_1_EnemiesKill_Orange:
			KeyStr_Noun = GameData.SetPronounFruitName(40);
			break;
		case MissionKind.A_1_EnemiesKill_Strawberry:
			KeyStr_Noun = GameData.SetPronounFruitName(50);
			break;
		case MissionKind.A_1_EnemiesKill_Pineapple:
			KeyStr_Noun = GameData.SetPronounFruitName(60);
			break;
		case MissionKind.A_1_EnemiesKill_Watermelon:
			KeyStr_Noun = GameData.SetPronounFruitName(70);
			break;
		case MissionKind.A_1_EnemiesKill_Banana:
            // From Banana through the ships, SetFruitName is called instead of SetPronounFruitName
            // used by the other fruits and bosses.
            KeyStr_Noun = GameData.SetFruitName(80);
			break;
        case MissionKind.A_1_EnemiesKill_StarFruits:
            KeyStr_Noun = GameData.SetFruitName(90);
            break;

		case MissionKind.A_1_EnemiesKill_AppleShip:
            KeyStr_Noun = GameData.SetFruitName(100);
			break;
		case MissionKind.A_1_EnemiesKill_OrangeShip:
            KeyStr_Noun = GameData.SetFruitName(110);
			break;
		case MissionKind.A_1_EnemiesKill_StrawberryShip:
            KeyStr_Noun = GameData.SetFruitName(120);
			break;
		case MissionKind.A_1_EnemiesKill_PineappleShip:
            KeyStr_Noun = GameData.SetFruitName(130);
			break;
		case MissionKind.A_1_EnemiesKill_WatermelonShip:
            KeyStr_Noun = GameData.SetFruitName(140);
			break;

		case MissionKind.A_1_EnemiesKill_AppleBoss:
			KeyStr_Noun = GameData.SetPronounFruitName(1000);
			break;
		case MissionKind.A_1_EnemiesKill_BigAppleBoss:
			KeyStr_Noun = GameData.SetPronounFruitName(1020);
			break;
		case MissionKind.A_1_EnemiesKill_PearBoss:
			KeyStr_Noun = GameData.SetPronounFruitName(1010);
			break;
		case MissionKind.A_1_EnemiesKill_OrangeBoss:
			KeyStr_Noun = GameData.SetPronounFruitName(1030);
			break;
		case MissionKind.A_1_EnemiesKill_StrawberryBoss:
			KeyStr_Noun = GameData.SetPronounFruitName(1040);
			break;
		case MissionKind.A_1_EnemiesKill_PineappleBoss:
			KeyStr_Noun = GameData.SetPronounFruitName(1050);
			break;
		case MissionKind.A_1_EnemiesKill_WatermelonBoss:
			KeyStr_Noun = GameData.SetPronounFruitName(1060);
			break;
		case MissionKind.A_1_GameClear_Star2:
			KeyStr_Noun = "2";
			break;
		case MissionKind.A_1_GameClear_Star3:
			KeyStr_Noun = "3";
			break;
		case MissionKind.B_3_CenterEmblem_GetGold:
			KeyStr_Noun = GameData.GetCurrentFurnitureName(CV.furniture.CENTER_EMBLEM);
			break;
		case MissionKind.B_3_WallDeco_GetGold:
			KeyStr_Noun = GameData.GetCurrentFurnitureName(CV.furniture.WALL_DECO);
			break;
		case MissionKind.B_3_Instrument_GetGold:
			KeyStr_Noun = GameData.GetCurrentFurnitureName(CV.furniture.INSTRUMENT);
			break;
		case MissionKind.B_3_Computer_GetGold:
			KeyStr_Noun = GameData.GetCurrentFurnitureName(CV.furniture.COMPUTER);
			break;
		case MissionKind.B_3_Audio_GetGold:
			KeyStr_Noun = GameData.GetCurrentFurnitureName(CV.furniture.AUDIO);
			break;
		case MissionKind.B_3_TV_GetGold:
			KeyStr_Noun = GameData.GetCurrentFurnitureName(CV.furniture.TV);
			break;
		case MissionKind.B_3_Carpet_GetGold:
			KeyStr_Noun = GameData.GetCurrentFurnitureName(CV.furniture.CARPET);
			break;
		case MissionKind.B_3_Refrigerator_GetGold:
			KeyStr_Noun = GameData.GetCurrentFurnitureName(CV.furniture.REFRIGERATOR);
			break;
		case MissionKind.B_3_Floor_GetGold:
			KeyStr_Noun = GameData.GetCurrentFurnitureName(CV.furniture.FLOOR);
			break;
		case MissionKind.B_3_Wall_GetGold:
			KeyStr_Noun = GameData.GetCurrentFurnitureName(CV.furniture.WALL);
			break;

		default:
			break;
		}

		// Second pass picks the key. It lists exactly the kinds that got a noun above, so each key
		// chosen here is formatted with the noun as argument 0 and the count as argument 1.
		switch (mKind)
		{
		case MissionKind.A_1_EnemiesKill_Apple:
		case MissionKind.A_1_EnemiesKill_BigApple:
		case MissionKind.A_1_EnemiesKill_Pear:
		case MissionKind.A_1_EnemiesKill_Orange:
		case MissionKind.A_1_EnemiesKill_Strawberry:
		case MissionKind.A_1_EnemiesKill_Pineapple:
		case MissionKind.A_1_EnemiesKill_Watermelon:
		case MissionKind.A_1_EnemiesKill_Banana:
		case MissionKind.A_1_EnemiesKill_AppleShip:
		case MissionKind.A_1_EnemiesKill_OrangeShip:
		case MissionKind.A_1_EnemiesKill_StrawberryShip:
		case MissionKind.A_1_EnemiesKill_PineappleShip:
        case MissionKind.A_1_EnemiesKill_WatermelonShip:
		case MissionKind.A_1_EnemiesKill_AppleBoss:
		case MissionKind.A_1_EnemiesKill_PearBoss:
		case MissionKind.A_1_EnemiesKill_BigAppleBoss:
		case MissionKind.A_1_EnemiesKill_OrangeBoss:
		case MissionKind.A_1_EnemiesKill_StrawberryBoss:
		case MissionKind.A_1_EnemiesKill_PineappleBoss:
		case MissionKind.A_1_EnemiesKill_WatermelonBoss:
        case MissionKind.A_1_EnemiesKill_StarFruits:
			KeyStr_Descript = "DMEnemiesKill";
			break;

		case MissionKind.A_1_GameClear_Star2:
		case MissionKind.A_1_GameClear_Star3:
			KeyStr_Descript = "DMGameClearStar";
			break;

		case MissionKind.B_3_CenterEmblem_GetGold:
		case MissionKind.B_3_WallDeco_GetGold:
		case MissionKind.B_3_Instrument_GetGold:
		case MissionKind.B_3_Computer_GetGold:
		case MissionKind.B_3_Audio_GetGold:
		case MissionKind.B_3_TV_GetGold:
		case MissionKind.B_3_Carpet_GetGold:
		case MissionKind.B_3_Refrigerator_GetGold:
		case MissionKind.B_3_Floor_GetGold:
		case MissionKind.B_3_Wall_GetGold:
			KeyStr_Descript = "DMFurnitureGetGold";
			break;

		default:
			break;
		}


		// Kinds without a fixed key, such as B_1_GetGold or A_2_OneShotCombo, derive the key from
		// the enum name.
		if(string.IsNullOrEmpty(KeyStr_Descript))
		{
			KeyStr_Descript = "DM";

			// Splitting on '_' and skipping the first two parts drops both the group letter and
			// the number: B_1_GetGold gives "DMGetGold" and B_5_ShareHome gives "DMShareHome". Any
			// further parts are joined without underscores.
			string[] name = mKind.ToString().Split('_');
			for(int i = 0; i < name.Length; i++)
			{
				if(i >= 2)	// A or B는 뺀다.
				{
					KeyStr_Descript += name[i];
				}
			}
			// Only the count is passed here, as argument 0, so these templates must not reference
			// a second argument or string.Format throws a FormatException.
			retval = string.Format(Localization.instance.Get(KeyStr_Descript), count);
		}
		else
		{
			retval = string.Format(Localization.instance.Get(KeyStr_Descript), KeyStr_Noun, count);
		}


		return retval;
	}
}
