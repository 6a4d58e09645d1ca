/*
 * Holds game-wide flags and counters as static fields, so values written in one scene can be read
 * in later ones without any object carrying them. No logic lives here. Each field starts at the
 * value shown and changes only when other code assigns it. Sound, BGM, tutorial, scene-flow, quest
 * and stage-result state are all read and written directly by name.
 */
using UnityEngine;

public static class Setting
{
    public static int NextSceneFlag = 1;
    public static bool FirstCartoonReplayFlag = false;
    public static bool FirstStartFlag = false;
    public static int MainSceneState;

    public static bool poolFlag0 = false;

    public static bool isSound = true;
    public static bool isBGM = true;

    #region Quests
    /// <summary>
    /// Juice quest flags, one per fruit; all start unset.
    /// </summary>
    public static bool CreateJuice_Apple = false;
    public static bool CreateJuice_Orange = false;
    public static bool CreateJuice_Strawberry = false;
    public static bool CreateJuice_Pineapple = false;
    public static bool CreateJuice_Watermelon = false;

    public static bool CreateJuice_Banana = false;
    public static bool CreateJuice_BigApple = false;
    public static bool CreateJuice_Pear = false;
    #endregion
    public static bool AudioSpeedUpFlag = false;
    public static bool TUTORIAL_OFF_FLAG = false;
    public static bool isCartoonFirst = true;

    public static int MissionLevel;
    public static bool IsUsedFacebook = false;

    public static bool CatRewardFlag = false;
    public static bool IsStorekitInitializeFlag = false;

    public static bool IsSendedToken = false;
    public static bool IsClearOfGame = false;

    public static bool IsRecordingToEveryPlay = true;

    /// <summary>
    /// Counter starting at zero; only outside code changes it.
    /// </summary>
    public static int GoAdvertiseCount = 0;

    public static bool IsFailedBossStage = false;
    public static bool IsStageFailed = false;
}
