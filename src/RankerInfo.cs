/// <summary>
/// One row of a stage's ranking list: the ranker's name and score. The player's own row is
/// named "MyBMK" (Mng_Ranking, Mng_Server.RenewBot).
/// </summary>
public class RankerInfo
{
	public string Name = string.Empty;
	public int Score;

	public RankerInfo()
	{
	}

	public RankerInfo(string name, int score)
	{
		Name = name;
		Score = score;
	}
}
