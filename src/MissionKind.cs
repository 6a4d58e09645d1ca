/// <summary>
/// Daily mission kinds: A_ missions are counted in play, B_ missions in the lobby and the home.
/// </summary>
public enum MissionKind
{
	None = 0,

	// 적 처치
	A_1_EnemiesKill_Apple,
	A_1_EnemiesKill_BigApple,
	A_1_EnemiesKill_Pear,
	A_1_EnemiesKill_Orange,
	A_1_EnemiesKill_Strawberry,
	A_1_EnemiesKill_Pineapple,
	A_1_EnemiesKill_Watermelon,
	A_1_EnemiesKill_Banana,
	A_1_EnemiesKill_StarFruits,

	// 우주선 처치
	A_1_EnemiesKill_AppleShip,
	A_1_EnemiesKill_OrangeShip,
	A_1_EnemiesKill_StrawberryShip,
	A_1_EnemiesKill_PineappleShip,
	A_1_EnemiesKill_WatermelonShip,

	// 보스 처치
	A_1_EnemiesKill_AppleBoss,
	A_1_EnemiesKill_BigAppleBoss,
	A_1_EnemiesKill_PearBoss,
	A_1_EnemiesKill_OrangeBoss,
	A_1_EnemiesKill_PineappleBoss,
	A_1_EnemiesKill_StrawberryBoss,
	A_1_EnemiesKill_WatermelonBoss,

	B_1_GetGold,
	B_1_GoCat,
	B_1_GamePlay,

	A_1_GameClear_Star2,
	A_1_GameClear_Star3,
	A_2_OneGameCombo,
	A_2_OneShotCombo,

	// 가구 골드 수확
	B_3_CenterEmblem_GetGold,
	B_3_WallDeco_GetGold,
	B_3_Instrument_GetGold,
	B_3_Computer_GetGold,
	B_3_Audio_GetGold,
	B_3_TV_GetGold,
	B_3_Carpet_GetGold,
	B_3_Refrigerator_GetGold,
	B_3_Floor_GetGold,
	B_3_Wall_GetGold,

	B_5_InvitedFriend,
	B_5_ShareGacha,
	B_5_ShareHome,
}

/// <summary>
/// Rewards of the daily missions. The value is the frame of the reward sprite, None first.
/// </summary>
public enum MissionReward
{
	None = 0,
	Gold,
	Cash,
	NormalCube,
	SilverCube,
	GoldCube,
	NormalTicket,
	RareTicket,
	Battery,
	Blueprint,
	Furniture,
}
