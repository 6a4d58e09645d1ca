/// <summary>
/// Skin of an enemy for the stage it appears in. Fruit and drop ships change skin with the act
/// (stages 0-9, 10-19, 20-29) and the episode: "1".."9" is episode * 3 + act + 1, so "1", "4" and
/// "7" are the base look of each episode and "2", "5", "8" the second. Bosses use "1".."3" by act.
/// Kinds without skins (kiwano, rock, golden fruit, the tutorial apples) give an empty name, which
/// keeps the skin they have.
/// </summary>
public static class CVSkeleton
{
	public static string GetSkinIndex(EnemiesType enemyType, int EpisodeIndex, int StageIndex)
	{
		int act = StageIndex / 10;
		if (act < 0)	act = 0;
		if (act > 2)	act = 2;

		int episode = EpisodeIndex;
		if (episode < 0)	episode = 0;
		if (episode > 2)	episode = 2;

		switch (enemyType)
		{
		case EnemiesType.Apple:
		case EnemiesType.AppleHard:
		case EnemiesType.Pear:
		case EnemiesType.Orange:
		case EnemiesType.Strawberry:
		case EnemiesType.Pineapple:
		case EnemiesType.Watermelon:
		case EnemiesType.Banana:
		case EnemiesType.Peach:
		case EnemiesType.StarFruit:
		case EnemiesType.DropShipApple:
		case EnemiesType.DropShipOrange:
		case EnemiesType.DropShipStrawberry:
		case EnemiesType.DropShipPineapple:
		case EnemiesType.DropShipWatermelon:
			return (episode * 3 + act + 1).ToString();

		case EnemiesType.BossApple:
		case EnemiesType.BossAppleHard:
		case EnemiesType.BossPear:
		case EnemiesType.BossOrange:
		case EnemiesType.BossStrawberry:
		case EnemiesType.BossPineapple:
		case EnemiesType.BossWatermelon:
			return (act + 1).ToString();
		}

		return string.Empty;
	}
}
