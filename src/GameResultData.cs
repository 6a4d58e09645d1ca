/// <summary>
/// 게임 결과. What one finished stage gives, as Popup_Result works it out in Init and shows it in
/// the count-up: the wallet and level before the stage (Default*), the score, exp and gold it
/// earned, the level-up rewards, and the stage's record as it was before this play.
/// </summary>
public class GameResultData
{
	// 스테이지 전 상태
	public int			DefaultLevel;
	public int			DefaultExp;
	public float		DefaultGold;
	public int			DefaultCash;
	public int			DefaultScoreLevel;
	public bool			DefaultClearHiddenMission;

	public bool			IsClear;

	// 이번 판
	public int			TotalScore;
	public int			HighScore;
	public float		GetTotalExp;
	public int			GetGold;
	public int			GetBonusGold;

	// 레벨업 보상
	public bool			IsLevelUp;
	public int			LevelUpGold;
	public int			LevelUpCash;
	public int			LevelUpCoinSlot;

	public StageInfo	stageInfo;
}
