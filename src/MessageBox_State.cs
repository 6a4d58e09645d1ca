/*
 * Builds a long statistics popup from the player's saved record, the wallet, the pet list, clear
 * progress and stage star scores. Each section is a pair of text columns: a label column filled
 * once with localized names, and a value column rebuilt on every Refresh, where the n-th value
 * belongs to the n-th label. Init runs Refresh, then shows the box at long size and plays its show
 * animation. Closing scales the box down through Mng_UIMoving when that manager exists.
 */
using UnityEngine;

public class MessageBox_State : MessageBoxParent
{
    
    public SpriteText Fnt_Gold;
    public SpriteText Fnt_Cash;
    public SpriteText Fnt_State_Common;
    public SpriteText Fnt_State_Record;
    public SpriteText Fnt_State_AlienCount;
    public SpriteText Fnt_State_SATI;
    
    /// <summary>
    /// Value columns hold newline-separated numbers whose count and order must match the label
    /// column of the same section: 12 common lines, 4 record lines, 22 kill counts and 7 SATI
    /// lines.
    /// </summary>
    public SpriteText Fnt_State_Common_Value;
    public SpriteText Fnt_State_Record_Value;
    public SpriteText Fnt_State_AlienCount_Value;
    public SpriteText Fnt_State_SATI_Value;
    
    /// <summary>
    /// Set by the first TitleSetting call, so the label columns are written only once per instance.
    /// </summary>
    private bool TitleSettingFlag = false;

    /// <summary>
    /// Ment Key Merger
    /// </summary>
    private string EnterString(string key, bool NextLine)
    {
        // Looks up the localized text for key and appends a line break when NextLine is true. The
        // last entry of each column passes false, so the column ends without a trailing empty
        // line.
        if (NextLine)
        {
            return Mng_Text.CombineString(Localization.instance.Get(key), "\n");
        }
        else
        {
            return Localization.instance.Get(key);
        }
    }

    /// <summary>
    /// Refresh runs before Show, so the box opens with its texts already filled.
    /// </summary>
    public void Init()
    {
        Refresh();
        Show(this, MessageBoxParent.BoxSize.Long);
        Anim_Show();
    }

	public override void DieListener()
	{
		if (Mng_UIMoving.Instance != null)
		{
			Mng_UIMoving.Instance.UIMove_ScaleDown(gameObject, true, Go_BackgroundImage);
		}
	} 

    /// <summary>
    /// Title Setting
    /// </summary>
    void TitleSetting()
    {
        // Later calls return at once, because the labels depend only on localization keys and not
        // on the record.
        if (TitleSettingFlag)
        {
            return;
        }
        TitleSettingFlag = true;
        Fnt_State_Common.Text = Mng_Text.CombineString(
            EnterString("UIMs_TotalPlayTime", true),
            EnterString("UIMs_TotalPlayingGame", true),
            EnterString("UIMs_TotalClearStage", true),
            EnterString("UIMs_TotalGetGold", true),
            EnterString("UIMs_TotalGetCash", true),
            EnterString("UIMs_TotalGetPurchaseGold", true),
            EnterString("UIMs_TotalGetPurchaseCash", true),
            EnterString("UIMs_TotalGetCube", true),
            EnterString("UIMs_TotalUseGold", true),
            EnterString("UIMs_TotalUseCash", true),
            EnterString("UIMs_TotalGetFurniture", true),
			EnterString("UIMs_TotalGetStarScore", false)
		);

        Fnt_State_Record.Text = Mng_Text.CombineString(
            EnterString("UIMs_Combo", true),
            EnterString("UIMs_DangerBonus", true),
            EnterString("UIMs_Score", true),
            EnterString("UIMs_GetGold", false)
        );

        // Some kill-count labels use the plain fruit-name key and others use the pronoun key. The
        // row order must match the KillCount_ values written in Refresh.
        Fnt_State_AlienCount.Text = Mng_Text.CombineString(
            EnterString(GetKey(DictionaryEnemyType.TutorialApple), true),
            EnterString(GetPronounKey(DictionaryEnemyType.Apple), true),
            EnterString(GetPronounKey(DictionaryEnemyType.BigApple), true),
            EnterString(GetPronounKey(DictionaryEnemyType.Pear), true),
            EnterString(GetPronounKey(DictionaryEnemyType.Orange), true),
            EnterString(GetPronounKey(DictionaryEnemyType.Strawberry), true),
            EnterString(GetPronounKey(DictionaryEnemyType.Pineapple), true),
            EnterString(GetPronounKey(DictionaryEnemyType.Watermelon), true),
            EnterString(GetKey(DictionaryEnemyType.Banana), true),
            EnterString(GetKey(DictionaryEnemyType.StarFruit), true),
            EnterString(GetKey(DictionaryEnemyType.Ship_Apple), true),
            EnterString(GetKey(DictionaryEnemyType.Ship_Orange), true),
            EnterString(GetKey(DictionaryEnemyType.Ship_Strawberry), true),
            EnterString(GetKey(DictionaryEnemyType.Ship_Pineapple), true),
            EnterString(GetKey(DictionaryEnemyType.Ship_Watermelon), true),
            EnterString(GetPronounKey(DictionaryEnemyType.Boss_Apple), true),
            EnterString(GetPronounKey(DictionaryEnemyType.Boss_BigApple), true),
            EnterString(GetPronounKey(DictionaryEnemyType.Boss_Pear), true),
            EnterString(GetPronounKey(DictionaryEnemyType.Boss_Orange), true),
            EnterString(GetPronounKey(DictionaryEnemyType.Boss_Strawberry), true),
            EnterString(GetPronounKey(DictionaryEnemyType.Boss_Pineapple), true),
            EnterString(GetPronounKey(DictionaryEnemyType.Boss_Watermelon), false)
        );

        Fnt_State_SATI.Text = Mng_Text.CombineString(
            EnterString("UIMs_ShotCount", true),
            EnterString("UIMs_AccumulateRange", true),
            EnterString("UIMs_UltimateSkillShot", true),
            EnterString("UIMs_GetMiniSATI", true),
            EnterString("UIMs_SellMiniSATI", true),
            EnterString("UIMs_MiniSATICount", true),
            EnterString("UIMs_MaxPowerWaveCount", false)
        );
    }

    private string GetKey(DictionaryEnemyType eType)
    {
        // Builds the key from the enum's numeric value, so an enum value of 5 gives "FruitName5".
        // Renumbering the enum changes which localized name is shown.
        return string.Format("FruitName{0}", (int)eType);
    }

    private string GetPronounKey(DictionaryEnemyType eType)
    {
        return string.Format("PronounFruitName{0}", (int)eType);
    }
    

    /// <summary>
    /// Refresh
    /// </summary>
    void Refresh()        
    {
        TitleSetting();

        // The first UIScrollList found under this box has its clipping switched off while the
        // value texts are rewritten and switched back on at the end. Both steps are skipped when
        // no such child exists.
        UIScrollList TmpRestoreScroll = GetComponentInChildren<UIScrollList>();
        PlayerRecord _rec = RecordManager.GetRecord();
        
        if (TmpRestoreScroll != null)
        {
            TmpRestoreScroll.clipContents = false;
            TmpRestoreScroll.clipWhenMoving = false;
        }

        if (Mng_Wallet.Instance != null)
        {
            // Writes the gold and cash texts straight from the wallet. Without a wallet instance,
            // these two fields keep their previous text.
            Mng_Wallet.Instance.RenewImmediately(Fnt_Gold, Fnt_Cash);
        }
        // The localized ComboCounting text is a format string that takes BestCombo as {0}. "N0"
        // below prints whole numbers with group separators and no decimals, e.g. 1234567 as
        // "1,234,567" under an English culture.
        string tmpCom = string.Format(Localization.instance.Get("ComboCounting"), _rec.BestCombo);
        Fnt_State_Record_Value.Text = Mng_Text.CombineString(
            tmpCom, "\n",
            _rec.BestDanger.ToString("N0"), "\n",
            _rec.BestScore.ToString("N0"), "\n",
            _rec.BestGetGold.ToString("N0"));

        Fnt_State_AlienCount_Value.Text = Mng_Text.CombineString(
            _rec.KillCount_TutorialApple0.ToString("N0"), "\n",
            _rec.KillCount_Apple.ToString("N0"), "\n",
            _rec.KillCount_AppleHard.ToString("N0"), "\n",
            _rec.KillCount_Pear.ToString("N0"), "\n",
            _rec.KillCount_Orange.ToString("N0"), "\n",
            _rec.KillCount_Strawberry.ToString("N0"), "\n",
            _rec.KillCount_Pineapple.ToString("N0"), "\n",
            _rec.KillCount_Watermelon.ToString("N0"), "\n",
            _rec.KillCount_Banana.ToString("N0"), "\n",
            _rec.KillCount_StarFruit.ToString("N0"), "\n",
            _rec.KillCount_DropShip_Apple.ToString("N0"), "\n",
            _rec.KillCount_DropShip_Orange.ToString("N0"), "\n",
            _rec.KillCount_DropShip_Strawberry.ToString("N0"), "\n",
            _rec.KillCount_DropShip_Pineapple.ToString("N0"), "\n",
            _rec.KillCount_DropShip_Watermelon.ToString("N0"), "\n",
            _rec.KillCount_Boss_Apple.ToString("N0"), "\n",
            _rec.KillCount_Boss_AppleHard.ToString("N0"), "\n",
            _rec.KillCount_Boss_Pear.ToString("N0"), "\n",
            _rec.KillCount_Boss_Orange.ToString("N0"), "\n",
            _rec.KillCount_Boss_Strawberry.ToString("N0"), "\n",
            _rec.KillCount_Boss_Pineapple.ToString("N0"), "\n",
            _rec.KillCount_Boss_Watermelon.ToString("N0"));

        // Every line except the sixth comes from the record. The sixth is the current number of
        // entries in GameData.pets rather than a stored total.
        Fnt_State_SATI_Value.Text = Mng_Text.CombineString(
            _rec.CountFire.ToString("N0"), "\n",
            _rec.AvgGuideLineLength.ToString("N0"), "\n",
            _rec.CountPowerShot.ToString("N0"), "\n",
            _rec.CountGetPet.ToString("N0"), "\n",
            _rec.CountSellPet.ToString("N0"), "\n",
            GameData.pets.Count.ToString("N0"), "\n",
            _rec.CountFireFullPower.ToString("N0"));

        double TimeValue = _rec.GetTotalPlayTime();
        // Splits total seconds by truncation: 3725.9 gives 1 hour (3725.9 / 3600), 2 minutes
        // (125.9 / 60) and 5 seconds (125.9 % 60 = 5.9). Hours are not wrapped at 24, so a long
        // total shows e.g. 30 hours.
        int curHour = (int)(TimeValue / 3600);
        int curMinute = (int)((TimeValue % 3600) / 60);
        int curSec = (int)((TimeValue % 3600) % 60);

        string tmpTime = string.Format(Localization.instance.Get("TimerCounting"), curHour, curMinute, curSec);

        // Each cleared episode counts as 30, plus the round, plus one; ClearEpisode 2 and
        // ClearRound 5 give 66.
        int tmpVa = (GameData.userinfo.ClearEpisode.get() * 30) + GameData.userinfo.ClearRound.get() + 1;

        int AllStarScore = CheckStarAllScore();

        Fnt_State_Common_Value.Text = Mng_Text.CombineString(
            tmpTime, "\n",
            _rec.CountPlay.ToString("N0"), "\n",
            (tmpVa).ToString("N0"), "\n",
            _rec.CountGetGold.ToString("N0"), "\n",
            _rec.CountGetCash.ToString("N0"), "\n",
            _rec.CountPurchaseGetGold.ToString("N0"), "\n",
            _rec.CountPurchaseGetCash.ToString("N0"), "\n",
            _rec.CountGetCube.ToString("N0"), "\n",
            _rec.CountConsumeGold.ToString("N0"), "\n",
            _rec.CountConsumeCash.ToString("N0"), "\n",
            _rec.CountGetFurniture.ToString("N0"), "\n",
			AllStarScore.ToString("N0")
		);

        if (TmpRestoreScroll != null)
        {
            TmpRestoreScroll.clipContents = true;
            TmpRestoreScroll.clipWhenMoving = true;
        }
        
    }

    /// <summary>
    /// Sums the star score of all stage records.
    /// </summary>
    /// <returns>The check star all score.</returns>
    private int CheckStarAllScore()
    {
        // An empty list from StageManager gives 0. Nothing is cached, so each Refresh walks the
        // whole list again.
        int AllStar = 0;
        System.Collections.Generic.List<StageRecord> list = StageManager.GetListStageRecords();
        for (int i = 0; i < list.Count; i++)
        {
            AllStar += list[i].ScoreLevel;
        }

        return AllStar;
    }
}
