/// <summary>
/// Level of the enemies of a stage. Levels count the stages played through: episode * 30 +
/// stage (0..89 in normal mode), hard mode adding 30, so a later stage always has stronger
/// enemies.
/// </summary>
public static class CVEnemiesLevel
{
	const int StagesPerEpisode = 30;
	const int HardLevelBonus = 30;

	public static int GetLevelOfEnemies(int MissionLevel, int EpisodeIndex, int StageIndex)
	{
		int level = EpisodeIndex * StagesPerEpisode + StageIndex;

		if (MissionLevel > 0)
		{
			level += HardLevelBonus;
		}

		if (level < 0)
		{
			level = 0;
		}

		return level;
	}

	/// <summary>
	/// The ships follow the enemies of the stage.
	/// </summary>
	public static int GetLevelOfShip(int MissionLevel, int EpisodeIndex, int StageIndex)
	{
		return GetLevelOfEnemies(MissionLevel, EpisodeIndex, StageIndex);
	}

	/// <summary>
	/// Level on the UI scale, 0-based (the callers show it plus one). The enemy levels are shown as
	/// they are for every kind; a negative level (enemy not in the stage) stays negative.
	/// </summary>
	public static int ConvertToUILevel(EnemiesType enemiesType, int level)
	{
		return level;
	}
}
