/// <summary>
/// 스테이지 정보 (StageManager.GetStageInfo). What one stage holds: its play type, the energy a start
/// costs, the score a star needs and the level of each enemy kind that appears in it. A level of -1
/// means the enemy does not appear in the stage (MessageBox_Ready shows no icon, SpineRefs loads no
/// skeleton, Mng_Dialogue finds no boss).
/// </summary>
public class StageInfo
{
	public int MissionLevel;
	public int EpisodeIndex;
	public int StageIndex;

	public PlayType playType = PlayType.Normal;

	// 게임 시작에 드는 전기(피로도)
	public int NeedCoin = 1;

	// 별 기준 점수: 0 -> 별 1개, 1 -> 별 2개, 2 -> 별 3개, 3 은 점수 게이지의 끝
	public int ScoreLimit0;
	public int ScoreLimit1;
	public int ScoreLimit2;
	public int ScoreLimit3;

	// 일반 과일
	public int Level_Apple = -1;
	public int Level_AppleHard = -1;
	public int Level_Pear = -1;
	public int Level_Orange = -1;
	public int Level_Strawberry = -1;
	public int Level_Pineapple = -1;
	public int Level_Watermelon = -1;
	public int Level_Banana = -1;
	public int Level_Kiwano = -1;

	// 드랍쉽
	public int Level_DropShipApple = -1;
	public int Level_DropShipOrange = -1;
	public int Level_DropShipStrawberry = -1;
	public int Level_DropShipPineapple = -1;
	public int Level_DropShipWatermelon = -1;

	// 보스
	public int Level_BossApple = -1;
	public int Level_BossAppleHard = -1;
	public int Level_BossPear = -1;
	public int Level_BossOrange = -1;
	public int Level_BossStrawberry = -1;
	public int Level_BossPineapple = -1;
	public int Level_BossWatermelon = -1;

	public StageInfo()
	{
	}

	public StageInfo(int missionLevel, int episodeIndex, int stageIndex)
	{
		MissionLevel = missionLevel;
		EpisodeIndex = episodeIndex;
		StageIndex = stageIndex;
	}

	/// <summary>
	/// Stars a score earns in this stage: one for each of ScoreLimit0..2 reached, 0 to 3. Survival
	/// and pet-party stages have no star line (Mng_Score shows no limits there), so they give none.
	/// </summary>
	public int GetScoreLevel(int score)
	{
		if (playType == PlayType.Survival || playType == PlayType.PetParty)
		{
			return 0;
		}

		int level = 0;
		if (score >= ScoreLimit0) level = 1;
		if (score >= ScoreLimit1) level = 2;
		if (score >= ScoreLimit2) level = 3;

		return level;
	}

	/// <summary>
	/// Sets the level of one enemy kind (kinds without a field are ignored).
	/// </summary>
	public void SetLevel(EnemiesType enemiesType, int level)
	{
		switch (enemiesType)
		{
		case EnemiesType.Apple:					Level_Apple = level;				break;
		case EnemiesType.AppleHard:				Level_AppleHard = level;			break;
		case EnemiesType.Pear:					Level_Pear = level;					break;
		case EnemiesType.Orange:				Level_Orange = level;				break;
		case EnemiesType.Strawberry:			Level_Strawberry = level;			break;
		case EnemiesType.Pineapple:				Level_Pineapple = level;			break;
		case EnemiesType.Watermelon:			Level_Watermelon = level;			break;
		case EnemiesType.Banana:				Level_Banana = level;				break;
		case EnemiesType.Kiwano:				Level_Kiwano = level;				break;

		case EnemiesType.DropShipApple:			Level_DropShipApple = level;		break;
		case EnemiesType.DropShipOrange:		Level_DropShipOrange = level;		break;
		case EnemiesType.DropShipStrawberry:	Level_DropShipStrawberry = level;	break;
		case EnemiesType.DropShipPineapple:		Level_DropShipPineapple = level;	break;
		case EnemiesType.DropShipWatermelon:	Level_DropShipWatermelon = level;	break;

		case EnemiesType.BossApple:				Level_BossApple = level;			break;
		case EnemiesType.BossAppleHard:			Level_BossAppleHard = level;		break;
		case EnemiesType.BossPear:				Level_BossPear = level;				break;
		case EnemiesType.BossOrange:			Level_BossOrange = level;			break;
		case EnemiesType.BossStrawberry:		Level_BossStrawberry = level;		break;
		case EnemiesType.BossPineapple:			Level_BossPineapple = level;		break;
		case EnemiesType.BossWatermelon:		Level_BossWatermelon = level;		break;
		}
	}
}
