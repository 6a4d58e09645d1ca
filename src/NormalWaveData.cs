using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Procurios.Public;
using System.IO;
using System;
using System.Globalization;


/// <summary>
/// Derives from MonoBehaviour, so an instance sits on a scene object and its public fields are the
/// state every method here shares: SaveSheet reads them, LoadTextAsset and the Add methods fill
/// them, and ClearAll resets them.
/// </summary>
public class NormalWaveData : MonoBehaviour
{
    #region Need data

    //Basic Data
    public MissionLevel missionLevel;           //미션레벨
    /// <summary>
    /// Used by both file-name schemes in SaveSheet: it is the first part of the Survival and
    /// PetParty name and the second argument to GetSheetFileName for the other play types.
    /// </summary>
    public int EpisodeIndex;                    //에피소드 인덱스(UI Index+1)
    public int StageIndex;                      //스테이지 인덱스(UI Index+1)
    /// <summary>
    /// Written under MapIndex in the long layout and under MT in the short one. At the top level of
    /// the short layout MT means this field, while inside a wave entry MT means MinIntervalTime;
    /// each table has its own key space, so the two never clash.
    /// </summary>
    public int MapIndex;                        //맵 인덱스(0부터 시작)
    /// <summary>
    /// Saved as its int value and cast back from Convert.ToInt32 on load; ClearAll resets it to
    /// DayTime.Day.
    /// </summary>
    public DayTime dayTime;                     //데이, 밤
    /// <summary>
    /// Saved as an int like dayTime; ClearAll sets it back to Weather.Sun.
    /// </summary>
    public Weather weather;                     //날씨
    /// <summary>
    /// ClearAll resets this to 1. In the short layout it is written with at most three decimals, so
    /// 0.12345 is saved as "0.123" and loads back as 0.123.
    /// </summary>
    public float WeatherRate;                   //날씨 적용율
    /// <summary>
    /// ClearAll does not reset this field or the maximum below, so a cleared component keeps the
    /// previous stage's values until a load with LoadDefault set overwrites them.
    /// </summary>
    public float MinWeatherEffectTime;          //날씨 발동시간 최소값
    /// <summary>
    /// Saved as MaxWeatherEffectTime or XWE. Nothing in this class checks that it is at least the
    /// minimum above.
    /// </summary>
    public float MaxWeatherEffectTime;          //날씨 발동시간 최대값
    /// <summary>
    /// The field initializer and ClearAll both use 0.5, so a new component and a cleared one start
    /// with the same value.
    /// </summary>
    public float weatherValue = 0.5f;           //난이도 상황에 따른 날씨 적용
    /// <summary>
    /// Both the initializer and ClearAll set this to 1, while SpeedRate below is cleared to 0.
    /// </summary>
    public float ScreenRate = 1;                //화면 연출(팝핀포인터 사용)
    /// <summary>
    /// Reset to 0 by ClearAll, unlike ScreenRate, which goes back to 1.
    /// </summary>
    public float SpeedRate;                     //게임 속도(팝핀포인터 사용)
    /// <summary>
    /// An integer, so both layouts store it as a plain JSON number rather than a formatted string.
    /// </summary>
    public int ShipLife;                        //우주선 생명력
    /// <summary>
    /// Saved under ST in the short layout. Wave entries also use ST, for their own StartTime, but
    /// they sit in separate nested tables.
    /// </summary>
    public float StartTime;                     //스테이지 시작 시간(시간 흐르지 않음)
    /// <summary>
    /// Saved as FinishTime or FT. The short layout trims it to three decimals, for example 120.5
    /// stays "120.5".
    /// </summary>
    public float FinishTime;                    //스테이지 종료시간(클리어 종료)
    /// <summary>
    /// Stored as an int under Seed or SD. In the short layout SD inside a wave table means
    /// spawnDirection or StartDelay instead.
    /// </summary>
    public int Seed;                            //시드

    //Play Option Data
    public PlayOptionData playoptionData = new PlayOptionData();
    #endregion







    #region Enemy list and data

    /// <summary>
    /// Scratch objects that an editor changes before calling the matching Add method. After a
    /// successful Add the object is now in its list, so the field is pointed at a new object built
    /// from it and further edits do not reach the stored entry through this field.
    /// </summary>
    public WaveOfAppleWatermelon editwaveApple = new WaveOfAppleWatermelon();
    public WaveOfOrange editwaveOrange = new WaveOfOrange();
    public WaveOfPineapple editwavePineapple = new WaveOfPineapple();
    public WaveOfStrawberry editwaveStrawberry = new WaveOfStrawberry();
    /// <summary>
    /// Watermelon reuses the apple class but has its own scratch object and list. Its save and load
    /// code writes and reads the same fields as apple entries except enemyClass.
    /// </summary>
    public WaveOfAppleWatermelon editwaveWatermelon = new WaveOfAppleWatermelon();
    public WaveOfPeach editwavePeach = new WaveOfPeach();
    public WaveOfBanana editwaveBanana = new WaveOfBanana();
    public WaveOfKiwano editwaveKiwano = new WaveOfKiwano();
    public WaveOfOnebyOne editwaveOnebyOne = new WaveOfOnebyOne();
    /// <summary>
    /// A horizontal set holds an array of WaveOfHorizontal entries, which SaveSheet writes as a
    /// nested list under Waves or W.
    /// </summary>
    public SetOfHorizontals editwaveHorizontal = new SetOfHorizontals();
    /// <summary>
    /// Drop-ship entries carry two nested lists: a list of float spawn X rates and a list of
    /// Vector2 path points.
    /// </summary>
    public WaveOfDropShip editwaveDropShip = new WaveOfDropShip();
    /// <summary>
    /// The boss scratch object has the deepest structure: a list of spawns, each with its own path
    /// and a list of child patterns.
    /// </summary>
    public WaveOfBoss editwaveBoss = new WaveOfBoss();
    /// <summary>
    /// Star-fruit entries keep a single Count, which the files store under the key MaxCount in the
    /// long layout.
    /// </summary>
    public WaveOfStarFruit editwaveStarFruit = new WaveOfStarFruit();
    /// <summary>
    /// Ship entries include an integer SpawnPos, unlike the float SpawnPos of apple, peach, banana
    /// and one-by-one entries.
    /// </summary>
    public WaveOfShip editwaveShip = new WaveOfShip();

    /// <summary>
    /// One list per wave kind. Save and load both walk these lists by index, so entry order
    /// survives a round trip, and an empty list is left out of the file.
    /// </summary>
    public List<WaveOfAppleWatermelon> listApple = new List<WaveOfAppleWatermelon>();
    public List<WaveOfOrange> listOrange = new List<WaveOfOrange>();
    public List<WaveOfPineapple> listPineapple = new List<WaveOfPineapple>();
    public List<WaveOfStrawberry> listStrawberry = new List<WaveOfStrawberry>();
    /// <summary>
    /// A separate list of the same type as listApple; it is saved under Watermelon or WM so the two
    /// kinds stay apart on reload.
    /// </summary>
    public List<WaveOfAppleWatermelon> listWatermelon = new List<WaveOfAppleWatermelon>();
    public List<WaveOfPeach> listPeach = new List<WaveOfPeach>();
    public List<WaveOfBanana> listBanana = new List<WaveOfBanana>();
    public List<WaveOfKiwano> listKiwano = new List<WaveOfKiwano>();
    public List<WaveOfOnebyOne> listOnebyOne = new List<WaveOfOnebyOne>();
    /// <summary>
    /// Horizontal sets are added and saved as whole sets; each inner wave is reached only through
    /// the set's waves array.
    /// </summary>
    public List<SetOfHorizontals> listHorizontal = new List<SetOfHorizontals>();
    public List<WaveOfDropShip> listDropShip = new List<WaveOfDropShip>();
    /// <summary>
    /// Boss waves; each entry's spawns list may be null or empty, and SaveSheet then writes the
    /// boss without its spawn key.
    /// </summary>
    public List<WaveOfBoss> listBoss = new List<WaveOfBoss>();
    public List<WaveOfStarFruit> listStarFruit = new List<WaveOfStarFruit>();
    public List<WaveOfShip> listShip = new List<WaveOfShip>();

    #endregion





    #region Patter and data

    //Wave 전체에 대한 연출 타이밍을 위해서
    //스테이지를 생성하는 경우, 연출 타이밍의 시간을 저장
    public List<WaveCutLine> listWaveCutLine = new List<WaveCutLine>();

    #endregion


 



    #region Hidden mission and data

    /// <summary>
    /// Only ClearAll empties this list here; SaveSheet and LoadTextAsset leave it out, while the
    /// static LoadHiddenMission builds single entries from a Hashtable for callers elsewhere.
    /// </summary>
    public List<HiddenMission> listHiddenMission = new List<HiddenMission>();

    #endregion




 




    #region Saving

    //New
    public void SaveSheet(string sheetName, bool IsBigWave, bool Origin)
    {
        // Root table of the JSON document. Each section below adds at most one key, and a section
        // with an empty list adds nothing, which the loader handles because a missing key casts to
        // a null ArrayList and that section is skipped.
        Hashtable htSheet = new Hashtable();

        // True picks the long layout, where keys repeat the field names and numbers go in as
        // numbers; the else branch builds the same tree with short keys and writes most floats as
        // invariant strings. Whatever flag is used here must be passed to LoadTextAsset later.
        if (Origin)
        {
            //Basic Data
            htSheet["missionLevel"] = (int)missionLevel;
            // The indices are plain ints; EpisodeIndex and StageIndex also feed the file name
            // chosen near the end of this branch.
            htSheet["EpisodeIndex"] = EpisodeIndex;
            htSheet["StageIndex"] = StageIndex;
            htSheet["MapIndex"] = MapIndex;
            // Enums are cast to int so that the loader's Convert.ToInt32 plus an enum cast gives
            // back the same member.
            htSheet["dayTime"] = (int)dayTime;
            htSheet["weather"] = (int)weather;
            // In this branch floats go into the table as float values and the JSON encoder decides
            // how they are written. The short branch formats them itself.
            htSheet["WeatherRate"] = WeatherRate;
            htSheet["MinWeatherEffectTime"] = MinWeatherEffectTime;
            htSheet["MaxWeatherEffectTime"] = MaxWeatherEffectTime;
            htSheet["weatherValue"] = weatherValue;
            htSheet["ScreenRate"] = ScreenRate;
            htSheet["SpeedRate"] = SpeedRate;
            htSheet["ShipLife"] = ShipLife;
            htSheet["StartTime"] = StartTime;
            htSheet["FinishTime"] = FinishTime;
            htSheet["Seed"] = Seed;

            // Play options go in a nested table under PlayOptionData so the loader can fetch them
            // with one Hashtable cast. playType and earthPosition are stored without an int cast,
            // and the loader runs whatever comes back through Convert.ToInt32.
            Hashtable playoptiondata = new Hashtable();
            playoptiondata["playType"] = playoptionData.playType;
            playoptiondata["earthPosition"] = playoptionData.earthPosition;
            playoptiondata["OceanHero_EarthMovingSpeed"] = playoptionData.OceanHero_EarthMovingSpeed;
            playoptiondata["OceanHero_EarthEndPos"] = playoptionData.OceanHero_EarthEndPos;
            playoptiondata["SafeReturn_Count"] = playoptionData.SafeReturn_Count;
            playoptiondata["LimitedChance_Count"] = playoptionData.LimitedChance_Count;
            playoptiondata["WaveLevel"] = playoptionData.WaveLevel;
            playoptiondata["PetCount"] = playoptionData.PetCount;
            htSheet["PlayOptionData"] = playoptiondata;

            //Pattern
            if (listWaveCutLine.Count > 0) //Missino에만 있음
            {
                // Each cut line becomes a one-key table holding only its StartTime, which is all
                // LoadWaveCutLine reads back.
                ArrayList alCutLine = new ArrayList();
                for (int i = 0; i < listWaveCutLine.Count; i++)
                {
                    Hashtable keyCutLine = new Hashtable();
                    // A WaveCutLine is reduced to this one float, so a new member added to that
                    // type would also need saving here and in the load loop.
                    keyCutLine["WaveCutLine"] = listWaveCutLine[i].StartTime;
                    alCutLine.Add(keyCutLine);
                }
                // Only reached when at least one cut line exists, so stages without cut lines have
                // no WaveCutLine key and the loader skips them.
                htSheet["WaveCutLine"] = alCutLine;
            }


            //Wave Data
            //AppleWatermelon
            if (listApple.Count > 0)
            {
                // Apple entries write the fields shared by most wave kinds (name, spawn chance,
                // timing window, interval range, level, easy, normal and hard rates, spawn type
                // and position) plus the pattern, special and crowd rates, Index, SpawnPos and
                // enemyClass.
                ArrayList alApple = new ArrayList();
                for (int i = 0; i < listApple.Count; i++)
                {
                    WaveOfAppleWatermelon editwave = listApple[i];
                    Hashtable key = new Hashtable();
                    key["WaveName"] = editwave.WaveName;
                    key["RandomSpawn"] = editwave.RandomSpawn;
                    key["RateOfSpawn"] = editwave.RateOfSpawn;
                    // A bool, so it is stored as is in both layouts and read back with
                    // Convert.ToBoolean.
                    key["RandomStartTime"] = editwave.RandomStartTime;
                    key["PreventOverlap"] = editwave.PreventOverlap;
                    key["StartTime"] = editwave.StartTime;
                    key["LastTime"] = editwave.LastTime;
                    key["MinIntervalTime"] = editwave.MinIntervalTime;
                    key["MaxIntervalTime"] = editwave.MaxIntervalTime;
                    key["Level"] = editwave.Level;
                    key["RateOfEasy"] = editwave.RateOfEasy;
                    key["RateOfNormal"] = editwave.RateOfNormal;
                    key["RateOfHard"] = editwave.RateOfHard;
                    // The enum spawnType is stored as its int, matching the SpawnType cast in
                    // LoadWaveOfApple.
                    key["spawnType"] = (int)editwave.spawnType;
                    key["spawnposX"] = editwave.spawnposX;
                    key["spawnposY"] = editwave.spawnposY;
                    key["RateOfPattern"] = editwave.RateOfPattern;
                    key["RateOfSpecial"] = editwave.RateOfSpecial;
                    key["RateOfCrowd"] = editwave.RateOfCrowd;
                    key["Index"] = editwave.Index;
                    key["SpawnPos"] = editwave.SpawnPos;
                    // Only apple entries write enemyClass; the watermelon section uses the same
                    // type but leaves this field out, and LoadWaveOfWatermelon does not read it.
                    key["enemyClass"] = editwave.enemyClass;
                    alApple.Add(key);
                }
                // The key name Apple must match the string LoadTextAsset looks up in its
                // long-layout branch.
                htSheet["Apple"] = alApple;
            }


            //Orange
            if (listOrange.Count > 0)
            {
                // Orange entries add a count range, a spawn direction, a position rate and a path
                // to the common fields.
                ArrayList alOrange = new ArrayList();
                for (int i = 0; i < listOrange.Count; i++)
                {
                    WaveOfOrange editwave = listOrange[i];
                    Hashtable key = new Hashtable();
                    key["WaveName"] = editwave.WaveName;
                    key["RandomSpawn"] = editwave.RandomSpawn;
                    key["RateOfSpawn"] = editwave.RateOfSpawn;
                    key["RandomStartTime"] = editwave.RandomStartTime;
                    key["PreventOverlap"] = editwave.PreventOverlap;
                    key["StartTime"] = editwave.StartTime;
                    key["LastTime"] = editwave.LastTime;
                    key["MinIntervalTime"] = editwave.MinIntervalTime;
                    key["MaxIntervalTime"] = editwave.MaxIntervalTime;
                    key["Level"] = editwave.Level;
                    key["RateOfEasy"] = editwave.RateOfEasy;
                    key["RateOfNormal"] = editwave.RateOfNormal;
                    key["RateOfHard"] = editwave.RateOfHard;
                    key["spawnType"] = (int)editwave.spawnType;
                    key["spawnposX"] = editwave.spawnposX;
                    key["spawnposY"] = editwave.spawnposY;
                    key["MinCount"] = editwave.MinCount;
                    key["MaxCount"] = editwave.MaxCount;
                    // spawnDirection is cast to int here, while the horizontal section later
                    // stores its spawnDirection without a cast.
                    key["spawnDirection"] = (int)editwave.spawnDirection;
                    // PosRate is always written, but the loader falls back to -1 if the key is
                    // absent.
                    key["PosRate"] = editwave.PosRate;
                    // Vector2 points are split into x and y keys. The list is written even when
                    // the path is empty, so orange entries always carry a listPath key, possibly
                    // with an empty array.
                    ArrayList alPath = new ArrayList();
                    for (int j = 0; j < editwave.listPath.Count; j++)
                    {
                        Hashtable keyPath = new Hashtable();
                        keyPath["x"] = editwave.listPath[j].x;
                        keyPath["y"] = editwave.listPath[j].y;
                        alPath.Add(keyPath);
                    }
                    key["listPath"] = alPath;
                    alOrange.Add(key);
                }
                htSheet["Orange"] = alOrange;
            }


            //Strawberry
            if (listStrawberry.Count > 0)
            {
                // Strawberry entries have the orange fields plus LOD, pattern flag and index, a
                // starting delay and an interval.
                ArrayList alStrawberry = new ArrayList();
                for (int i = 0; i < listStrawberry.Count; i++)
                {
                    WaveOfStrawberry editwave = listStrawberry[i];
                    Hashtable key = new Hashtable();
                    key["WaveName"] = editwave.WaveName;
                    key["RandomSpawn"] = editwave.RandomSpawn;
                    key["RateOfSpawn"] = editwave.RateOfSpawn;
                    key["RandomStartTime"] = editwave.RandomStartTime;
                    key["PreventOverlap"] = editwave.PreventOverlap;
                    key["StartTime"] = editwave.StartTime;
                    key["LastTime"] = editwave.LastTime;
                    key["MinIntervalTime"] = editwave.MinIntervalTime;
                    key["MaxIntervalTime"] = editwave.MaxIntervalTime;
                    key["Level"] = editwave.Level;
                    key["RateOfEasy"] = editwave.RateOfEasy;
                    key["RateOfNormal"] = editwave.RateOfNormal;
                    key["RateOfHard"] = editwave.RateOfHard;
                    key["spawnType"] = (int)editwave.spawnType;
                    key["spawnposX"] = editwave.spawnposX;
                    key["spawnposY"] = editwave.spawnposY;
                    key["MinCount"] = editwave.MinCount;
                    key["MaxCount"] = editwave.MaxCount;
                    key["spawnDirection"] = (int)editwave.spawnDirection;
                    key["PosRate"] = editwave.PosRate;
                    // LOD is an enum saved as int and read back as LevelOfDifficulty.
                    key["LOD"] = (int)editwave.LOD;
                    key["IsPattern"] = editwave.IsPattern;
                    key["PatternIndex"] = editwave.PatternIndex;
                    key["StartingDelayTime"] = editwave.StartingDelayTime;
                    key["IntervalTime"] = editwave.IntervalTime;
                    // Same path encoding as orange, so the x and y keys must agree with the
                    // loaders' arrItem["x"] and arrItem["y"].
                    ArrayList alPath = new ArrayList();
                    for (int j = 0; j < editwave.listPath.Count; j++)
                    {
                        Hashtable keyPath = new Hashtable();
                        keyPath["x"] = editwave.listPath[j].x;
                        keyPath["y"] = editwave.listPath[j].y;
                        alPath.Add(keyPath);
                    }
                    key["listPath"] = alPath;
                    alStrawberry.Add(key);
                }
                htSheet["Strawberry"] = alStrawberry;
            }


            //Pineapple
            if (listPineapple.Count > 0)
            {
                // Pineapple entries replace the single count range with enemy and moving count
                // ranges and a delay range, and add the pattern flag, index and path.
                ArrayList alPineapple = new ArrayList();
                for (int i = 0; i < listPineapple.Count; i++)
                {
                    WaveOfPineapple editwave = listPineapple[i];
                    Hashtable key = new Hashtable();
                    key["WaveName"] = editwave.WaveName;
                    key["RandomSpawn"] = editwave.RandomSpawn;
                    key["RateOfSpawn"] = editwave.RateOfSpawn;
                    key["RandomStartTime"] = editwave.RandomStartTime;
                    key["PreventOverlap"] = editwave.PreventOverlap;
                    key["StartTime"] = editwave.StartTime;
                    key["LastTime"] = editwave.LastTime;
                    key["MinIntervalTime"] = editwave.MinIntervalTime;
                    key["MaxIntervalTime"] = editwave.MaxIntervalTime;
                    key["Level"] = editwave.Level;
                    key["RateOfEasy"] = editwave.RateOfEasy;
                    key["RateOfNormal"] = editwave.RateOfNormal;
                    key["RateOfHard"] = editwave.RateOfHard;
                    key["spawnType"] = (int)editwave.spawnType;
                    key["spawnposX"] = editwave.spawnposX;
                    key["spawnposY"] = editwave.spawnposY;
                    // Saved as MinEnemyCount here but as MC in the short layout, the same short
                    // key that orange uses for MinCount.
                    key["MinEnemyCount"] = editwave.MinEnemyCount;
                    key["MaxEnemyCount"] = editwave.MaxEnemyCount;
                    key["MinMovingCount"] = editwave.MinMovingCount;
                    key["MaxMovingCount"] = editwave.MaxMovingCount;
                    key["MinDelayTime"] = editwave.MinDelayTime;
                    key["MaxDelayTime"] = editwave.MaxDelayTime;
                    key["spawnDirection"] = (int)editwave.spawnDirection;
                    key["PosRate"] = editwave.PosRate;
                    key["IsPattern"] = editwave.IsPattern;
                    key["PatternIndex"] = editwave.PatternIndex;
                    ArrayList alPath = new ArrayList();
                    for (int j = 0; j < editwave.listPath.Count; j++)
                    {
                        Hashtable keyPath = new Hashtable();
                        keyPath["x"] = editwave.listPath[j].x;
                        keyPath["y"] = editwave.listPath[j].y;
                        alPath.Add(keyPath);
                    }
                    key["listPath"] = alPath;
                    alPineapple.Add(key);
                }
                htSheet["Pineapple"] = alPineapple;
            }


            //Watermelon
            if (listWatermelon.Count > 0)
            {
                // Watermelon entries write the apple field set without enemyClass; the key must
                // stay Watermelon to match the loader.
                ArrayList alWatermelon = new ArrayList();
                for (int i = 0; i < listWatermelon.Count; i++)
                {
                    WaveOfAppleWatermelon editwave = listWatermelon[i];
                    Hashtable key = new Hashtable();
                    key["WaveName"] = editwave.WaveName;
                    key["RandomSpawn"] = editwave.RandomSpawn;
                    key["RateOfSpawn"] = editwave.RateOfSpawn;
                    key["RandomStartTime"] = editwave.RandomStartTime;
                    key["PreventOverlap"] = editwave.PreventOverlap;
                    key["StartTime"] = editwave.StartTime;
                    key["LastTime"] = editwave.LastTime;
                    key["MinIntervalTime"] = editwave.MinIntervalTime;
                    key["MaxIntervalTime"] = editwave.MaxIntervalTime;
                    key["Level"] = editwave.Level;
                    key["RateOfEasy"] = editwave.RateOfEasy;
                    key["RateOfNormal"] = editwave.RateOfNormal;
                    key["RateOfHard"] = editwave.RateOfHard;
                    key["spawnType"] = (int)editwave.spawnType;
                    key["spawnposX"] = editwave.spawnposX;
                    key["spawnposY"] = editwave.spawnposY;
                    key["RateOfPattern"] = editwave.RateOfPattern;
                    key["RateOfSpecial"] = editwave.RateOfSpecial;
                    key["RateOfCrowd"] = editwave.RateOfCrowd;
                    key["Index"] = editwave.Index;
                    key["SpawnPos"] = editwave.SpawnPos;
                    alWatermelon.Add(key);
                }
                htSheet["Watermelon"] = alWatermelon;
            }


            //Peach
            if (listPeach.Count > 0)
            {
                // Peach entries add a spawn delay, start delay, hide and appear times and a sort
                // type to the apple-style fields.
                ArrayList alPeach = new ArrayList();
                for (int i = 0; i < listPeach.Count; i++)
                {
                    WaveOfPeach editwave = listPeach[i];
                    Hashtable key = new Hashtable();
                    key["WaveName"] = editwave.WaveName;
                    key["RandomSpawn"] = editwave.RandomSpawn;
                    key["RateOfSpawn"] = editwave.RateOfSpawn;
                    key["RandomStartTime"] = editwave.RandomStartTime;
                    key["PreventOverlap"] = editwave.PreventOverlap;
                    key["StartTime"] = editwave.StartTime;
                    key["LastTime"] = editwave.LastTime;
                    key["MinIntervalTime"] = editwave.MinIntervalTime;
                    key["MaxIntervalTime"] = editwave.MaxIntervalTime;
                    key["Level"] = editwave.Level;
                    key["RateOfEasy"] = editwave.RateOfEasy;
                    key["RateOfNormal"] = editwave.RateOfNormal;
                    key["RateOfHard"] = editwave.RateOfHard;
                    key["spawnType"] = (int)editwave.spawnType;
                    key["spawnposX"] = editwave.spawnposX;
                    key["spawnposY"] = editwave.spawnposY;
                    key["RateOfPattern"] = editwave.RateOfPattern;
                    key["RateOfSpecial"] = editwave.RateOfSpecial;
                    key["RateOfCrowd"] = editwave.RateOfCrowd;
                    key["Index"] = editwave.Index;
                    key["SpawnPos"] = editwave.SpawnPos;
                    key["SpawnDelay"] = editwave.SpawnDelay;
                    key["StartDelay"] = editwave.StartDelay;
                    key["HideTime"] = editwave.HideTime;
                    key["AppearTime"] = editwave.AppearTime;
                    key["SortType"] = (int)editwave.SortType;
                    alPeach.Add(key);
                }
                htSheet["Peach"] = alPeach;
            }


            //Banana
            if (listBanana.Count > 0)
            {
                // Banana entries add a count range and SpawnPos to the common fields; they have no
                // path or direction.
                ArrayList alBanana = new ArrayList();
                for (int i = 0; i < listBanana.Count; i++)
                {
                    WaveOfBanana editwave = listBanana[i];
                    Hashtable key = new Hashtable();
                    key["WaveName"] = editwave.WaveName;
                    key["RandomSpawn"] = editwave.RandomSpawn;
                    key["RateOfSpawn"] = editwave.RateOfSpawn;
                    key["RandomStartTime"] = editwave.RandomStartTime;
                    key["PreventOverlap"] = editwave.PreventOverlap;
                    key["StartTime"] = editwave.StartTime;
                    key["LastTime"] = editwave.LastTime;
                    key["MinIntervalTime"] = editwave.MinIntervalTime;
                    key["MaxIntervalTime"] = editwave.MaxIntervalTime;
                    key["Level"] = editwave.Level;
                    key["RateOfEasy"] = editwave.RateOfEasy;
                    key["RateOfNormal"] = editwave.RateOfNormal;
                    key["RateOfHard"] = editwave.RateOfHard;
                    key["spawnType"] = (int)editwave.spawnType;
                    key["spawnposX"] = editwave.spawnposX;
                    key["spawnposY"] = editwave.spawnposY;
                    key["MinCount"] = editwave.MinCount;
                    key["MaxCount"] = editwave.MaxCount;
                    // SpawnPos is always written here, though LoadWaveOfBanana substitutes -1 when
                    // the key is missing.
                    key["SpawnPos"] = editwave.SpawnPos;
                    alBanana.Add(key);
                }
                htSheet["Banana"] = alBanana;
            }


            //Kiwano
            if (listKiwano.Count > 0)
            {
                // Kiwano entries carry a pattern flag, Index, count range and WaitingTime in
                // addition to the common fields.
                ArrayList alKiwano = new ArrayList();
                for (int i = 0; i < listKiwano.Count; i++)
                {
                    WaveOfKiwano editwave = listKiwano[i];
                    Hashtable key = new Hashtable();
                    key["WaveName"] = editwave.WaveName;
                    key["RandomSpawn"] = editwave.RandomSpawn;
                    key["RateOfSpawn"] = editwave.RateOfSpawn;
                    key["RandomStartTime"] = editwave.RandomStartTime;
                    key["PreventOverlap"] = editwave.PreventOverlap;
                    key["StartTime"] = editwave.StartTime;
                    key["LastTime"] = editwave.LastTime;
                    key["MinIntervalTime"] = editwave.MinIntervalTime;
                    key["MaxIntervalTime"] = editwave.MaxIntervalTime;
                    key["Level"] = editwave.Level;
                    key["RateOfEasy"] = editwave.RateOfEasy;
                    key["RateOfNormal"] = editwave.RateOfNormal;
                    key["RateOfHard"] = editwave.RateOfHard;
                    key["spawnType"] = (int)editwave.spawnType;
                    key["spawnposX"] = editwave.spawnposX;
                    key["spawnposY"] = editwave.spawnposY;
                    key["IsPattern"] = editwave.IsPattern;
                    key["Index"] = editwave.Index;
                    key["MinCount"] = editwave.MinCount;
                    key["MaxCount"] = editwave.MaxCount;
                    key["WaitingTime"] = editwave.WaitingTime;
                    alKiwano.Add(key);
                }
                htSheet["Kiwano"] = alKiwano;
            }


            //OnebyOne
            if (listOnebyOne.Count > 0)
            {
                // One-by-one entries skip the easy, normal and hard rates; they add enemyType, a
                // count and time range, SpawnPos and an X/Y box given by XMin, XMax, YMin and
                // YMax.
                ArrayList alOnebyOne = new ArrayList();
                for (int i = 0; i < listOnebyOne.Count; i++)
                {
                    WaveOfOnebyOne editwave = listOnebyOne[i];
                    Hashtable key = new Hashtable();
                    key["WaveName"] = editwave.WaveName;
                    key["RandomSpawn"] = editwave.RandomSpawn;
                    key["RateOfSpawn"] = editwave.RateOfSpawn;
                    // enemyType is stored without an int cast; LoadWaveOfOnebyOne converts it back
                    // with Convert.ToInt32 and an EnemiesType cast.
                    key["enemyType"] = editwave.enemyType;
                    key["RandomStartTime"] = editwave.RandomStartTime;
                    key["PreventOverlap"] = editwave.PreventOverlap;
                    key["StartTime"] = editwave.StartTime;
                    key["LastTime"] = editwave.LastTime;
                    key["MinIntervalTime"] = editwave.MinIntervalTime;
                    key["MaxIntervalTime"] = editwave.MaxIntervalTime;
                    key["spawnType"] = (int)editwave.spawnType;
                    key["spawnposX"] = editwave.spawnposX;
                    key["spawnposY"] = editwave.spawnposY;
                    key["Level"] = editwave.Level;
                    key["MinCount"] = editwave.MinCount;
                    key["MaxCount"] = editwave.MaxCount;
                    key["MinTime"] = editwave.MinTime;
                    key["MaxTime"] = editwave.MaxTime;
                    key["SpawnPos"] = editwave.SpawnPos;
                    key["XMin"] = editwave.XMin;
                    key["XMax"] = editwave.XMax;
                    key["YMin"] = editwave.YMin;
                    key["YMax"] = editwave.YMax;
                    alOnebyOne.Add(key);
                }
                htSheet["OnebyOne"] = alOnebyOne;
            }


            //Horizontal
            if (listHorizontal.Count > 0)
            {
                // Horizontal sets write no PreventOverlap and no rate fields, and
                // LoadSetOfHorizontal reads none, so after a round trip those members keep
                // whatever a new SetOfHorizontals holds.
                ArrayList alHorizontal = new ArrayList();
                for (int i = 0; i < listHorizontal.Count; i++)
                {
                    SetOfHorizontals editwave = listHorizontal[i];

                    Hashtable key = new Hashtable();
                    key["WaveName"] = editwave.WaveName;
                    key["RandomSpawn"] = editwave.RandomSpawn;
                    key["RateOfSpawn"] = editwave.RateOfSpawn;
                    key["RandomStartTime"] = editwave.RandomStartTime;
                    key["StartTime"] = editwave.StartTime;
                    key["LastTime"] = editwave.LastTime;
                    key["MinIntervalTime"] = editwave.MinIntervalTime;
                    key["MaxIntervalTime"] = editwave.MaxIntervalTime;
                    key["Level"] = editwave.Level;

                    // The inner waves are an array walked by Length, each turned into its own
                    // table; an array of two waves writes two tables under Waves.
                    ArrayList alWaves = new ArrayList();
                    for (int j = 0; j < editwave.waves.Length; j++)
                    {
                        WaveOfHorizontal editWaveOfHorizontal = editwave.waves[j];

                        Hashtable keyOfWaves = new Hashtable();
                        keyOfWaves["enemyType"] = editWaveOfHorizontal.enemyType;
                        keyOfWaves["Level"] = editWaveOfHorizontal.Level;
                        keyOfWaves["Count"] = editWaveOfHorizontal.Count;
                        keyOfWaves["DelayTime"] = editWaveOfHorizontal.DelayTime;
                        keyOfWaves["IntervalTime"] = editWaveOfHorizontal.IntervalTime;
                        // Unlike the other sections, this enum goes in without an int cast; the
                        // loader still reads it back with Convert.ToInt32.
                        keyOfWaves["spawnDirection"] = editWaveOfHorizontal.spawnDirection;
                        keyOfWaves["MinHeightRate"] = editWaveOfHorizontal.MinHeightRate;
                        keyOfWaves["MaxHeightRate"] = editWaveOfHorizontal.MaxHeightRate;
                        alWaves.Add(keyOfWaves);
                    }
                    // The nested list is attached to the set's table before the set is added, so
                    // each set carries all of its inner waves.
                    key["Waves"] = alWaves;
                    alHorizontal.Add(key);
                }
                htSheet["Horizontal"] = alHorizontal;
            }


            //DropShip
            if (listDropShip.Count > 0)
            {
                // Drop-ship entries hold enemyType, count and time ranges, a dropped-enemy level,
                // direction, a turn range, a height-rate range, two option values, a list of X
                // rates, the pattern fields and a path.
                ArrayList alDropShip = new ArrayList();
                for (int i = 0; i < listDropShip.Count; i++)
                {
                    WaveOfDropShip editwave = listDropShip[i];
                    Hashtable key = new Hashtable();
                    key["WaveName"] = editwave.WaveName;
                    key["RandomSpawn"] = editwave.RandomSpawn;
                    key["RateOfSpawn"] = editwave.RateOfSpawn;
                    key["enemyType"] = editwave.enemyType;
                    key["RandomStartTime"] = editwave.RandomStartTime;
                    key["PreventOverlap"] = editwave.PreventOverlap;
                    key["StartTime"] = editwave.StartTime;
                    key["LastTime"] = editwave.LastTime;
                    key["MinIntervalTime"] = editwave.MinIntervalTime;
                    key["MaxIntervalTime"] = editwave.MaxIntervalTime;
                    key["Level"] = editwave.Level;
                    key["MinCount"] = editwave.MinCount;
                    key["MaxCount"] = editwave.MaxCount;
                    key["MinTime"] = editwave.MinTime;
                    key["MaxTime"] = editwave.MaxTime;
                    key["DropEnemyLevel"] = editwave.DropEnemyLevel;
                    key["spawnDirection"] = (int)editwave.spawnDirection;
                    key["MinTurn"] = editwave.MinTurn;
                    key["MaxTurn"] = editwave.MaxTurn;
                    key["MaxHeightRate"] = editwave.MaxHeightRate;
                    key["MinHeightRate"] = editwave.MinHeightRate;
                    key["Option1"] = editwave.Option1;
                    key["Option2"] = editwave.Option2;

                    // Each X rate is a bare float, wrapped in a one-key table under x so that it
                    // has the same shape as a path point.
                    ArrayList alSpawnPosXRate = new ArrayList();
                    for (int j = 0; j < editwave.listSpawnPosXRate.Count; j++)
                    {
                        Hashtable keyOfPosXRate = new Hashtable();
                        keyOfPosXRate["x"] = editwave.listSpawnPosXRate[j];
                        alSpawnPosXRate.Add(keyOfPosXRate);
                    }
                    key["listSpawnPosXRate"] = alSpawnPosXRate;
                    // The pattern flag and index are written after the X-rate list, but key order
                    // in the Hashtable does not matter to the loader, which reads by key.
                    key["IsPattern"] = editwave.IsPattern;
                    key["PatternIndex"] = editwave.PatternIndex;
                    ArrayList alPath = new ArrayList();
                    for (int j = 0; j < editwave.listPath.Count; j++)
                    {
                        Hashtable keyPath = new Hashtable();
                        keyPath["x"] = editwave.listPath[j].x;
                        keyPath["y"] = editwave.listPath[j].y;
                        alPath.Add(keyPath);
                    }
                    key["listPath"] = alPath;
                    alDropShip.Add(key);
                }
                htSheet["DropShip"] = alDropShip;
            }


            //Boss
            if (listBoss.Count > 0)
            {
                // Boss entries write the common timing fields and then, if present, one table per
                // spawn with that spawn's own path and child patterns.
                ArrayList alBoss = new ArrayList();
                for (int i = 0; i < listBoss.Count; i++)
                {
                    WaveOfBoss editwave = listBoss[i];
                    Hashtable key = new Hashtable();
                    key["WaveName"] = editwave.WaveName;
                    key["RandomSpawn"] = editwave.RandomSpawn;
                    key["RateOfSpawn"] = editwave.RateOfSpawn;
                    key["enemyType"] = editwave.enemyType;
                    key["RandomStartTime"] = editwave.RandomStartTime;
                    key["PreventOverlap"] = editwave.PreventOverlap;
                    key["StartTime"] = editwave.StartTime;
                    key["LastTime"] = editwave.LastTime;
                    key["MinIntervalTime"] = editwave.MinIntervalTime;
                    key["MaxIntervalTime"] = editwave.MaxIntervalTime;
                    key["Level"] = editwave.Level;

                    // spawns is checked for null before Count is read; a null or empty list writes
                    // no WaveOfSpawnByBoss key, and LoadWaveOfBoss then leaves spawns as a new
                    // WaveOfBoss has it.
                    if (editwave.spawns != null)
                    {
                        if (editwave.spawns.Count > 0)
                        {
                            ArrayList alSpawn = new ArrayList();
                            for (int j = 0; j < editwave.spawns.Count; j++)
                            {
                                WaveOfSpawnByBoss editwave_child = editwave.spawns[j];
                                Hashtable keyOfSpawn = new Hashtable();
                                keyOfSpawn["SpawnTime"] = editwave_child.SpawnTime;
                                keyOfSpawn["Level"] = editwave_child.Level;
                                keyOfSpawn["StartTimeDelay"] = editwave_child.StartTimeDelay;
                                keyOfSpawn["EndTimeDelay"] = editwave_child.EndTimeDelay;
                                keyOfSpawn["Option1"] = editwave_child.Option1;
                                keyOfSpawn["Option2"] = editwave_child.Option2;
                                // The four spawn-position rates are written only for BossPear; for
                                // any other boss they are left out of the file and not read back.
                                if (editwave.enemyType == EnemiesType.BossPear)
                                {
                                    keyOfSpawn["SpawnPosRate_Left"] = editwave_child.SpawnPosRate_Left;
                                    keyOfSpawn["SpawnPosRate_Right"] = editwave_child.SpawnPosRate_Right;
                                    keyOfSpawn["SpawnPosRate_Top"] = editwave_child.SpawnPosRate_Top;
                                    keyOfSpawn["SpawnPosRate_Bottom"] = editwave_child.SpawnPosRate_Bottom;
                                }
                                keyOfSpawn["IsPattern"] = editwave_child.IsPattern;
                                keyOfSpawn["PatternIndex"] = editwave_child.PatternIndex;
                                ArrayList alPath = new ArrayList();
                                for (int k = 0; k < editwave_child.listPath.Count; k++)
                                {
                                    Hashtable keyPath = new Hashtable();
                                    keyPath["x"] = editwave_child.listPath[k].x;
                                    keyPath["y"] = editwave_child.listPath[k].y;
                                    alPath.Add(keyPath);
                                }
                                keyOfSpawn["listPath"] = alPath;
                                // LOD is written after the path here; the loader reads it by key,
                                // so the order has no effect.
                                keyOfSpawn["LOD"] = (int)editwave_child.LOD;

                                // Each spawn's child patterns are read through editwave.spawns[j],
                                // the same object as editwave_child, and each becomes one table in
                                // the list.
                                ArrayList alChild = new ArrayList();
                                for (int k = 0; k < editwave.spawns[j].patterns.Count; k++)
                                {
                                    PatternOfBossChild editPatternCombination = editwave.spawns[j].patterns[k];
                                    Hashtable keyOfChild = new Hashtable();
                                    keyOfChild["bosschildSpawnType"] = (int)editPatternCombination.bosschildSpawnType;
                                    // SpawnPos is a Vector2 split into two keys, which
                                    // LoadWaveOfBoss assigns back component by component.
                                    keyOfChild["SpawnPosX"] = editPatternCombination.SpawnPos.x;
                                    keyOfChild["SpawnPosY"] = editPatternCombination.SpawnPos.y;
                                    keyOfChild["Angle"] = editPatternCombination.Angle;
                                    keyOfChild["Distance"] = editPatternCombination.Distance;
                                    keyOfChild["WaitingTime"] = editPatternCombination.WaitingTime;
                                    alChild.Add(keyOfChild);
                                }
                                // The child list is always written, even when empty, so every
                                // spawn table carries a PatternOfBossChild key.
                                keyOfSpawn["PatternOfBossChild"] = alChild;
                                alSpawn.Add(keyOfSpawn);
                            }
                            key["WaveOfSpawnByBoss"] = alSpawn;
                        }
                    }
                    alBoss.Add(key);
                }
                htSheet["Boss"] = alBoss;
            }


            //StarFruit
            if (listStarFruit.Count > 0)
            {
                // Star-fruit entries write the common fields plus a single count and WaitingTime.
                ArrayList alStarFruit = new ArrayList();
                for (int i = 0; i < listStarFruit.Count; i++)
                {
                    WaveOfStarFruit editwave = listStarFruit[i];
                    Hashtable key = new Hashtable();
                    key["WaveName"] = editwave.WaveName;
                    key["RandomSpawn"] = editwave.RandomSpawn;
                    key["RateOfSpawn"] = editwave.RateOfSpawn;
                    key["RandomStartTime"] = editwave.RandomStartTime;
                    key["PreventOverlap"] = editwave.PreventOverlap;
                    key["StartTime"] = editwave.StartTime;
                    key["LastTime"] = editwave.LastTime;
                    key["MinIntervalTime"] = editwave.MinIntervalTime;
                    key["MaxIntervalTime"] = editwave.MaxIntervalTime;
                    key["Level"] = editwave.Level;
                    key["RateOfEasy"] = editwave.RateOfEasy;
                    key["RateOfNormal"] = editwave.RateOfNormal;
                    key["RateOfHard"] = editwave.RateOfHard;
                    key["spawnType"] = (int)editwave.spawnType;
                    key["spawnposX"] = editwave.spawnposX;
                    key["spawnposY"] = editwave.spawnposY;
                    // Count goes under the key MaxCount, and LoadWaveOfStarFruit reads MaxCount
                    // back into Count, so the two sides must change together.
                    key["MaxCount"] = editwave.Count;
                    key["WaitingTime"] = editwave.WaitingTime;
                    alStarFruit.Add(key);
                }
                htSheet["StarFruit"] = alStarFruit;
            }


            //Ship
            if (listShip.Count > 0)
            {
                // Ship entries add the pattern flag, pattern index and an integer SpawnPos to the
                // common fields.
                ArrayList alShip = new ArrayList();
                for (int i = 0; i < listShip.Count; i++)
                {
                    WaveOfShip editwave = listShip[i];
                    Hashtable key = new Hashtable();
                    key["WaveName"] = editwave.WaveName;
                    key["RandomSpawn"] = editwave.RandomSpawn;
                    key["RateOfSpawn"] = editwave.RateOfSpawn;
                    key["RandomStartTime"] = editwave.RandomStartTime;
                    key["PreventOverlap"] = editwave.PreventOverlap;
                    key["StartTime"] = editwave.StartTime;
                    key["LastTime"] = editwave.LastTime;
                    key["MinIntervalTime"] = editwave.MinIntervalTime;
                    key["MaxIntervalTime"] = editwave.MaxIntervalTime;
                    key["Level"] = editwave.Level;
                    key["RateOfEasy"] = editwave.RateOfEasy;
                    key["RateOfNormal"] = editwave.RateOfNormal;
                    key["RateOfHard"] = editwave.RateOfHard;
                    key["spawnType"] = (int)editwave.spawnType;
                    key["spawnposX"] = editwave.spawnposX;
                    key["spawnposY"] = editwave.spawnposY;
                    key["IsPattern"] = editwave.IsPattern;
                    key["PatternIndex"] = editwave.PatternIndex;
                    key["SpawnPos"] = editwave.SpawnPos;
                    alShip.Add(key);
                }
                htSheet["Ship"] = alShip;
            }


            //Save Json
            string jsonString = JSON.JsonEncode(htSheet);


            // The file name depends on the play type, so the same episode can produce either a
            // level-based name or a mission-based name.
            string temp_SheetFileName = string.Empty;
            if (playoptionData.playType == PlayType.Survival || playoptionData.playType == PlayType.PetParty)//플레이모드의 경우 WaveLevel값으로 저장
            {
                // For example EpisodeIndex 2 with WaveLevel 5 gives "2_5", so each episode holds
                // one Survival or PetParty sheet per wave level, and a second save at the same
                // level overwrites the first.
                temp_SheetFileName = EpisodeIndex.ToString() + "_" + playoptionData.WaveLevel.ToString();
            }
            else//미션모드의 경우 이름으로 저장.
            {
                // Every other play type, mission play among them, names the file from mission
                // level, episode and stage through the same static helper that other code can
                // call.
                temp_SheetFileName = GetSheetFileName((int)missionLevel,EpisodeIndex, StageIndex);
            }

            //Save File In Assets 
            var path = pathForDocumentsFile(temp_SheetFileName);
            // The main copy replaces any earlier file of the same name, because writeStringToFile
            // opens with FileMode.Create.
            writeStringToFile(jsonString, path);

            //Save File In Assets BackUp
            path = pathForDocumentsFileBackUp("[" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "]_" + temp_SheetFileName + "(" + SystemInfo.deviceName + ")");
            // The backup name wraps a fourteen-digit local timestamp (year down to second) in
            // brackets, followed by an underscore, the sheet name and the device name in
            // parentheses, so repeated saves from different machines or seconds do not overwrite
            // one another.
            writeStringToFile(jsonString, path);

            // Logged only after both writes return; a write exception ends SaveSheet before this
            // line.
            Debug.Log("**** Complete Saving File ****");
        }
        else
        {
            // Basic Data
            htSheet["M"] = (int)missionLevel;
            // The short layout uses brief keys such as E and S for the same basic fields, and
            // LoadTextAsset's else branch must use exactly the same strings.
            htSheet["E"] = EpisodeIndex;
            htSheet["S"] = StageIndex;
            htSheet["MT"] = MapIndex;
            htSheet["DT"] = (int)dayTime;
            htSheet["WT"] = (int)weather;
            // Floats are formatted with "0.###" in the invariant culture: at most three decimals,
            // no trailing zeros, a dot as separator. So 2.5 becomes "2.5", 3.0 becomes "3", and
            // 1.23456 becomes "1.235".
            htSheet["WR"] = WeatherRate.ToString("0.###", CultureInfo.InvariantCulture);
            htSheet["MWE"] = MinWeatherEffectTime.ToString("0.###", CultureInfo.InvariantCulture);
            htSheet["XWE"] = MaxWeatherEffectTime.ToString("0.###", CultureInfo.InvariantCulture);
            htSheet["WV"] = weatherValue.ToString("0.###", CultureInfo.InvariantCulture);
            htSheet["SR"] = ScreenRate.ToString("0.###", CultureInfo.InvariantCulture);
            htSheet["SPR"] = SpeedRate.ToString("0.###", CultureInfo.InvariantCulture);
            // Integers such as ShipLife and Seed stay numbers in this layout; only floats become
            // strings.
            htSheet["SL"] = ShipLife;
            htSheet["ST"] = StartTime.ToString("0.###", CultureInfo.InvariantCulture);
            htSheet["FT"] = FinishTime.ToString("0.###", CultureInfo.InvariantCulture);
            htSheet["SD"] = Seed;

            Hashtable playoptiondata = new Hashtable();
            // The nested play-option table uses the short keys PT through PC and is stored under
            // PD.
            playoptiondata["PT"] = playoptionData.playType;
            playoptiondata["EP"] = playoptionData.earthPosition;
            playoptiondata["MS"] = playoptionData.OceanHero_EarthMovingSpeed.ToString("0.###", CultureInfo.InvariantCulture);
            playoptiondata["OEP"] = playoptionData.OceanHero_EarthEndPos.ToString("0.###", CultureInfo.InvariantCulture);
            playoptiondata["SC"] = playoptionData.SafeReturn_Count;
            playoptiondata["LC"] = playoptionData.LimitedChance_Count;
            // WaveLevel is an int and, for Survival and PetParty, is also part of the file name
            // built below.
            playoptiondata["WL"] = playoptionData.WaveLevel;
            playoptiondata["PC"] = playoptionData.PetCount;
            htSheet["PD"] = playoptiondata;

            // Pattern
            if (listWaveCutLine.Count > 0) // Missino에만 있음 
            {
                ArrayList alCutLine = new ArrayList();
                for (int i = 0; i < listWaveCutLine.Count; i++)
                {
                    Hashtable keyCutLine = new Hashtable();
                    // Only the cut line's StartTime is saved, formatted to three decimals under W.
                    keyCutLine["W"] = listWaveCutLine[i].StartTime.ToString("0.###", CultureInfo.InvariantCulture);
                    alCutLine.Add(keyCutLine);
                }
                htSheet["WC"] = alCutLine;
            }

            // Wave Data
            // AppleWatermelon
            if (listApple.Count > 0)
            {
                ArrayList alApple = new ArrayList();
                for (int i = 0; i < listApple.Count; i++)
                {
                    WaveOfAppleWatermelon editwave = listApple[i];
                    Hashtable key = new Hashtable();
                    key["WN"] = editwave.WaveName;
                    // RandomSpawn is an int, so the float format string gives a plain integer
                    // string such as "3", which Convert.ToInt32 parses on load.
                    key["RD"] = editwave.RandomSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RS"] = editwave.RateOfSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    // The bool is left unformatted, unlike its neighbours, and Convert.ToBoolean
                    // reads it back.
                    key["RST"] = editwave.RandomStartTime;
                    key["PO"] = editwave.PreventOverlap.ToString("0.###", CultureInfo.InvariantCulture);
                    key["ST"] = editwave.StartTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["LT"] = editwave.LastTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["MT"] = editwave.MinIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["XT"] = editwave.MaxIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    // Level is an int stored as a number; the loader reads it under L.
                    key["L"] = editwave.Level;
                    key["RE"] = editwave.RateOfEasy.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RN"] = editwave.RateOfNormal.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RH"] = editwave.RateOfHard.ToString("0.###", CultureInfo.InvariantCulture);
                    // spawnType is an int stored as a number under SPT.
                    key["SPT"] = (int)editwave.spawnType;
                    key["SX"] = editwave.spawnposX.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SY"] = editwave.spawnposY.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RP"] = editwave.RateOfPattern.ToString("0.###", CultureInfo.InvariantCulture);
                    key["ROS"] = editwave.RateOfSpecial.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RC"] = editwave.RateOfCrowd.ToString("0.###", CultureInfo.InvariantCulture);
                    key["I"] = editwave.Index;
                    // SpawnPos is a float here; for ship entries the same key SP holds an int.
                    key["SP"] = editwave.SpawnPos.ToString("0.###", CultureInfo.InvariantCulture);
                    // C is enemyClass, written only for apple entries, as in the long layout.
                    key["C"] = editwave.enemyClass;
                    alApple.Add(key);
                }
                // AP is the short list key the loader looks for; each wave kind has its own
                // two-letter key.
                htSheet["AP"] = alApple;
            }

            // Orange
            if (listOrange.Count > 0)
            {
                ArrayList alOrange = new ArrayList();
                for (int i = 0; i < listOrange.Count; i++)
                {
                    WaveOfOrange editwave = listOrange[i];
                    Hashtable key = new Hashtable();
                    key["WN"] = editwave.WaveName;
                    key["RD"] = editwave.RandomSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RS"] = editwave.RateOfSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RST"] = editwave.RandomStartTime;
                    key["PO"] = editwave.PreventOverlap.ToString("0.###", CultureInfo.InvariantCulture);
                    key["ST"] = editwave.StartTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["LT"] = editwave.LastTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["MT"] = editwave.MinIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["XT"] = editwave.MaxIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["L"] = editwave.Level;
                    key["RE"] = editwave.RateOfEasy.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RN"] = editwave.RateOfNormal.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RH"] = editwave.RateOfHard.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SPT"] = (int)editwave.spawnType;
                    key["SX"] = editwave.spawnposX.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SY"] = editwave.spawnposY.ToString("0.###", CultureInfo.InvariantCulture);
                    // MC and XC are the count range, written as numbers because the fields are
                    // ints.
                    key["MC"] = editwave.MinCount;
                    key["XC"] = editwave.MaxCount;
                    key["SD"] = (int)editwave.spawnDirection;
                    key["PR"] = editwave.PosRate.ToString("0.###", CultureInfo.InvariantCulture);
                    ArrayList alPath = new ArrayList();
                    for (int j = 0; j < editwave.listPath.Count; j++)
                    {
                        Hashtable keyPath = new Hashtable();
                        // Path coordinates become strings with up to three decimals, so a point at
                        // 0.1234 is saved as "0.123".
                        keyPath["x"] = editwave.listPath[j].x.ToString("0.###", CultureInfo.InvariantCulture);
                        keyPath["y"] = editwave.listPath[j].y.ToString("0.###", CultureInfo.InvariantCulture);
                        alPath.Add(keyPath);
                    }
                    // The short layout puts the path under P, and LoadWaveOfOrange reads P in this
                    // mode.
                    key["P"] = alPath;
                    alOrange.Add(key);
                }
                htSheet["OR"] = alOrange;
            }

            // Strawberry
            if (listStrawberry.Count > 0)
            {
                ArrayList alStrawberry = new ArrayList();
                for (int i = 0; i < listStrawberry.Count; i++)
                {
                    WaveOfStrawberry editwave = listStrawberry[i];
                    Hashtable key = new Hashtable();
                    key["WN"] = editwave.WaveName;
                    key["RD"] = editwave.RandomSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RS"] = editwave.RateOfSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RST"] = editwave.RandomStartTime;
                    key["PO"] = editwave.PreventOverlap.ToString("0.###", CultureInfo.InvariantCulture);
                    key["ST"] = editwave.StartTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["LT"] = editwave.LastTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["MT"] = editwave.MinIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["XT"] = editwave.MaxIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["L"] = editwave.Level;
                    key["RE"] = editwave.RateOfEasy.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RN"] = editwave.RateOfNormal.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RH"] = editwave.RateOfHard.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SPT"] = (int)editwave.spawnType;
                    key["SX"] = editwave.spawnposX.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SY"] = editwave.spawnposY.ToString("0.###", CultureInfo.InvariantCulture);
                    key["MC"] = editwave.MinCount;
                    key["XC"] = editwave.MaxCount;
                    key["SD"] = (int)editwave.spawnDirection;
                    key["PR"] = editwave.PosRate.ToString("0.###", CultureInfo.InvariantCulture);
                    // LOD keeps its long name even in the short layout and is stored as an int.
                    key["LOD"] = (int)editwave.LOD;
                    key["IP"] = editwave.IsPattern;
                    key["PI"] = editwave.PatternIndex;
                    // SDT and IT are strawberry-only keys read back by LoadWaveOfStrawberry.
                    key["SDT"] = editwave.StartingDelayTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["IT"] = editwave.IntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    ArrayList alPath = new ArrayList();
                    for (int j = 0; j < editwave.listPath.Count; j++)
                    {
                        Hashtable keyPath = new Hashtable();
                        keyPath["x"] = editwave.listPath[j].x.ToString("0.###", CultureInfo.InvariantCulture);
                        keyPath["y"] = editwave.listPath[j].y.ToString("0.###", CultureInfo.InvariantCulture);
                        alPath.Add(keyPath);
                    }
                    key["P"] = alPath;
                    alStrawberry.Add(key);
                }
                htSheet["SB"] = alStrawberry;
            }

            // Pineapple
            if (listPineapple.Count > 0)
            {
                ArrayList alPineapple = new ArrayList();
                for (int i = 0; i < listPineapple.Count; i++)
                {
                    WaveOfPineapple editwave = listPineapple[i];
                    Hashtable key = new Hashtable();
                    key["WN"] = editwave.WaveName;
                    key["RD"] = editwave.RandomSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RS"] = editwave.RateOfSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RST"] = editwave.RandomStartTime;
                    key["PO"] = editwave.PreventOverlap.ToString("0.###", CultureInfo.InvariantCulture);
                    key["ST"] = editwave.StartTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["LT"] = editwave.LastTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["MT"] = editwave.MinIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["XT"] = editwave.MaxIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["L"] = editwave.Level;
                    key["RE"] = editwave.RateOfEasy.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RN"] = editwave.RateOfNormal.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RH"] = editwave.RateOfHard.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SPT"] = (int)editwave.spawnType;
                    key["SX"] = editwave.spawnposX.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SY"] = editwave.spawnposY.ToString("0.###", CultureInfo.InvariantCulture);
                    // Pineapple reuses MC and XC for its enemy-count range and adds MMC and XMC
                    // for the moving-count range.
                    key["MC"] = editwave.MinEnemyCount;
                    key["XC"] = editwave.MaxEnemyCount;
                    key["MMC"] = editwave.MinMovingCount;
                    key["XMC"] = editwave.MaxMovingCount;
                    key["MDT"] = editwave.MinDelayTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["XDT"] = editwave.MaxDelayTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SD"] = (int)editwave.spawnDirection;
                    key["PR"] = editwave.PosRate.ToString("0.###", CultureInfo.InvariantCulture);
                    key["IP"] = editwave.IsPattern;
                    key["PI"] = editwave.PatternIndex;
                    ArrayList alPath = new ArrayList();
                    for (int j = 0; j < editwave.listPath.Count; j++)
                    {
                        Hashtable keyPath = new Hashtable();
                        keyPath["x"] = editwave.listPath[j].x.ToString("0.###", CultureInfo.InvariantCulture);
                        keyPath["y"] = editwave.listPath[j].y.ToString("0.###", CultureInfo.InvariantCulture);
                        alPath.Add(keyPath);
                    }
                    key["P"] = alPath;
                    alPineapple.Add(key);
                }
                htSheet["PA"] = alPineapple;
            }

            // Watermelon
            if (listWatermelon.Count > 0)
            {
                ArrayList alWatermelon = new ArrayList();
                for (int i = 0; i < listWatermelon.Count; i++)
                {
                    WaveOfAppleWatermelon editwave = listWatermelon[i];
                    Hashtable key = new Hashtable();
                    key["WN"] = editwave.WaveName;
                    key["RD"] = editwave.RandomSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RS"] = editwave.RateOfSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RST"] = editwave.RandomStartTime;
                    key["PO"] = editwave.PreventOverlap.ToString("0.###", CultureInfo.InvariantCulture);
                    key["ST"] = editwave.StartTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["LT"] = editwave.LastTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["MT"] = editwave.MinIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["XT"] = editwave.MaxIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["L"] = editwave.Level;
                    key["RE"] = editwave.RateOfEasy.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RN"] = editwave.RateOfNormal.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RH"] = editwave.RateOfHard.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SPT"] = (int)editwave.spawnType;
                    key["SX"] = editwave.spawnposX.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SY"] = editwave.spawnposY.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RP"] = editwave.RateOfPattern.ToString("0.###", CultureInfo.InvariantCulture);
                    key["ROS"] = editwave.RateOfSpecial.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RC"] = editwave.RateOfCrowd.ToString("0.###", CultureInfo.InvariantCulture);
                    key["I"] = editwave.Index;
                    key["SP"] = editwave.SpawnPos.ToString("0.###", CultureInfo.InvariantCulture);
                    alWatermelon.Add(key);
                }
                // WM holds the watermelon list; its entries match AP entries except for the
                // missing C key.
                htSheet["WM"] = alWatermelon;
            }

            // Peach
            if (listPeach.Count > 0)
            {
                ArrayList alPeach = new ArrayList();
                for (int i = 0; i < listPeach.Count; i++)
                {
                    WaveOfPeach editwave = listPeach[i];
                    Hashtable key = new Hashtable();
                    key["WN"] = editwave.WaveName;
                    key["RD"] = editwave.RandomSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RS"] = editwave.RateOfSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RST"] = editwave.RandomStartTime;
                    key["PO"] = editwave.PreventOverlap.ToString("0.###", CultureInfo.InvariantCulture);
                    key["ST"] = editwave.StartTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["LT"] = editwave.LastTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["MT"] = editwave.MinIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["XT"] = editwave.MaxIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["L"] = editwave.Level;
                    key["RE"] = editwave.RateOfEasy.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RN"] = editwave.RateOfNormal.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RH"] = editwave.RateOfHard.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SPT"] = (int)editwave.spawnType;
                    key["SX"] = editwave.spawnposX.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SY"] = editwave.spawnposY.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RP"] = editwave.RateOfPattern.ToString("0.###", CultureInfo.InvariantCulture);
                    key["ROS"] = editwave.RateOfSpecial.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RC"] = editwave.RateOfCrowd.ToString("0.###", CultureInfo.InvariantCulture);
                    key["I"] = editwave.Index;
                    key["SP"] = editwave.SpawnPos.ToString("0.###", CultureInfo.InvariantCulture);
                    // In peach entries SD means StartDelay, while orange and strawberry entries
                    // use SD for spawnDirection; each loader reads its own meaning.
                    key["SPD"] = editwave.SpawnDelay.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SD"] = editwave.StartDelay.ToString("0.###", CultureInfo.InvariantCulture);
                    key["HT"] = editwave.HideTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["AT"] = editwave.AppearTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["STT"] = (int)editwave.SortType;
                    alPeach.Add(key);
                }
                htSheet["PE"] = alPeach;
            }

            // Banana
            if (listBanana.Count > 0)
            {
                ArrayList alBanana = new ArrayList();
                for (int i = 0; i < listBanana.Count; i++)
                {
                    WaveOfBanana editwave = listBanana[i];
                    Hashtable key = new Hashtable();
                    key["WN"] = editwave.WaveName;
                    key["RD"] = editwave.RandomSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RS"] = editwave.RateOfSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RST"] = editwave.RandomStartTime;
                    key["PO"] = editwave.PreventOverlap.ToString("0.###", CultureInfo.InvariantCulture);
                    key["ST"] = editwave.StartTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["LT"] = editwave.LastTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["MT"] = editwave.MinIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["XT"] = editwave.MaxIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["L"] = editwave.Level;
                    key["RE"] = editwave.RateOfEasy.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RN"] = editwave.RateOfNormal.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RH"] = editwave.RateOfHard.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SPT"] = (int)editwave.spawnType;
                    key["SX"] = editwave.spawnposX.ToString("0.###", CultureInfo.InvariantCulture);
                    // Banana stores spawnposY under XY rather than SY, and LoadWaveOfBanana reads
                    // XY, so both sides must keep this key.
                    key["XY"] = editwave.spawnposY.ToString("0.###", CultureInfo.InvariantCulture);
                    key["MC"] = editwave.MinCount;
                    key["XC"] = editwave.MaxCount;
                    key["SP"] = editwave.SpawnPos.ToString("0.###", CultureInfo.InvariantCulture);
                    alBanana.Add(key);
                }
                htSheet["BN"] = alBanana;
            }

            // Kiwano
            if (listKiwano.Count > 0)
            {
                ArrayList alKiwano = new ArrayList();
                for (int i = 0; i < listKiwano.Count; i++)
                {
                    WaveOfKiwano editwave = listKiwano[i];
                    Hashtable key = new Hashtable();
                    key["WN"] = editwave.WaveName;
                    key["RD"] = editwave.RandomSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RS"] = editwave.RateOfSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RST"] = editwave.RandomStartTime;
                    key["PO"] = editwave.PreventOverlap.ToString("0.###", CultureInfo.InvariantCulture);
                    key["ST"] = editwave.StartTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["LT"] = editwave.LastTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["MT"] = editwave.MinIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["XT"] = editwave.MaxIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["L"] = editwave.Level;
                    key["RE"] = editwave.RateOfEasy.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RN"] = editwave.RateOfNormal.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RH"] = editwave.RateOfHard.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SPT"] = (int)editwave.spawnType;
                    key["SX"] = editwave.spawnposX.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SY"] = editwave.spawnposY.ToString("0.###", CultureInfo.InvariantCulture);
                    key["IP"] = editwave.IsPattern;
                    key["I"] = editwave.Index;
                    key["MC"] = editwave.MinCount;
                    key["XC"] = editwave.MaxCount;
                    // WaitingTime is formatted like the other floats and read back under WT.
                    key["WT"] = editwave.WaitingTime.ToString("0.###", CultureInfo.InvariantCulture);
                    alKiwano.Add(key);
                }
                htSheet["KN"] = alKiwano;
            }

            // OnebyOne
            if (listOnebyOne.Count > 0)
            {
                ArrayList alOnebyOne = new ArrayList();
                for (int i = 0; i < listOnebyOne.Count; i++)
                {
                    WaveOfOnebyOne editwave = listOnebyOne[i];
                    Hashtable key = new Hashtable();
                    key["WN"] = editwave.WaveName;
                    key["RD"] = editwave.RandomSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RS"] = editwave.RateOfSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    // ET holds enemyType; it is stored without formatting or a cast.
                    key["ET"] = editwave.enemyType;
                    key["RST"] = editwave.RandomStartTime;
                    key["PO"] = editwave.PreventOverlap.ToString("0.###", CultureInfo.InvariantCulture);
                    key["ST"] = editwave.StartTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["LT"] = editwave.LastTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["MT"] = editwave.MinIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["XT"] = editwave.MaxIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SPT"] = (int)editwave.spawnType;
                    key["SX"] = editwave.spawnposX.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SY"] = editwave.spawnposY.ToString("0.###", CultureInfo.InvariantCulture);
                    key["L"] = editwave.Level;
                    key["MC"] = editwave.MinCount;
                    key["XC"] = editwave.MaxCount;
                    // OMT and OXT are one-by-one's time range, named apart from the MT and XT
                    // interval keys in the same table.
                    key["OMT"] = editwave.MinTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["OXT"] = editwave.MaxTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SP"] = editwave.SpawnPos.ToString("0.###", CultureInfo.InvariantCulture);
                    // The X/Y box edges are four floats under XM, XX, YM and YX, trimmed to three
                    // decimals.
                    key["XM"] = editwave.XMin.ToString("0.###", CultureInfo.InvariantCulture);
                    key["XX"] = editwave.XMax.ToString("0.###", CultureInfo.InvariantCulture);
                    key["YM"] = editwave.YMin.ToString("0.###", CultureInfo.InvariantCulture);
                    key["YX"] = editwave.YMax.ToString("0.###", CultureInfo.InvariantCulture);
                    alOnebyOne.Add(key);
                }
                htSheet["OO"] = alOnebyOne;
            }

            // Horizontal
            if (listHorizontal.Count > 0)
            {
                ArrayList alHorizontal = new ArrayList();
                for (int i = 0; i < listHorizontal.Count; i++)
                {
                    SetOfHorizontals editwave = listHorizontal[i];

                    Hashtable key = new Hashtable();
                    key["WN"] = editwave.WaveName;
                    key["RD"] = editwave.RandomSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RS"] = editwave.RateOfSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    // Horizontal sets have no PO key, matching the long layout, which also omits
                    // PreventOverlap.
                    key["RST"] = editwave.RandomStartTime;
                    key["ST"] = editwave.StartTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["LT"] = editwave.LastTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["MT"] = editwave.MinIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["XT"] = editwave.MaxIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["L"] = editwave.Level;

                    ArrayList alWaves = new ArrayList();
                    for (int j = 0; j < editwave.waves.Length; j++)
                    {
                        WaveOfHorizontal editWaveOfHorizontal = editwave.waves[j];

                        Hashtable keyOfWaves = new Hashtable();
                        // Inner horizontal waves use keys ET, L, C, DT, IT, SD, MH and XH in their
                        // own tables.
                        keyOfWaves["ET"] = editWaveOfHorizontal.enemyType;
                        keyOfWaves["L"] = editWaveOfHorizontal.Level;
                        keyOfWaves["C"] = editWaveOfHorizontal.Count;
                        keyOfWaves["DT"] = editWaveOfHorizontal.DelayTime.ToString("0.###", CultureInfo.InvariantCulture);
                        keyOfWaves["IT"] = editWaveOfHorizontal.IntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                        keyOfWaves["SD"] = editWaveOfHorizontal.spawnDirection;
                        keyOfWaves["MH"] = editWaveOfHorizontal.MinHeightRate.ToString("0.###", CultureInfo.InvariantCulture);
                        keyOfWaves["XH"] = editWaveOfHorizontal.MaxHeightRate.ToString("0.###", CultureInfo.InvariantCulture);
                        alWaves.Add(keyOfWaves);
                    }
                    // The inner list sits under W; LoadSetOfHorizontal uses its Count to size the
                    // waves array.
                    key["W"] = alWaves;
                    alHorizontal.Add(key);
                }
                htSheet["HT"] = alHorizontal;
            }


            // DropShip
            if (listDropShip.Count > 0)
            {
                ArrayList alDropShip = new ArrayList();
                for (int i = 0; i < listDropShip.Count; i++)
                {
                    WaveOfDropShip editwave = listDropShip[i];
                    Hashtable key = new Hashtable();
                    key["WN"] = editwave.WaveName;
                    key["RD"] = editwave.RandomSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RS"] = editwave.RateOfSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["ET"] = editwave.enemyType;
                    key["RST"] = editwave.RandomStartTime;
                    key["PO"] = editwave.PreventOverlap.ToString("0.###", CultureInfo.InvariantCulture);
                    key["ST"] = editwave.StartTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["LT"] = editwave.LastTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["MT"] = editwave.MinIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["XT"] = editwave.MaxIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["L"] = editwave.Level;
                    key["MC"] = editwave.MinCount;
                    key["XC"] = editwave.MaxCount;
                    // DMT and DXT are drop-ship's time range, separate from the MT and XT interval
                    // keys in the same table.
                    key["DMT"] = editwave.MinTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["DXT"] = editwave.MaxTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["DL"] = editwave.DropEnemyLevel;
                    key["SD"] = (int)editwave.spawnDirection;
                    // MU and XU hold the turn range as plain ints.
                    key["MU"] = editwave.MinTurn;
                    key["XU"] = editwave.MaxTurn;
                    key["XH"] = editwave.MaxHeightRate.ToString("0.###", CultureInfo.InvariantCulture);
                    key["MH"] = editwave.MinHeightRate.ToString("0.###", CultureInfo.InvariantCulture);
                    key["O1"] = editwave.Option1.ToString("0.###", CultureInfo.InvariantCulture);
                    key["O2"] = editwave.Option2.ToString("0.###", CultureInfo.InvariantCulture);

                    ArrayList alSpawnPosXRate = new ArrayList();
                    for (int j = 0; j < editwave.listSpawnPosXRate.Count; j++)
                    {
                        Hashtable keyOfPosXRate = new Hashtable();
                        // Each X rate becomes a string inside an x-keyed table, and the list is
                        // stored under LX.
                        keyOfPosXRate["x"] = editwave.listSpawnPosXRate[j].ToString("0.###", CultureInfo.InvariantCulture);
                        alSpawnPosXRate.Add(keyOfPosXRate);
                    }
                    key["LX"] = alSpawnPosXRate;
                    key["IP"] = editwave.IsPattern;
                    key["PI"] = editwave.PatternIndex;
                    ArrayList alPath = new ArrayList();
                    for (int j = 0; j < editwave.listPath.Count; j++)
                    {
                        Hashtable keyPath = new Hashtable();
                        keyPath["x"] = editwave.listPath[j].x.ToString("0.###", CultureInfo.InvariantCulture);
                        keyPath["y"] = editwave.listPath[j].y.ToString("0.###", CultureInfo.InvariantCulture);
                        alPath.Add(keyPath);
                    }
                    key["P"] = alPath;
                    alDropShip.Add(key);
                }
                htSheet["DS"] = alDropShip;
            }


            // Boss
            if (listBoss.Count > 0)
            {
                ArrayList alBoss = new ArrayList();
                for (int i = 0; i < listBoss.Count; i++)
                {
                    WaveOfBoss editwave = listBoss[i];
                    Hashtable key = new Hashtable();
                    key["WN"] = editwave.WaveName;
                    key["RD"] = editwave.RandomSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RS"] = editwave.RateOfSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["ET"] = editwave.enemyType;
                    key["RST"] = editwave.RandomStartTime;
                    key["PO"] = editwave.PreventOverlap.ToString("0.###", CultureInfo.InvariantCulture);
                    key["ST"] = editwave.StartTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["LT"] = editwave.LastTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["MT"] = editwave.MinIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["XT"] = editwave.MaxIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["L"] = editwave.Level;

                    if (editwave.spawns != null)
                    {
                        if (editwave.spawns.Count > 0)
                        {
                            ArrayList alSpawn = new ArrayList();
                            for (int j = 0; j < editwave.spawns.Count; j++)
                            {
                                WaveOfSpawnByBoss editwave_child = editwave.spawns[j];
                                Hashtable keyOfSpawn = new Hashtable();
                                // Boss spawn tables use one-letter keys S, L, D, E and O1, O2 for
                                // spawn time, level, the two delays and the options.
                                keyOfSpawn["S"] = editwave_child.SpawnTime.ToString("0.###", CultureInfo.InvariantCulture);
                                keyOfSpawn["L"] = editwave_child.Level;
                                keyOfSpawn["D"] = editwave_child.StartTimeDelay.ToString("0.###", CultureInfo.InvariantCulture);
                                keyOfSpawn["E"] = editwave_child.EndTimeDelay.ToString("0.###", CultureInfo.InvariantCulture);
                                keyOfSpawn["O1"] = editwave_child.Option1.ToString("0.###", CultureInfo.InvariantCulture);
                                keyOfSpawn["O2"] = editwave_child.Option2.ToString("0.###", CultureInfo.InvariantCulture);
                                if (editwave.enemyType == EnemiesType.BossPear)
                                {
                                    // For BossPear the rates use SL, SR, ST and SB; inside a spawn
                                    // table ST means the top rate, not a start time.
                                    keyOfSpawn["SL"] = editwave_child.SpawnPosRate_Left.ToString("0.###", CultureInfo.InvariantCulture);
                                    keyOfSpawn["SR"] = editwave_child.SpawnPosRate_Right.ToString("0.###", CultureInfo.InvariantCulture);
                                    keyOfSpawn["ST"] = editwave_child.SpawnPosRate_Top.ToString("0.###", CultureInfo.InvariantCulture);
                                    keyOfSpawn["SB"] = editwave_child.SpawnPosRate_Bottom.ToString("0.###", CultureInfo.InvariantCulture);
                                }
                                keyOfSpawn["IP"] = editwave_child.IsPattern;
                                keyOfSpawn["PI"] = editwave_child.PatternIndex;
                                ArrayList alPath = new ArrayList();
                                for (int k = 0; k < editwave_child.listPath.Count; k++)
                                {
                                    Hashtable keyPath = new Hashtable();
                                    keyPath["x"] = editwave_child.listPath[k].x.ToString("0.###", CultureInfo.InvariantCulture);
                                    keyPath["y"] = editwave_child.listPath[k].y.ToString("0.###", CultureInfo.InvariantCulture);
                                    alPath.Add(keyPath);
                                }
                                keyOfSpawn["P"] = alPath;
                                // LO holds the spawn's LOD as an int; LoadWaveOfBoss reads it
                                // after the path.
                                keyOfSpawn["LO"] = (int)editwave_child.LOD;

                                ArrayList alChild = new ArrayList();
                                for (int k = 0; k < editwave.spawns[j].patterns.Count; k++)
                                {
                                    PatternOfBossChild editPatternCombination = editwave.spawns[j].patterns[k];
                                    Hashtable keyOfChild = new Hashtable();
                                    // Child pattern tables use T, X, Y, A, D and W; the child list
                                    // goes under C and the spawn list under B.
                                    keyOfChild["T"] = (int)editPatternCombination.bosschildSpawnType;
                                    keyOfChild["X"] = editPatternCombination.SpawnPos.x.ToString("0.###", CultureInfo.InvariantCulture);
                                    keyOfChild["Y"] = editPatternCombination.SpawnPos.y.ToString("0.###", CultureInfo.InvariantCulture);
                                    keyOfChild["A"] = editPatternCombination.Angle.ToString("0.###", CultureInfo.InvariantCulture);
                                    keyOfChild["D"] = editPatternCombination.Distance.ToString("0.###", CultureInfo.InvariantCulture);
                                    keyOfChild["W"] = editPatternCombination.WaitingTime.ToString("0.###", CultureInfo.InvariantCulture);
                                    alChild.Add(keyOfChild);
                                }
                                keyOfSpawn["C"] = alChild;
                                alSpawn.Add(keyOfSpawn);
                            }
                            // B is attached only when spawns is non-null and non-empty, as in the
                            // long layout.
                            key["B"] = alSpawn;
                        }
                    }
                    alBoss.Add(key);
                }
                htSheet["BS"] = alBoss;
            }

            //StarFruit
            if (listStarFruit.Count > 0)
            {
                ArrayList alStarFruit = new ArrayList();
                for (int i = 0; i < listStarFruit.Count; i++)
                {
                    WaveOfStarFruit editwave = listStarFruit[i];
                    Hashtable key = new Hashtable();
                    key["WN"] = editwave.WaveName;
                    key["RD"] = editwave.RandomSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RS"] = editwave.RateOfSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RST"] = editwave.RandomStartTime;
                    key["PO"] = editwave.PreventOverlap.ToString("0.###", CultureInfo.InvariantCulture);
                    key["ST"] = editwave.StartTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["LT"] = editwave.LastTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["MT"] = editwave.MinIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["XT"] = editwave.MaxIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["L"] = editwave.Level;
                    key["RE"] = editwave.RateOfEasy.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RN"] = editwave.RateOfNormal.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RH"] = editwave.RateOfHard.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SPT"] = (int)editwave.spawnType;
                    key["SX"] = editwave.spawnposX.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SY"] = editwave.spawnposY.ToString("0.###", CultureInfo.InvariantCulture);
                    // NC is the short key for the star-fruit Count.
                    key["NC"] = editwave.Count;
                    key["WT"] = editwave.WaitingTime.ToString("0.###", CultureInfo.InvariantCulture);
                    alStarFruit.Add(key);
                }
                htSheet["SF"] = alStarFruit;
            }


            //Ship
            if (listShip.Count > 0)
            {
                ArrayList alShip = new ArrayList();
                for (int i = 0; i < listShip.Count; i++)
                {
                    WaveOfShip editwave = listShip[i];
                    Hashtable key = new Hashtable();
                    key["WN"] = editwave.WaveName;
                    key["RD"] = editwave.RandomSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RS"] = editwave.RateOfSpawn.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RST"] = editwave.RandomStartTime;
                    key["PO"] = editwave.PreventOverlap.ToString("0.###", CultureInfo.InvariantCulture);
                    key["ST"] = editwave.StartTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["LT"] = editwave.LastTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["MT"] = editwave.MinIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["XT"] = editwave.MaxIntervalTime.ToString("0.###", CultureInfo.InvariantCulture);
                    key["L"] = editwave.Level;
                    key["RE"] = editwave.RateOfEasy.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RN"] = editwave.RateOfNormal.ToString("0.###", CultureInfo.InvariantCulture);
                    key["RH"] = editwave.RateOfHard.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SPT"] = (int)editwave.spawnType;
                    key["SX"] = editwave.spawnposX.ToString("0.###", CultureInfo.InvariantCulture);
                    key["SY"] = editwave.spawnposY.ToString("0.###", CultureInfo.InvariantCulture);
                    key["IP"] = editwave.IsPattern;
                    key["PI"] = editwave.PatternIndex;
                    key["SP"] = editwave.SpawnPos.ToString("0.###", CultureInfo.InvariantCulture);
                    alShip.Add(key);
                }
                // SP at the top level of the short layout is the ship list, while SP inside a wave
                // table is SpawnPos.
                htSheet["SP"] = alShip;
            }


            //Save Json
            string jsonString = JSON.JsonEncode(htSheet);


            string temp_SheetFileName = string.Empty;
            // File naming and writing repeat the long branch exactly, so both layouts overwrite
            // the same main file for the same stage.
            if (playoptionData.playType == PlayType.Survival || playoptionData.playType == PlayType.PetParty)//플레이모드의 경우 WaveLevel값으로 저장
            {
                temp_SheetFileName = EpisodeIndex.ToString() + "_" + playoptionData.WaveLevel.ToString();
            }
            else//미션모드의 경우 이름으로 저장.
            {
                temp_SheetFileName = GetSheetFileName((int)missionLevel,EpisodeIndex, StageIndex);
            }

            //Save File In Assets 
            var path = pathForDocumentsFile(temp_SheetFileName);
            writeStringToFile(jsonString, path);

            //Save File In Assets BackUp
            path = pathForDocumentsFileBackUp("[" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "]_" + temp_SheetFileName + "(" + SystemInfo.deviceName + ")");
            // The backup path uses a separate folder from the main file, so backups never replace
            // the sheet that is loaded.
            writeStringToFile(jsonString, path);

            Debug.Log("**** Complete Saving File ****");
        }
    }

    /// <summary>
    /// Static so code without an instance can compute a mission sheet name; SaveSheet passes the
    /// mission level as its int value.
    /// </summary>
    public static string GetSheetFileName(int missionLevel,int episodeIndex, int stageIndex)
    {
        // Hands the three numbers, separated by underscore pieces, to Mng_Text.CombineString in
        // the order mission level, episode, stage.
        return Mng_Text.CombineString(missionLevel.ToString(),"_",episodeIndex.ToString(), "_", stageIndex.ToString());
    }

    #endregion

    #region Add List

    //New
    public void AddWaveApple()
    {
        // Rejects the scratch object without changing anything if CheckAvailableAddToList fails,
        // so an invalid entry stays in the editor for correction.
        if (!CheckAvailableAddToList(editwaveApple))
        {
            return;
        }
        // The list keeps a reference to the scratch object itself, not a copy.
        listApple.Add(editwaveApple);
        // A new object built from the one just added becomes the scratch object, so the next entry
        // starts with the same settings while the stored entry is no longer reachable through this
        // field.
        editwaveApple = new WaveOfAppleWatermelon(editwaveApple);
    }
    public void AddWaveOrange()
    {
        if (!CheckAvailableAddToList(editwaveOrange))
        {
            return;
        }
        listOrange.Add(editwaveOrange);
        // Same pattern as apple: store the scratch object, then continue with a new object built
        // from it.
        editwaveOrange = new WaveOfOrange(editwaveOrange);
    }
    public void AddWaveStrawberry()
    {
        if (!CheckAvailableAddToList(editwaveStrawberry))
        {
            return;
        }
        listStrawberry.Add(editwaveStrawberry);
        // The copy constructor seeds the next strawberry with the values just added; whether
        // nested lists such as the path are shared depends on that constructor.
        editwaveStrawberry = new WaveOfStrawberry(editwaveStrawberry);
    }
    public void AddWavePineapple()
    {
        if (!CheckAvailableAddToList(editwavePineapple))
        {
            return;
        }
        listPineapple.Add(editwavePineapple);
        // After this line editwavePineapple and the list's last element are different objects.
        editwavePineapple = new WaveOfPineapple(editwavePineapple);
    }
    public void AddWaveWatermelon()
    {
        if (!CheckAvailableAddToList(editwaveWatermelon))
        {
            return;
        }
        listWatermelon.Add(editwaveWatermelon);
        editwaveWatermelon = new WaveOfAppleWatermelon(editwaveWatermelon);
    }
    public void AddWavePeach()
    {
        if (!CheckAvailableAddToList(editwavePeach))
        {
            return;
        }

        // The blank line aside, peach follows the same check, store and replace steps as the
        // others.
        listPeach.Add(editwavePeach);
        editwavePeach = new WaveOfPeach(editwavePeach);
    }
    public void AddWaveBanana()
    {
        if (!CheckAvailableAddToList(editwaveBanana))
        {
            return;
        }
        listBanana.Add(editwaveBanana);
        editwaveBanana = new WaveOfBanana(editwaveBanana);
    }
    public void AddWaveKiwano()
    {
        if (!CheckAvailableAddToList(editwaveKiwano))
        {
            return;
        }
        listKiwano.Add(editwaveKiwano);
        editwaveKiwano = new WaveOfKiwano(editwaveKiwano);
    }
    public void AddWaveOnebyOne()
    {
        if (!CheckAvailableAddToList(editwaveOnebyOne))
        {
            return;
        }
        listOnebyOne.Add(editwaveOnebyOne);
        editwaveOnebyOne = new WaveOfOnebyOne(editwaveOnebyOne);
    }
    public void AddWaveHorizontal()
    {
        if (!CheckAvailableAddToList(editwaveHorizontal))
        {
            return;
        }
        listHorizontal.Add(editwaveHorizontal);
        // Horizontal sets are copied through the SetOfHorizontals constructor, which also decides
        // how the waves array is carried over.
        editwaveHorizontal = new SetOfHorizontals(editwaveHorizontal);
    }
    public void AddWaveDropShip()
    {
        if (!CheckAvailableAddToList(editwaveDropShip))
        {
            return;
        }
        listDropShip.Add(editwaveDropShip);
        editwaveDropShip = new WaveOfDropShip(editwaveDropShip);
    }
    public void AddWaveBoss()
    {
        if (!CheckAvailableAddToList(editwaveBoss))
        {
            return;
        }
        listBoss.Add(editwaveBoss);
        // Boss entries are copied the same way; the new scratch boss comes from the WaveOfBoss
        // copy constructor.
        editwaveBoss = new WaveOfBoss(editwaveBoss);
    }

    public void AddWaveStarFruit()
    {
        if (!CheckAvailableAddToList(editwaveStarFruit))
        {
            return;
        }
        listStarFruit.Add(editwaveStarFruit);
        // Star-fruit entries go through the same WaveBase checks, so a zero LastTime blocks them
        // too.
        editwaveStarFruit = new WaveOfStarFruit(editwaveStarFruit);
    }
    public void AddWaveShip()
    {
        if (!CheckAvailableAddToList(editwaveShip))
        {
            return;
        }
        listShip.Add(editwaveShip);
        editwaveShip = new WaveOfShip(editwaveShip);
    }

    /// <summary>
    /// Shared by every Add method, so each wave type must derive from WaveBase. Every check runs
    /// even after one fails, and the result is false if any fails.
    /// </summary>
    private bool CheckAvailableAddToList(WaveBase waveBase)
    {
        bool check = true;
        // A spawn chance of zero or less is rejected; for example RateOfSpawn 0 fails and 0.01
        // passes.
        if (waveBase.RateOfSpawn <= 0)
            check = false;
        // Both interval bounds must be positive, so Min 0 with Max 2 is rejected.
        if ((waveBase.MinIntervalTime <= 0) || (waveBase.MaxIntervalTime <= 0))
            check = false;
        // The minimum may equal the maximum: 2 and 2 pass, while 3 and 2 fail.
        if ((waveBase.MinIntervalTime > waveBase.MaxIntervalTime))
            check = false;
        // Only an exact zero LastTime is rejected; a negative value passes this test.
        if ((waveBase.LastTime == 0))
            check = false;

        // true only when none of the four tests above cleared the flag.
        return check;
    }

    #endregion


    #region Loading

    //Vertical
    public void LoadTextAsset(TextAsset Sheet, bool LoadDefault, bool Origin)
    {
        // Holds the text that is finally parsed, either the decoded form or the asset's raw text.
        string RealSheet = string.Empty;
        // First tries to treat the asset as Base64 text that, after UTF-8 decoding, Mng_Encryption
        // turns into JSON.
        try
        {
            // Convert.FromBase64String throws a FormatException on text that is not valid Base64,
            // such as plain JSON with braces, which sends control to the catch below.
            string EncodeSheet = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(Sheet.text));
            // Uses the shared Mng_Encryption instance, so it must exist before a Base64 sheet is
            // loaded.
            RealSheet = Mng_Encryption.Instance.GetDecodeData(EncodeSheet);
        }
        catch
        {
            // Any exception in the try block falls back to the raw asset text, so plain JSON
            // sheets load without the decode step.
            RealSheet = Sheet.text;
        }

        // The as cast gives null if the root is not a Hashtable, and the first lookup on a null
        // table then throws.
        Hashtable hastable = JSON.JsonDecode(RealSheet) as Hashtable;

        // Must match the flag used in SaveSheet; with the wrong flag no list keys are found, and
        // the first basic-data read converts a missing key to zero.
        if (Origin)
        {
            #region 
            // LoadDefault false keeps the current basic data and play options and only appends
            // waves and cut lines.
            if (LoadDefault)
            {
                //Basic Data
                missionLevel = (MissionLevel)Convert.ToInt32(hastable["missionLevel"]);
                // Convert.ToInt32 returns 0 for a missing key's null, so an absent index silently
                // becomes 0 instead of throwing.
                EpisodeIndex = Convert.ToInt32(hastable["EpisodeIndex"]);
                StageIndex = Convert.ToInt32(hastable["StageIndex"]);
                MapIndex = Convert.ToInt32(hastable["MapIndex"]);
                dayTime = (DayTime)Convert.ToInt32(hastable["dayTime"]);
                weather = (Weather)Convert.ToInt32(hastable["weather"]);
                WeatherRate = (float)Convert.ToDouble(hastable["WeatherRate"], CultureInfo.InvariantCulture);
                MinWeatherEffectTime = (float)Convert.ToDouble(hastable["MinWeatherEffectTime"], CultureInfo.InvariantCulture);
                MaxWeatherEffectTime = (float)Convert.ToDouble(hastable["MaxWeatherEffectTime"], CultureInfo.InvariantCulture);
                weatherValue = (float)Convert.ToDouble(hastable["weatherValue"], CultureInfo.InvariantCulture);
                ScreenRate = (float)Convert.ToDouble(hastable["ScreenRate"], CultureInfo.InvariantCulture);
                SpeedRate = (float)Convert.ToDouble(hastable["SpeedRate"], CultureInfo.InvariantCulture);
                ShipLife = Convert.ToInt32(hastable["ShipLife"]);
                StartTime = (float)Convert.ToDouble(hastable["StartTime"], CultureInfo.InvariantCulture);
                FinishTime = (float)Convert.ToDouble(hastable["FinishTime"], CultureInfo.InvariantCulture);
                Seed = Convert.ToInt32(hastable["Seed"]);


                // This explicit cast throws if the key holds something other than a Hashtable, and
                // a missing key leaves playoptionHash null so the reads below throw.
                Hashtable playoptionHash = (Hashtable)hastable["PlayOptionData"];

                //Play Option Data
                playoptionData = new PlayOptionData();
                // A new PlayOptionData replaces the old one, so fields not read below return to
                // the type's defaults.
                playoptionData.playType = (PlayType)Convert.ToInt32(playoptionHash["playType"]);
                playoptionData.earthPosition = (EarthPosition)Convert.ToInt32(playoptionHash["earthPosition"]);
                playoptionData.OceanHero_EarthMovingSpeed = (float)Convert.ToDouble(playoptionHash["OceanHero_EarthMovingSpeed"], CultureInfo.InvariantCulture);
                playoptionData.OceanHero_EarthEndPos = (float)Convert.ToDouble(playoptionHash["OceanHero_EarthEndPos"], CultureInfo.InvariantCulture);
                playoptionData.SafeReturn_Count = Convert.ToInt32(playoptionHash["SafeReturn_Count"]);
                playoptionData.LimitedChance_Count = Convert.ToInt32(playoptionHash["LimitedChance_Count"]);
                // WaveLevel read back here is what SaveSheet uses for the Survival and PetParty
                // file name.
                playoptionData.WaveLevel = Convert.ToInt32(playoptionHash["WaveLevel"]);
                playoptionData.PetCount = Convert.ToInt32(playoptionHash["PetCount"]);
            }

            //pattern data
            ArrayList allist = new System.Collections.ArrayList();
            // On the fresh empty list this Clear has nothing to remove.
            if (allist != null)
                allist.Clear();

            // A missing WaveCutLine key yields null and the whole section is skipped.
            allist = (ArrayList)hastable["WaveCutLine"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        // Null items in the array are skipped instead of throwing, so one bad
                        // entry does not stop the rest of the section.
                        if (arrItem != null)
                        {
                            WaveCutLine editwave = new WaveCutLine();
                            // Only StartTime is set; every other WaveCutLine member keeps its
                            // constructor value.
                            editwave.StartTime = LoadWaveCutLine(arrItem, true);
                            // Appends to the existing list; without a prior ClearAll, loading the
                            // same sheet twice doubles the cut lines.
                            listWaveCutLine.Add(editwave);
                        }
                    }
                }
            }


            //Apple
            if (allist != null)
                allist.Clear();

            // Each section follows the same steps: fetch the array by key, skip when null, convert
            // each non-null table, append.
            allist = (ArrayList)hastable["Apple"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            // Delegates field reading to the static LoadWaveOfApple, so the same
                            // reader serves other callers with a single Hashtable.
                            listApple.Add(LoadWaveOfApple(arrItem, true));
                        }
                    }
                }
            }


            //Orange
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["Orange"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            // Orange entries get their path rebuilt inside LoadWaveOfOrange, where
                            // a missing PosRate becomes -1.
                            listOrange.Add(LoadWaveOfOrange(arrItem, true));
                        }
                    }
                }
            }


            //Strawberry
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["Strawberry"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listStrawberry.Add(LoadWaveOfStrawberry(arrItem, true));
                        }
                    }
                }
            }


            //Pineapple
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["Pineapple"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listPineapple.Add(LoadWaveOfPineapple(arrItem, true));
                        }
                    }
                }
            }


            //Watermelon
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["Watermelon"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            // Watermelon uses its own reader, which leaves enemyClass at its
                            // default.
                            listWatermelon.Add(LoadWaveOfWatermelon(arrItem, true));
                        }
                    }
                }
            }


            //Peach
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["Peach"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listPeach.Add(LoadWaveOfPeach(arrItem, true));
                        }
                    }
                }
            }


            //Banana
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["Banana"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listBanana.Add(LoadWaveOfBanana(arrItem, true));
                        }
                    }
                }
            }


            //Kiwano
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["Kiwano"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listKiwano.Add(LoadWaveOfKiwano(arrItem, true));
                        }
                    }
                }
            }


            //OnebyOne
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["OnebyOne"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listOnebyOne.Add(LoadWaveOfOnebyOne(arrItem, true));
                        }
                    }
                }
            }


            //Horizontal
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["Horizontal"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            // Horizontal sets come back with their inner waves array sized to the
                            // saved list.
                            listHorizontal.Add(LoadSetOfHorizontal(arrItem, true));
                        }
                    }
                }
            }


            //DropShip
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["DropShip"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listDropShip.Add(LoadWaveOfDropShip(arrItem, true));
                        }
                    }
                }
            }


            //Boss
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["Boss"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            // Boss loading recurses into spawns and child patterns inside
                            // LoadWaveOfBoss.
                            listBoss.Add(LoadWaveOfBoss(arrItem, true));
                        }
                    }
                }
            }


            //StarFruit
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["StarFruit"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listStarFruit.Add(LoadWaveOfStarFruit(arrItem, true));
                        }
                    }
                }
            }


            //Ship
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["Ship"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            // The last long-layout section; cut lines and waves are loaded whether
                            // or not LoadDefault is set.
                            listShip.Add(LoadWaveOfShip(arrItem, true));
                        }
                    }
                }
            }
            #endregion
        }
        else
        {
            #region
            // The short-layout basic keys mirror those written by SaveSheet's else branch one to
            // one.
            if (LoadDefault)
            {
                //Basic Data
                missionLevel = (MissionLevel)Convert.ToInt32(hastable["M"]);
                EpisodeIndex = Convert.ToInt32(hastable["E"]);
                StageIndex = Convert.ToInt32(hastable["S"]);
                MapIndex = Convert.ToInt32(hastable["MT"]);
                dayTime = (DayTime)Convert.ToInt32(hastable["DT"]);
                weather = (Weather)Convert.ToInt32(hastable["WT"]);
                WeatherRate = (float)Convert.ToDouble(hastable["WR"], CultureInfo.InvariantCulture);
                MinWeatherEffectTime = (float)Convert.ToDouble(hastable["MWE"], CultureInfo.InvariantCulture);
                MaxWeatherEffectTime = (float)Convert.ToDouble(hastable["XWE"], CultureInfo.InvariantCulture);
                weatherValue = (float)Convert.ToDouble(hastable["WV"], CultureInfo.InvariantCulture);
                ScreenRate = (float)Convert.ToDouble(hastable["SR"], CultureInfo.InvariantCulture);
                SpeedRate = (float)Convert.ToDouble(hastable["SPR"], CultureInfo.InvariantCulture);
                // SL and SD were stored as numbers and go straight through Convert.ToInt32.
                ShipLife = Convert.ToInt32(hastable["SL"]);
                StartTime = (float)Convert.ToDouble(hastable["ST"], CultureInfo.InvariantCulture);
                FinishTime = (float)Convert.ToDouble(hastable["FT"], CultureInfo.InvariantCulture);
                Seed = Convert.ToInt32(hastable["SD"]);


                // Same cast rules as the long layout: a missing PD key leaves null and the reads
                // below throw.
                Hashtable playoptionHash = (Hashtable)hastable["PD"];

                //Play Option Data
                playoptionData = new PlayOptionData();
                playoptionData.playType = (PlayType)Convert.ToInt32(playoptionHash["PT"]);
                playoptionData.earthPosition = (EarthPosition)Convert.ToInt32(playoptionHash["EP"]);
                // MS and OEP were formatted strings and parse back with the invariant culture.
                playoptionData.OceanHero_EarthMovingSpeed = (float)Convert.ToDouble(playoptionHash["MS"], CultureInfo.InvariantCulture);
                playoptionData.OceanHero_EarthEndPos = (float)Convert.ToDouble(playoptionHash["OEP"], CultureInfo.InvariantCulture);
                playoptionData.SafeReturn_Count = Convert.ToInt32(playoptionHash["SC"]);
                playoptionData.LimitedChance_Count = Convert.ToInt32(playoptionHash["LC"]);
                playoptionData.WaveLevel = Convert.ToInt32(playoptionHash["WL"]);
                playoptionData.PetCount = Convert.ToInt32(playoptionHash["PC"]);
            }


            //pattern data
            ArrayList allist = new System.Collections.ArrayList();
            if (allist != null)
                allist.Clear();

            // WC holds the cut lines in the short layout; LoadWaveCutLine is told to read the W
            // key.
            allist = (ArrayList)hastable["WC"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            WaveCutLine editwave = new WaveCutLine();
                            editwave.StartTime = LoadWaveCutLine(arrItem, false);
                            listWaveCutLine.Add(editwave);
                        }
                    }
                }
            }


            //Apple
            if (allist != null)
                allist.Clear();

            // AP in the short layout corresponds to Apple in the long one; each list key pair must
            // stay in step with SaveSheet.
            allist = (ArrayList)hastable["AP"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listApple.Add(LoadWaveOfApple(arrItem, false));
                        }
                    }
                }
            }


            //Orange
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["OR"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listOrange.Add(LoadWaveOfOrange(arrItem, false));
                        }
                    }
                }
            }


            //Strawberry
            if (allist != null)
                allist.Clear();

            // SB is the strawberry list at the top level; inside a BossPear spawn table SB means
            // the bottom rate, in a different table.
            allist = (ArrayList)hastable["SB"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listStrawberry.Add(LoadWaveOfStrawberry(arrItem, false));
                        }
                    }
                }
            }


            //Pineapple
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["PA"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listPineapple.Add(LoadWaveOfPineapple(arrItem, false));
                        }
                    }
                }
            }


            //Watermelon
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["WM"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listWatermelon.Add(LoadWaveOfWatermelon(arrItem, false));
                        }
                    }
                }
            }


            //Peach
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["PE"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listPeach.Add(LoadWaveOfPeach(arrItem, false));
                        }
                    }
                }
            }


            //Banana
            if (allist != null)
                allist.Clear();

            // BN entries use the XY key for spawnposY, which LoadWaveOfBanana handles.
            allist = (ArrayList)hastable["BN"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listBanana.Add(LoadWaveOfBanana(arrItem, false));
                        }
                    }
                }
            }


            //Kiwano
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["KN"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listKiwano.Add(LoadWaveOfKiwano(arrItem, false));
                        }
                    }
                }
            }


            //OnebyOne
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["OO"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listOnebyOne.Add(LoadWaveOfOnebyOne(arrItem, false));
                        }
                    }
                }
            }


            //Horizontal
            if (allist != null)
                allist.Clear();

            // HT here is the horizontal list, separate from the HT key peach entries use for
            // HideTime inside their own tables.
            allist = (ArrayList)hastable["HT"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listHorizontal.Add(LoadSetOfHorizontal(arrItem, false));
                        }
                    }
                }
            }


            //DropShip
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["DS"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listDropShip.Add(LoadWaveOfDropShip(arrItem, false));
                        }
                    }
                }
            }


            //Boss
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["BS"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listBoss.Add(LoadWaveOfBoss(arrItem, false));
                        }
                    }
                }
            }


            //StarFruit
            if (allist != null)
                allist.Clear();

            allist = (ArrayList)hastable["SF"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listStarFruit.Add(LoadWaveOfStarFruit(arrItem, false));
                        }
                    }
                }
            }


            //Ship
            if (allist != null)
                allist.Clear();

            // The top-level SP key is the ship list, the last short-layout section read.
            allist = (ArrayList)hastable["SP"];
            if (allist != null)
            {
                if (allist.Count > 0)
                {
                    for (int i = 0; i < allist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)allist[i];
                        if (arrItem != null)
                        {
                            listShip.Add(LoadWaveOfShip(arrItem, false));
                        }
                    }
                }
            }
            #endregion
        }


    }

    //New
    public static WaveOfAppleWatermelon LoadWaveOfApple(Hashtable ht, bool Origin)
    {
        // Returns a new object each call, so entries loaded into different lists never share an
        // instance.
        WaveOfAppleWatermelon editwave = new WaveOfAppleWatermelon();

        if (Origin)
        {
            // ToString on a missing key's null throws a NullReferenceException, so WaveName is the
            // one field here that must be present.
            editwave.WaveName = ht["WaveName"].ToString();
            // If the decoded value is a fractional number, Convert.ToInt32 rounds to the nearest
            // integer with ties to even, so 2.5 gives 2 and 3.5 gives 4.
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RandomSpawn"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RateOfSpawn"], CultureInfo.InvariantCulture);
            // Convert.ToBoolean accepts a bool or the strings "True" and "False" in any case, and
            // returns false for a missing key.
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RandomStartTime"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PreventOverlap"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["StartTime"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LastTime"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MinIntervalTime"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["MaxIntervalTime"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["Level"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RateOfEasy"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RateOfNormal"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RateOfHard"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["spawnType"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["spawnposX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["spawnposY"], CultureInfo.InvariantCulture);
            editwave.RateOfPattern = (float)Convert.ToDouble(ht["RateOfPattern"], CultureInfo.InvariantCulture);
            editwave.RateOfSpecial = (float)Convert.ToDouble(ht["RateOfSpecial"], CultureInfo.InvariantCulture);
            editwave.RateOfCrowd = (float)Convert.ToDouble(ht["RateOfCrowd"], CultureInfo.InvariantCulture);
            editwave.Index = (int)Convert.ToInt32(ht["Index"]);
            editwave.SpawnPos = (float)Convert.ToDouble(ht["SpawnPos"], CultureInfo.InvariantCulture);
            // enemyClass is read only in apple entries, matching SaveSheet.
            editwave.enemyClass = Convert.ToInt32(ht["enemyClass"]);
        }
        else
        {
            // The short branch reads the same fields under the keys SaveSheet's else branch wrote.
            editwave.WaveName = ht["WN"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RD"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RS"], CultureInfo.InvariantCulture);
            // RST was stored unformatted, so it returns as a bool or whatever the decoder made of
            // it.
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RST"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PO"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["ST"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LT"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MT"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["XT"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["L"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RE"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RN"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RH"], CultureInfo.InvariantCulture);
            // SPT was stored as an int, so the enum cast gives back the original member.
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["SPT"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["SX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["SY"], CultureInfo.InvariantCulture);
            editwave.RateOfPattern = (float)Convert.ToDouble(ht["RP"], CultureInfo.InvariantCulture);
            editwave.RateOfSpecial = (float)Convert.ToDouble(ht["ROS"], CultureInfo.InvariantCulture);
            editwave.RateOfCrowd = (float)Convert.ToDouble(ht["RC"], CultureInfo.InvariantCulture);
            editwave.Index = (int)Convert.ToInt32(ht["I"]);
            editwave.SpawnPos = (float)Convert.ToDouble(ht["SP"], CultureInfo.InvariantCulture);
            // C is read even when absent; Convert.ToInt32 then gives 0.
            editwave.enemyClass = Convert.ToInt32(ht["C"]);
        }

        return editwave;
    }


    //New
    public static WaveOfOrange LoadWaveOfOrange(Hashtable ht, bool Origin)
    {
        WaveOfOrange editwave = new WaveOfOrange();

        if (Origin)
        {
            editwave.WaveName = ht["WaveName"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RandomSpawn"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RateOfSpawn"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RandomStartTime"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PreventOverlap"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["StartTime"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LastTime"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MinIntervalTime"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["MaxIntervalTime"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["Level"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RateOfEasy"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RateOfNormal"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RateOfHard"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["spawnType"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["spawnposX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["spawnposY"], CultureInfo.InvariantCulture);
            editwave.MinCount = (int)Convert.ToInt32(ht["MinCount"]);
            editwave.MaxCount = (int)Convert.ToInt32(ht["MaxCount"]);
            editwave.spawnDirection = (SpawnDirection)Convert.ToInt32(ht["spawnDirection"]);
            // Entries saved without PosRate load with -1, a value distinct from any saved rate of
            // zero or more.
            if (ht["PosRate"] != null)
            {
                editwave.PosRate = (float)Convert.ToDouble(ht["PosRate"], CultureInfo.InvariantCulture);
            }
            else
            {
                editwave.PosRate = -1;
            }
            // Empties whatever path the new object started with, so the loaded path holds exactly
            // the saved points.
            editwave.listPath.Clear();
            // A missing listPath key leaves alist null and the path stays empty.
            ArrayList alist = (ArrayList)ht["listPath"];
            if (alist != null)
            {
                if (alist.Count > 0)
                {
                    for (int i = 0; i < alist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)alist[i];
                        // Starts from Vector2.zero and then sets both components, so a point
                        // missing x or y gets 0 for that axis.
                        Vector2 xy = Vector2.zero;
                        xy.x = (float)Convert.ToDouble(arrItem["x"], CultureInfo.InvariantCulture);
                        xy.y = (float)Convert.ToDouble(arrItem["y"], CultureInfo.InvariantCulture);
                        editwave.listPath.Add(xy);
                    }
                }
            }
        }
        else
        {
            // Same steps as the long branch with short keys; MC, XC and SD hold counts and
            // direction.
            editwave.WaveName = ht["WN"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RD"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RS"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RST"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PO"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["ST"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LT"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MT"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["XT"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["L"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RE"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RN"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RH"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["SPT"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["SX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["SY"], CultureInfo.InvariantCulture);
            editwave.MinCount = (int)Convert.ToInt32(ht["MC"]);
            editwave.MaxCount = (int)Convert.ToInt32(ht["XC"]);
            editwave.spawnDirection = (SpawnDirection)Convert.ToInt32(ht["SD"]);
            // PR missing gives the same -1 fallback as the long layout.
            if (ht["PR"] != null)
            {
                editwave.PosRate = (float)Convert.ToDouble(ht["PR"], CultureInfo.InvariantCulture);
            }
            else
            {
                editwave.PosRate = -1;
            }
            editwave.listPath.Clear();
            // P holds the short-layout path with string coordinates, parsed with the invariant
            // culture.
            ArrayList alist = (ArrayList)ht["P"];
            if (alist != null)
            {
                if (alist.Count > 0)
                {
                    for (int i = 0; i < alist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)alist[i];
                        Vector2 xy = Vector2.zero;
                        xy.x = (float)Convert.ToDouble(arrItem["x"], CultureInfo.InvariantCulture);
                        xy.y = (float)Convert.ToDouble(arrItem["y"], CultureInfo.InvariantCulture);
                        editwave.listPath.Add(xy);
                    }
                }
            }
        }


        return editwave;
    }

    //New
    public static WaveOfStrawberry LoadWaveOfStrawberry(Hashtable ht, bool Origin)
    {
        WaveOfStrawberry editwave = new WaveOfStrawberry();

        if (Origin)
        {
            editwave.WaveName = ht["WaveName"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RandomSpawn"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RateOfSpawn"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RandomStartTime"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PreventOverlap"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["StartTime"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LastTime"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MinIntervalTime"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["MaxIntervalTime"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["Level"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RateOfEasy"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RateOfNormal"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RateOfHard"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["spawnType"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["spawnposX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["spawnposY"], CultureInfo.InvariantCulture);
            editwave.MinCount = (int)Convert.ToInt32(ht["MinCount"]);
            editwave.MaxCount = (int)Convert.ToInt32(ht["MaxCount"]);
            editwave.spawnDirection = (SpawnDirection)Convert.ToInt32(ht["spawnDirection"]);
            if (ht["PosRate"] != null)
            {
                editwave.PosRate = (float)Convert.ToDouble(ht["PosRate"], CultureInfo.InvariantCulture);
            }
            else
            {
                editwave.PosRate = -1;
            }
            // LOD is cast from an int to LevelOfDifficulty; a missing key gives the enum's zero
            // value.
            editwave.LOD = (LevelOfDifficulty)Convert.ToInt32(ht["LOD"]);
            editwave.IsPattern = (bool)Convert.ToBoolean(ht["IsPattern"]);
            editwave.PatternIndex = (int)Convert.ToInt32(ht["PatternIndex"]);
            // Strawberry-only timing fields follow the pattern fields.
            editwave.StartingDelayTime = (float)Convert.ToDouble(ht["StartingDelayTime"], CultureInfo.InvariantCulture);
            editwave.IntervalTime = (float)Convert.ToDouble(ht["IntervalTime"], CultureInfo.InvariantCulture);


            // As with orange, the path is cleared before points are added.
            editwave.listPath.Clear();
            ArrayList alist = (ArrayList)ht["listPath"];
            if (alist != null)
            {
                if (alist.Count > 0)
                {
                    for (int i = 0; i < alist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)alist[i];
                        Vector2 xy = Vector2.zero;
                        xy.x = (float)Convert.ToDouble(arrItem["x"], CultureInfo.InvariantCulture);
                        xy.y = (float)Convert.ToDouble(arrItem["y"], CultureInfo.InvariantCulture);
                        editwave.listPath.Add(xy);
                    }
                }
            }
        }
        else
        {
            editwave.WaveName = ht["WN"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RD"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RS"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RST"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PO"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["ST"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LT"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MT"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["XT"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["L"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RE"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RN"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RH"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["SPT"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["SX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["SY"], CultureInfo.InvariantCulture);
            editwave.MinCount = (int)Convert.ToInt32(ht["MC"]);
            editwave.MaxCount = (int)Convert.ToInt32(ht["XC"]);
            editwave.spawnDirection = (SpawnDirection)Convert.ToInt32(ht["SD"]);
            if (ht["PR"] != null)
            {
                editwave.PosRate = (float)Convert.ToDouble(ht["PR"], CultureInfo.InvariantCulture);
            }
            else
            {
                editwave.PosRate = -1;
            }
            // The short layout keeps the key LOD unchanged.
            editwave.LOD = (LevelOfDifficulty)Convert.ToInt32(ht["LOD"]);
            editwave.IsPattern = (bool)Convert.ToBoolean(ht["IP"]);
            editwave.PatternIndex = (int)Convert.ToInt32(ht["PI"]);
            // SDT and IT are the short keys for StartingDelayTime and IntervalTime.
            editwave.StartingDelayTime = (float)Convert.ToDouble(ht["SDT"], CultureInfo.InvariantCulture);
            editwave.IntervalTime = (float)Convert.ToDouble(ht["IT"], CultureInfo.InvariantCulture);


            editwave.listPath.Clear();
            ArrayList alist = (ArrayList)ht["P"];
            if (alist != null)
            {
                if (alist.Count > 0)
                {
                    for (int i = 0; i < alist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)alist[i];
                        Vector2 xy = Vector2.zero;
                        xy.x = (float)Convert.ToDouble(arrItem["x"], CultureInfo.InvariantCulture);
                        xy.y = (float)Convert.ToDouble(arrItem["y"], CultureInfo.InvariantCulture);
                        editwave.listPath.Add(xy);
                    }
                }
            }
        }


        return editwave;
    }

    //New
    public static WaveOfPineapple LoadWaveOfPineapple(Hashtable ht, bool Origin)
    {
        WaveOfPineapple editwave = new WaveOfPineapple();

        if (Origin)
        {
            editwave.WaveName = ht["WaveName"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RandomSpawn"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RateOfSpawn"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RandomStartTime"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PreventOverlap"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["StartTime"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LastTime"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MinIntervalTime"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["MaxIntervalTime"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["Level"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RateOfEasy"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RateOfNormal"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RateOfHard"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["spawnType"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["spawnposX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["spawnposY"], CultureInfo.InvariantCulture);
            // Pineapple keeps its counts under MinEnemyCount and MaxEnemyCount here and under MC
            // and XC in the short layout.
            editwave.MinEnemyCount = (int)Convert.ToInt32(ht["MinEnemyCount"]);
            editwave.MaxEnemyCount = (int)Convert.ToInt32(ht["MaxEnemyCount"]);
            editwave.MinMovingCount = (int)Convert.ToInt32(ht["MinMovingCount"]);
            editwave.MaxMovingCount = (int)Convert.ToInt32(ht["MaxMovingCount"]);
            editwave.MinDelayTime = (float)Convert.ToDouble(ht["MinDelayTime"], CultureInfo.InvariantCulture);
            editwave.MaxDelayTime = (float)Convert.ToDouble(ht["MaxDelayTime"], CultureInfo.InvariantCulture);
            editwave.spawnDirection = (SpawnDirection)Convert.ToInt32(ht["spawnDirection"]);
            if (ht["PosRate"] != null)
            {
                editwave.PosRate = (float)Convert.ToDouble(ht["PosRate"], CultureInfo.InvariantCulture);
            }
            else
            {
                // Pineapple shares the -1 PosRate fallback with orange and strawberry.
                editwave.PosRate = -1;
            }
            editwave.IsPattern = (bool)Convert.ToBoolean(ht["IsPattern"]);
            editwave.PatternIndex = (int)Convert.ToInt32(ht["PatternIndex"]);


            editwave.listPath.Clear();
            ArrayList alist = (ArrayList)ht["listPath"];
            if (alist != null)
            {
                if (alist.Count > 0)
                {
                    for (int i = 0; i < alist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)alist[i];
                        Vector2 xy = Vector2.zero;
                        xy.x = (float)Convert.ToDouble(arrItem["x"], CultureInfo.InvariantCulture);
                        xy.y = (float)Convert.ToDouble(arrItem["y"], CultureInfo.InvariantCulture);
                        editwave.listPath.Add(xy);
                    }
                }
            }
        }
        else
        {
            editwave.WaveName = ht["WN"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RD"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RS"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RST"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PO"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["ST"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LT"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MT"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["XT"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["L"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RE"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RN"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RH"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["SPT"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["SX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["SY"], CultureInfo.InvariantCulture);
            // MC and XC mean the enemy counts here, while MMC and XMC hold the moving counts.
            editwave.MinEnemyCount = (int)Convert.ToInt32(ht["MC"]);
            editwave.MaxEnemyCount = (int)Convert.ToInt32(ht["XC"]);
            editwave.MinMovingCount = (int)Convert.ToInt32(ht["MMC"]);
            editwave.MaxMovingCount = (int)Convert.ToInt32(ht["XMC"]);
            editwave.MinDelayTime = (float)Convert.ToDouble(ht["MDT"], CultureInfo.InvariantCulture);
            editwave.MaxDelayTime = (float)Convert.ToDouble(ht["XDT"], CultureInfo.InvariantCulture);
            editwave.spawnDirection = (SpawnDirection)Convert.ToInt32(ht["SD"]);
            if (ht["PR"] != null)
            {
                editwave.PosRate = (float)Convert.ToDouble(ht["PR"], CultureInfo.InvariantCulture);
            }
            else
            {
                editwave.PosRate = -1;
            }
            editwave.IsPattern = (bool)Convert.ToBoolean(ht["IP"]);
            editwave.PatternIndex = (int)Convert.ToInt32(ht["PI"]);


            editwave.listPath.Clear();
            // Same path reading as the other path-bearing kinds.
            ArrayList alist = (ArrayList)ht["P"];
            if (alist != null)
            {
                if (alist.Count > 0)
                {
                    for (int i = 0; i < alist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)alist[i];
                        Vector2 xy = Vector2.zero;
                        xy.x = (float)Convert.ToDouble(arrItem["x"], CultureInfo.InvariantCulture);
                        xy.y = (float)Convert.ToDouble(arrItem["y"], CultureInfo.InvariantCulture);
                        editwave.listPath.Add(xy);
                    }

                }
            }
        }
        return editwave;
    }

    //New
    public static WaveOfAppleWatermelon LoadWaveOfWatermelon(Hashtable ht, bool Origin)
    {
        // Same field list as LoadWaveOfApple without enemyClass, so watermelon entries keep that
        // field at its default.
        WaveOfAppleWatermelon editwave = new WaveOfAppleWatermelon();

        if (Origin)
        {
            editwave.WaveName = ht["WaveName"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RandomSpawn"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RateOfSpawn"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RandomStartTime"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PreventOverlap"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["StartTime"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LastTime"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MinIntervalTime"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["MaxIntervalTime"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["Level"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RateOfEasy"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RateOfNormal"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RateOfHard"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["spawnType"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["spawnposX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["spawnposY"], CultureInfo.InvariantCulture);
            editwave.RateOfPattern = (float)Convert.ToDouble(ht["RateOfPattern"], CultureInfo.InvariantCulture);
            editwave.RateOfSpecial = (float)Convert.ToDouble(ht["RateOfSpecial"], CultureInfo.InvariantCulture);
            editwave.RateOfCrowd = (float)Convert.ToDouble(ht["RateOfCrowd"], CultureInfo.InvariantCulture);
            editwave.Index = (int)Convert.ToInt32(ht["Index"]);
            editwave.SpawnPos = (float)Convert.ToDouble(ht["SpawnPos"], CultureInfo.InvariantCulture);
        }
        else
        {
            // The short keys match the watermelon section in SaveSheet, which writes no C key.
            editwave.WaveName = ht["WN"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RD"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RS"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RST"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PO"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["ST"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LT"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MT"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["XT"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["L"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RE"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RN"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RH"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["SPT"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["SX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["SY"], CultureInfo.InvariantCulture);
            editwave.RateOfPattern = (float)Convert.ToDouble(ht["RP"], CultureInfo.InvariantCulture);
            editwave.RateOfSpecial = (float)Convert.ToDouble(ht["ROS"], CultureInfo.InvariantCulture);
            editwave.RateOfCrowd = (float)Convert.ToDouble(ht["RC"], CultureInfo.InvariantCulture);
            editwave.Index = (int)Convert.ToInt32(ht["I"]);
            editwave.SpawnPos = (float)Convert.ToDouble(ht["SP"], CultureInfo.InvariantCulture);
        }

        return editwave;
    }

    //New
    public static WaveOfPeach LoadWaveOfPeach(Hashtable ht, bool Origin)
    {
        // Peach adds five fields beyond the apple set, the last being the sort type.
        WaveOfPeach editwave = new WaveOfPeach();

        if (Origin)
        {
            editwave.WaveName = ht["WaveName"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RandomSpawn"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RateOfSpawn"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RandomStartTime"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PreventOverlap"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["StartTime"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LastTime"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MinIntervalTime"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["MaxIntervalTime"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["Level"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RateOfEasy"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RateOfNormal"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RateOfHard"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["spawnType"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["spawnposX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["spawnposY"], CultureInfo.InvariantCulture);
            editwave.RateOfPattern = (float)Convert.ToDouble(ht["RateOfPattern"], CultureInfo.InvariantCulture);
            editwave.RateOfSpecial = (float)Convert.ToDouble(ht["RateOfSpecial"], CultureInfo.InvariantCulture);
            editwave.RateOfCrowd = (float)Convert.ToDouble(ht["RateOfCrowd"], CultureInfo.InvariantCulture);
            editwave.Index = (int)Convert.ToInt32(ht["Index"]);
            editwave.SpawnPos = (float)Convert.ToDouble(ht["SpawnPos"], CultureInfo.InvariantCulture);
            editwave.SpawnDelay = (float)Convert.ToDouble(ht["SpawnDelay"], CultureInfo.InvariantCulture);
            editwave.StartDelay = (float)Convert.ToDouble(ht["StartDelay"], CultureInfo.InvariantCulture);
            editwave.HideTime = (float)Convert.ToDouble(ht["HideTime"], CultureInfo.InvariantCulture);
            editwave.AppearTime = (float)Convert.ToDouble(ht["AppearTime"], CultureInfo.InvariantCulture);
            editwave.SortType = (PatternSortType)(int)Convert.ToDouble(ht["SortType"], CultureInfo.InvariantCulture);

        }
        else
        {
            editwave.WaveName = ht["WN"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RD"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RS"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RST"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PO"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["ST"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LT"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MT"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["XT"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["L"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RE"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RN"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RH"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["SPT"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["SX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["SY"], CultureInfo.InvariantCulture);
            editwave.RateOfPattern = (float)Convert.ToDouble(ht["RP"], CultureInfo.InvariantCulture);
            editwave.RateOfSpecial = (float)Convert.ToDouble(ht["ROS"], CultureInfo.InvariantCulture);
            editwave.RateOfCrowd = (float)Convert.ToDouble(ht["RC"], CultureInfo.InvariantCulture);
            editwave.Index = (int)Convert.ToInt32(ht["I"]);
            editwave.SpawnPos = (float)Convert.ToDouble(ht["SP"], CultureInfo.InvariantCulture);
            editwave.SpawnDelay = (float)Convert.ToDouble(ht["SPD"], CultureInfo.InvariantCulture);
            // In peach tables SD means StartDelay and is parsed as a float, unlike the
            // spawnDirection use in orange entries.
            editwave.StartDelay = (float)Convert.ToDouble(ht["SD"], CultureInfo.InvariantCulture);
            editwave.HideTime = (float)Convert.ToDouble(ht["HT"], CultureInfo.InvariantCulture);
            editwave.AppearTime = (float)Convert.ToDouble(ht["AT"], CultureInfo.InvariantCulture);
            // STT follows the same double-then-int path as the long layout's SortType.
            editwave.SortType = (PatternSortType)(int)Convert.ToDouble(ht["STT"], CultureInfo.InvariantCulture);
        }

        return editwave;
    }

    //New
    public static WaveOfBanana LoadWaveOfBanana(Hashtable ht, bool Origin)
    {
        WaveOfBanana editwave = new WaveOfBanana();

        if (Origin)
        {
            editwave.WaveName = ht["WaveName"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RandomSpawn"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RateOfSpawn"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RandomStartTime"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PreventOverlap"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["StartTime"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LastTime"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MinIntervalTime"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["MaxIntervalTime"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["Level"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RateOfEasy"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RateOfNormal"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RateOfHard"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["spawnType"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["spawnposX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["spawnposY"], CultureInfo.InvariantCulture);
            editwave.MinCount = (int)Convert.ToInt32(ht["MinCount"]);
            editwave.MaxCount = (int)Convert.ToInt32(ht["MaxCount"]);

            // An absent SpawnPos loads as -1, so older sheets without the key still read.
            if (ht["SpawnPos"] != null)
            {
                editwave.SpawnPos = (float)Convert.ToDouble(ht["SpawnPos"], CultureInfo.InvariantCulture);
            }
            else
            {
                editwave.SpawnPos = -1;
            }
        }
        else
        {
            editwave.WaveName = ht["WN"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RD"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RS"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RST"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PO"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["ST"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LT"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MT"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["XT"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["L"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RE"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RN"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RH"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["SPT"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["SX"], CultureInfo.InvariantCulture);
            // Reads XY, the key the short banana section writes for spawnposY.
            editwave.spawnposY = (float)Convert.ToDouble(ht["XY"], CultureInfo.InvariantCulture);
            editwave.MinCount = (int)Convert.ToInt32(ht["MC"]);
            editwave.MaxCount = (int)Convert.ToInt32(ht["XC"]);

            // The short layout uses SP with the same -1 fallback.
            if (ht["SP"] != null)
            {
                editwave.SpawnPos = (float)Convert.ToDouble(ht["SP"], CultureInfo.InvariantCulture);
            }
            else
            {
                editwave.SpawnPos = -1;
            }
        }


        return editwave;
    }

    //New
    public static WaveOfKiwano LoadWaveOfKiwano(Hashtable ht, bool Origin)
    {
        // Kiwano entries read the common fields plus the pattern flag, Index, count range and
        // WaitingTime.
        WaveOfKiwano editwave = new WaveOfKiwano();

        if (Origin)
        {
            editwave.WaveName = ht["WaveName"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RandomSpawn"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RateOfSpawn"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RandomStartTime"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PreventOverlap"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["StartTime"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LastTime"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MinIntervalTime"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["MaxIntervalTime"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["Level"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RateOfEasy"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RateOfNormal"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RateOfHard"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["spawnType"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["spawnposX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["spawnposY"], CultureInfo.InvariantCulture);
            editwave.IsPattern = (bool)Convert.ToBoolean(ht["IsPattern"]);
            editwave.Index = (int)Convert.ToInt32(ht["Index"]);
            editwave.MinCount = (int)Convert.ToInt32(ht["MinCount"]);
            editwave.MaxCount = (int)Convert.ToInt32(ht["MaxCount"]);
            // WaitingTime goes through Convert.ToInt32, so it loads as an integer.
            editwave.WaitingTime = (int)Convert.ToInt32(ht["WaitingTime"]);
        }
        else
        {
            editwave.WaveName = ht["WN"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RD"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RS"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RST"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PO"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["ST"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LT"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MT"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["XT"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["L"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RE"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RN"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RH"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["SPT"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["SX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["SY"], CultureInfo.InvariantCulture);
            editwave.IsPattern = (bool)Convert.ToBoolean(ht["IP"]);
            editwave.Index = (int)Convert.ToInt32(ht["I"]);
            editwave.MinCount = (int)Convert.ToInt32(ht["MC"]);
            editwave.MaxCount = (int)Convert.ToInt32(ht["XC"]);
            // WT in the short layout holds the formatted WaitingTime string.
            editwave.WaitingTime = (int)Convert.ToInt32(ht["WT"]);
        }


        return editwave;
    }

    //New
    public static WaveOfOnebyOne LoadWaveOfOnebyOne(Hashtable ht, bool Origin)
    {
        // One-by-one entries have no rate fields; enemyType is read first here and after
        // RateOfSpawn in the short branch, and the order has no effect.
        WaveOfOnebyOne editwave = new WaveOfOnebyOne();

        if (Origin)
        {
            editwave.enemyType = (EnemiesType)Convert.ToInt32(ht["enemyType"]);
            editwave.WaveName = ht["WaveName"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RandomSpawn"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RateOfSpawn"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RandomStartTime"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PreventOverlap"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["StartTime"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LastTime"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MinIntervalTime"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["MaxIntervalTime"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["spawnType"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["spawnposX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["spawnposY"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["Level"]);
            editwave.MinCount = (int)Convert.ToInt32(ht["MinCount"]);
            editwave.MaxCount = (int)Convert.ToInt32(ht["MaxCount"]);
            editwave.MinTime = (float)Convert.ToDouble(ht["MinTime"], CultureInfo.InvariantCulture);
            editwave.MaxTime = (float)Convert.ToDouble(ht["MaxTime"], CultureInfo.InvariantCulture);
            editwave.SpawnPos = (float)Convert.ToDouble(ht["SpawnPos"], CultureInfo.InvariantCulture);
            // The X/Y box is four independent floats; nothing here checks that XMin is at most
            // XMax.
            editwave.XMin = (float)Convert.ToDouble(ht["XMin"], CultureInfo.InvariantCulture);
            editwave.XMax = (float)Convert.ToDouble(ht["XMax"], CultureInfo.InvariantCulture);
            editwave.YMin = (float)Convert.ToDouble(ht["YMin"], CultureInfo.InvariantCulture);
            editwave.YMax = (float)Convert.ToDouble(ht["YMax"], CultureInfo.InvariantCulture);
        }
        else
        {
            editwave.WaveName = ht["WN"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RD"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RS"], CultureInfo.InvariantCulture);
            editwave.enemyType = (EnemiesType)Convert.ToInt32(ht["ET"]);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RST"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PO"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["ST"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LT"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MT"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["XT"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["SPT"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["SX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["SY"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["L"]);
            editwave.MinCount = (int)Convert.ToInt32(ht["MC"]);
            editwave.MaxCount = (int)Convert.ToInt32(ht["XC"]);
            // OMT and OXT are the short keys for MinTime and MaxTime.
            editwave.MinTime = (float)Convert.ToDouble(ht["OMT"], CultureInfo.InvariantCulture);
            editwave.MaxTime = (float)Convert.ToDouble(ht["OXT"], CultureInfo.InvariantCulture);
            editwave.SpawnPos = (float)Convert.ToDouble(ht["SP"], CultureInfo.InvariantCulture);
            editwave.XMin = (float)Convert.ToDouble(ht["XM"], CultureInfo.InvariantCulture);
            editwave.XMax = (float)Convert.ToDouble(ht["XX"], CultureInfo.InvariantCulture);
            editwave.YMin = (float)Convert.ToDouble(ht["YM"], CultureInfo.InvariantCulture);
            editwave.YMax = (float)Convert.ToDouble(ht["YX"], CultureInfo.InvariantCulture);
        }


        return editwave;
    }

    //New
    public static SetOfHorizontals LoadSetOfHorizontal(Hashtable ht, bool Origin)
    {
        // A new set whose waves array stays as the constructor leaves it when the saved list is
        // missing or empty.
        SetOfHorizontals editwave = new SetOfHorizontals();

        if (Origin)
        {
            editwave.WaveName = ht["WaveName"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RandomSpawn"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RateOfSpawn"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RandomStartTime"]);
            editwave.StartTime = (float)Convert.ToDouble(ht["StartTime"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LastTime"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MinIntervalTime"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["MaxIntervalTime"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["Level"]);


            // Waves holds the long-layout inner list.
            ArrayList al = (ArrayList)ht["Waves"];
            if (al != null)
            {
                if (al.Count > 0)
                {
                    // The array is allocated to exactly the saved count, so three saved waves give
                    // a three-element array.
                    editwave.waves = new WaveOfHorizontal[al.Count];

                    for (int i = 0; i < al.Count; i++)
                    {
                        Hashtable keyOfWaves = (Hashtable)al[i];

                        // Each element is created before its fields are set, because a new array
                        // holds only nulls.
                        editwave.waves[i] = new WaveOfHorizontal();
                        editwave.waves[i].enemyType = (EnemiesType)Convert.ToInt32(keyOfWaves["enemyType"]);
                        editwave.waves[i].Level = (int)Convert.ToInt32(keyOfWaves["Level"]);
                        editwave.waves[i].Count = (int)Convert.ToInt32(keyOfWaves["Count"]);
                        editwave.waves[i].DelayTime = (float)Convert.ToDouble(keyOfWaves["DelayTime"], CultureInfo.InvariantCulture);
                        editwave.waves[i].IntervalTime = (float)Convert.ToDouble(keyOfWaves["IntervalTime"], CultureInfo.InvariantCulture);
                        // The stored value is converted to int and cast to SpawnDirection,
                        // whichever form the encoder wrote.
                        editwave.waves[i].spawnDirection = (SpawnDirection)Convert.ToInt32(keyOfWaves["spawnDirection"]);
                        editwave.waves[i].MinHeightRate = (float)Convert.ToDouble(keyOfWaves["MinHeightRate"], CultureInfo.InvariantCulture);
                        editwave.waves[i].MaxHeightRate = (float)Convert.ToDouble(keyOfWaves["MaxHeightRate"], CultureInfo.InvariantCulture);
                    }
                }
            }
        }
        else
        {
            editwave.WaveName = ht["WN"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RD"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RS"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RST"]);
            editwave.StartTime = (float)Convert.ToDouble(ht["ST"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LT"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MT"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["XT"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["L"]);


            // W holds the inner list in the short layout.
            ArrayList al = (ArrayList)ht["W"];
            if (al != null)
            {
                if (al.Count > 0)
                {
                    editwave.waves = new WaveOfHorizontal[al.Count];

                    for (int i = 0; i < al.Count; i++)
                    {
                        Hashtable keyOfWaves = (Hashtable)al[i];

                        editwave.waves[i] = new WaveOfHorizontal();
                        editwave.waves[i].enemyType = (EnemiesType)Convert.ToInt32(keyOfWaves["ET"]);
                        editwave.waves[i].Level = (int)Convert.ToInt32(keyOfWaves["L"]);
                        editwave.waves[i].Count = (int)Convert.ToInt32(keyOfWaves["C"]);
                        editwave.waves[i].DelayTime = (float)Convert.ToDouble(keyOfWaves["DT"], CultureInfo.InvariantCulture);
                        editwave.waves[i].IntervalTime = (float)Convert.ToDouble(keyOfWaves["IT"], CultureInfo.InvariantCulture);
                        editwave.waves[i].spawnDirection = (SpawnDirection)Convert.ToInt32(keyOfWaves["SD"]);
                        editwave.waves[i].MinHeightRate = (float)Convert.ToDouble(keyOfWaves["MH"], CultureInfo.InvariantCulture);
                        editwave.waves[i].MaxHeightRate = (float)Convert.ToDouble(keyOfWaves["XH"], CultureInfo.InvariantCulture);
                    }
                }
            }
        }


        return editwave;
    }

    //New
    public static WaveOfDropShip LoadWaveOfDropShip(Hashtable ht, bool Origin)
    {
        // Drop-ship entries carry the most fields of the single-level kinds, including two nested
        // lists.
        WaveOfDropShip editwave = new WaveOfDropShip();

        if (Origin)
        {
            editwave.enemyType = (EnemiesType)Convert.ToInt32(ht["enemyType"]);
            editwave.WaveName = ht["WaveName"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RandomSpawn"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RateOfSpawn"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RandomStartTime"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PreventOverlap"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["StartTime"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LastTime"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MinIntervalTime"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["MaxIntervalTime"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["Level"]);
            editwave.MinCount = (int)Convert.ToInt32(ht["MinCount"]);
            editwave.MaxCount = (int)Convert.ToInt32(ht["MaxCount"]);
            editwave.MinTime = (float)Convert.ToDouble(ht["MinTime"], CultureInfo.InvariantCulture);
            editwave.MaxTime = (float)Convert.ToDouble(ht["MaxTime"], CultureInfo.InvariantCulture);
            editwave.DropEnemyLevel = (int)Convert.ToInt32(ht["DropEnemyLevel"]);
            editwave.spawnDirection = (SpawnDirection)Convert.ToInt32(ht["spawnDirection"]);
            editwave.MinTurn = (int)Convert.ToInt32(ht["MinTurn"]);
            editwave.MaxTurn = (int)Convert.ToInt32(ht["MaxTurn"]);
            editwave.MaxHeightRate = (float)Convert.ToDouble(ht["MaxHeightRate"], CultureInfo.InvariantCulture);
            editwave.MinHeightRate = (float)Convert.ToDouble(ht["MinHeightRate"], CultureInfo.InvariantCulture);
            editwave.Option1 = (float)Convert.ToDouble(ht["Option1"], CultureInfo.InvariantCulture);
            editwave.Option2 = (float)Convert.ToDouble(ht["Option2"], CultureInfo.InvariantCulture);
            // Each X rate comes from the x key of a one-key table, the shape SaveSheet writes.
            ArrayList alist = (ArrayList)ht["listSpawnPosXRate"];
            if (alist != null)
            {
                if (alist.Count > 0)
                {
                    for (int i = 0; i < alist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)alist[i];
                        // Pulls the single x value and appends it to listSpawnPosXRate in saved
                        // order.
                        float x = (float)Convert.ToDouble(arrItem["x"], CultureInfo.InvariantCulture);
                        editwave.listSpawnPosXRate.Add(x);
                    }
                }
            }
            editwave.IsPattern = (bool)Convert.ToBoolean(ht["IsPattern"]);
            editwave.PatternIndex = (int)Convert.ToInt32(ht["PatternIndex"]);
            // The path is cleared before loading, as with the other path readers.
            editwave.listPath.Clear();
            ArrayList alist2 = (ArrayList)ht["listPath"];
            if (alist2 != null)
            {
                if (alist2.Count > 0)
                {
                    for (int i = 0; i < alist2.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)alist2[i];
                        Vector2 xy = Vector2.zero;
                        xy.x = (float)Convert.ToDouble(arrItem["x"], CultureInfo.InvariantCulture);
                        xy.y = (float)Convert.ToDouble(arrItem["y"], CultureInfo.InvariantCulture);
                        editwave.listPath.Add(xy);
                    }
                }
            }
        }
        else
        {
            editwave.WaveName = ht["WN"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RD"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RS"], CultureInfo.InvariantCulture);
            // ET is read before the other fields in the short branch, though drop-ship loading
            // does not depend on that order.
            editwave.enemyType = (EnemiesType)Convert.ToInt32(ht["ET"]);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RST"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PO"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["ST"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LT"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MT"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["XT"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["L"]);
            editwave.MinCount = (int)Convert.ToInt32(ht["MC"]);
            editwave.MaxCount = (int)Convert.ToInt32(ht["XC"]);
            editwave.MinTime = (float)Convert.ToDouble(ht["DMT"], CultureInfo.InvariantCulture);
            editwave.MaxTime = (float)Convert.ToDouble(ht["DXT"], CultureInfo.InvariantCulture);
            editwave.DropEnemyLevel = (int)Convert.ToInt32(ht["DL"]);
            editwave.spawnDirection = (SpawnDirection)Convert.ToInt32(ht["SD"]);
            editwave.MinTurn = (int)Convert.ToInt32(ht["MU"]);
            editwave.MaxTurn = (int)Convert.ToInt32(ht["XU"]);
            editwave.MaxHeightRate = (float)Convert.ToDouble(ht["XH"], CultureInfo.InvariantCulture);
            editwave.MinHeightRate = (float)Convert.ToDouble(ht["MH"], CultureInfo.InvariantCulture);
            editwave.Option1 = (float)Convert.ToDouble(ht["O1"], CultureInfo.InvariantCulture);
            editwave.Option2 = (float)Convert.ToDouble(ht["O2"], CultureInfo.InvariantCulture);
            // LX is the short key for the X-rate list.
            ArrayList alist = (ArrayList)ht["LX"];
            if (alist != null)
            {
                if (alist.Count > 0)
                {
                    for (int i = 0; i < alist.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)alist[i];
                        float x = (float)Convert.ToDouble(arrItem["x"], CultureInfo.InvariantCulture);
                        editwave.listSpawnPosXRate.Add(x);
                    }
                }
            }
            editwave.IsPattern = (bool)Convert.ToBoolean(ht["IP"]);
            editwave.PatternIndex = (int)Convert.ToInt32(ht["PI"]);
            editwave.listPath.Clear();
            ArrayList alist2 = (ArrayList)ht["P"];
            if (alist2 != null)
            {
                if (alist2.Count > 0)
                {
                    for (int i = 0; i < alist2.Count; i++)
                    {
                        Hashtable arrItem = (Hashtable)alist2[i];
                        Vector2 xy = Vector2.zero;
                        xy.x = (float)Convert.ToDouble(arrItem["x"], CultureInfo.InvariantCulture);
                        xy.y = (float)Convert.ToDouble(arrItem["y"], CultureInfo.InvariantCulture);
                        editwave.listPath.Add(xy);
                    }
                }
            }
        }

        return editwave;
    }


    /// <summary>
    /// Rebuilds a boss with its spawns and their child patterns; the enemy type must be set before
    /// the spawns are read because the BossPear check depends on it.
    /// </summary>
    public static WaveOfBoss LoadWaveOfBoss(Hashtable ht, bool Origin)
    {
        WaveOfBoss editwave = new WaveOfBoss();

        if (Origin)
        {
            // Read first so the BossPear test inside the spawn loop sees the right type; moving it
            // below the loop would drop the four position rates.
            editwave.enemyType = (EnemiesType)Convert.ToInt32(ht["enemyType"]);
            editwave.WaveName = ht["WaveName"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RandomSpawn"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RateOfSpawn"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RandomStartTime"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PreventOverlap"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["StartTime"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LastTime"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MinIntervalTime"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["MaxIntervalTime"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["Level"]);

            // Missing or empty spawn lists leave spawns as the new WaveOfBoss has it.
            ArrayList al = (ArrayList)ht["WaveOfSpawnByBoss"];
            if (al != null)
            {
                if (al.Count > 0)
                {
                    for (int i = 0; i < al.Count; i++)
                    {
                        Hashtable keyOfSpawn = (Hashtable)al[i];
                        // Null spawn tables are skipped, so a bad item does not stop the rest.
                        if (keyOfSpawn != null)
                        {
                            WaveOfSpawnByBoss editwave_child = new WaveOfSpawnByBoss();
                            editwave_child.SpawnTime = (float)Convert.ToDouble(keyOfSpawn["SpawnTime"], CultureInfo.InvariantCulture);
                            editwave_child.Level = (int)Convert.ToInt32(keyOfSpawn["Level"]);
                            editwave_child.StartTimeDelay = (float)Convert.ToDouble(keyOfSpawn["StartTimeDelay"], CultureInfo.InvariantCulture);
                            editwave_child.EndTimeDelay = (float)Convert.ToDouble(keyOfSpawn["EndTimeDelay"], CultureInfo.InvariantCulture);
                            editwave_child.Option1 = (float)Convert.ToDouble(keyOfSpawn["Option1"], CultureInfo.InvariantCulture);
                            editwave_child.Option2 = (float)Convert.ToDouble(keyOfSpawn["Option2"], CultureInfo.InvariantCulture);

                            // Position rates are read only for BossPear, matching SaveSheet; other
                            // bosses keep the defaults.
                            if (editwave.enemyType == EnemiesType.BossPear)
                            {
                                editwave_child.SpawnPosRate_Left = (float)Convert.ToDouble(keyOfSpawn["SpawnPosRate_Left"], CultureInfo.InvariantCulture);
                                editwave_child.SpawnPosRate_Right = (float)Convert.ToDouble(keyOfSpawn["SpawnPosRate_Right"], CultureInfo.InvariantCulture);
                                editwave_child.SpawnPosRate_Top = (float)Convert.ToDouble(keyOfSpawn["SpawnPosRate_Top"], CultureInfo.InvariantCulture);
                                editwave_child.SpawnPosRate_Bottom = (float)Convert.ToDouble(keyOfSpawn["SpawnPosRate_Bottom"], CultureInfo.InvariantCulture);
                            }

                            // LOD is read by key, so its place after the options makes no
                            // difference.
                            editwave_child.LOD = (LevelOfDifficulty)Convert.ToInt32(keyOfSpawn["LOD"]);
                            editwave_child.IsPattern = (bool)Convert.ToBoolean(keyOfSpawn["IsPattern"]);
                            editwave_child.PatternIndex = (int)Convert.ToInt32(keyOfSpawn["PatternIndex"]);
                            // Clears the new spawn's path so it holds only the saved points.
                            editwave_child.listPath.Clear();
                            ArrayList alPath = (ArrayList)keyOfSpawn["listPath"];
                            if (alPath != null)
                            {
                                if (alPath.Count > 0)
                                {
                                    for (int j = 0; j < alPath.Count; j++)
                                    {
                                        Hashtable arrItem = (Hashtable)alPath[j];
                                        Vector2 xy = Vector2.zero;
                                        xy.x = (float)Convert.ToDouble(arrItem["x"], CultureInfo.InvariantCulture);
                                        xy.y = (float)Convert.ToDouble(arrItem["y"], CultureInfo.InvariantCulture);
                                        editwave_child.listPath.Add(xy);
                                    }
                                }
                            }

                            // A missing child list leaves patterns as constructed; each non-null
                            // child table adds one pattern.
                            ArrayList alChild = (ArrayList)keyOfSpawn["PatternOfBossChild"];
                            if (alChild != null)
                            {
                                if (alChild.Count > 0)
                                {
                                    for (int j = 0; j < alChild.Count; j++)
                                    {
                                        Hashtable keyOfChild = (Hashtable)alChild[j];
                                        if (keyOfChild != null)
                                        {
                                            PatternOfBossChild editPatternCombination = new PatternOfBossChild();
                                            editPatternCombination.bosschildSpawnType = (BossChildSpawnType)Convert.ToInt32(keyOfChild["bosschildSpawnType"]);
                                            // SpawnPos is set one component at a time through the
                                            // field, so PatternOfBossChild must expose SpawnPos as
                                            // an assignable field for this to compile.
                                            editPatternCombination.SpawnPos.x = (float)Convert.ToDouble(keyOfChild["SpawnPosX"], CultureInfo.InvariantCulture);
                                            editPatternCombination.SpawnPos.y = (float)Convert.ToDouble(keyOfChild["SpawnPosY"], CultureInfo.InvariantCulture);
                                            editPatternCombination.Angle = (float)Convert.ToDouble(keyOfChild["Angle"], CultureInfo.InvariantCulture);
                                            editPatternCombination.Distance = (float)Convert.ToDouble(keyOfChild["Distance"], CultureInfo.InvariantCulture);
                                            editPatternCombination.WaitingTime = (float)Convert.ToDouble(keyOfChild["WaitingTime"], CultureInfo.InvariantCulture);
                                            editwave_child.patterns.Add(editPatternCombination);
                                        }
                                    }
                                }
                            }

                            // Appends the fully built spawn to the boss in saved order.
                            editwave.spawns.Add(editwave_child);
                        }
                    }
                }
            }
        }
        else
        {
            editwave.WaveName = ht["WN"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RD"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RS"], CultureInfo.InvariantCulture);
            // ET is read before the B list below, which the BossPear test needs.
            editwave.enemyType = (EnemiesType)Convert.ToInt32(ht["ET"]);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RST"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PO"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["ST"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LT"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MT"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["XT"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["L"]);
            // B is the short key for the spawn list.
            ArrayList al = (ArrayList)ht["B"];
            if (al != null)
            {
                if (al.Count > 0)
                {
                    for (int i = 0; i < al.Count; i++)
                    {
                        Hashtable keyOfSpawn = (Hashtable)al[i];
                        if (keyOfSpawn != null)
                        {
                            WaveOfSpawnByBoss editwave_child = new WaveOfSpawnByBoss();
                            editwave_child.SpawnTime = (float)Convert.ToDouble(keyOfSpawn["S"], CultureInfo.InvariantCulture);
                            editwave_child.Level = (int)Convert.ToInt32(keyOfSpawn["L"]);
                            editwave_child.StartTimeDelay = (float)Convert.ToDouble(keyOfSpawn["D"], CultureInfo.InvariantCulture);
                            editwave_child.EndTimeDelay = (float)Convert.ToDouble(keyOfSpawn["E"], CultureInfo.InvariantCulture);
                            editwave_child.Option1 = (float)Convert.ToDouble(keyOfSpawn["O1"], CultureInfo.InvariantCulture);
                            editwave_child.Option2 = (float)Convert.ToDouble(keyOfSpawn["O2"], CultureInfo.InvariantCulture);

                            // The same BossPear gate as the long layout, reading SL, SR, ST and
                            // SB.
                            if (editwave.enemyType == EnemiesType.BossPear)
                            {
                                editwave_child.SpawnPosRate_Left = (float)Convert.ToDouble(keyOfSpawn["SL"], CultureInfo.InvariantCulture);
                                editwave_child.SpawnPosRate_Right = (float)Convert.ToDouble(keyOfSpawn["SR"], CultureInfo.InvariantCulture);
                                editwave_child.SpawnPosRate_Top = (float)Convert.ToDouble(keyOfSpawn["ST"], CultureInfo.InvariantCulture);
                                editwave_child.SpawnPosRate_Bottom = (float)Convert.ToDouble(keyOfSpawn["SB"], CultureInfo.InvariantCulture);
                            }

                            editwave_child.IsPattern = (bool)Convert.ToBoolean(keyOfSpawn["IP"]);
                            editwave_child.PatternIndex = (int)Convert.ToInt32(keyOfSpawn["PI"]);
                            editwave_child.listPath.Clear();
                            ArrayList alPath = (ArrayList)keyOfSpawn["P"];
                            if (alPath != null)
                            {
                                if (alPath.Count > 0)
                                {
                                    for (int j = 0; j < alPath.Count; j++)
                                    {
                                        Hashtable arrItem = (Hashtable)alPath[j];
                                        Vector2 xy = Vector2.zero;
                                        xy.x = (float)Convert.ToDouble(arrItem["x"], CultureInfo.InvariantCulture);
                                        xy.y = (float)Convert.ToDouble(arrItem["y"], CultureInfo.InvariantCulture);
                                        editwave_child.listPath.Add(xy);
                                    }
                                }
                            }
                            // LO holds the LOD in the short layout and is read after the path.
                            editwave_child.LOD = (LevelOfDifficulty)Convert.ToInt32(keyOfSpawn["LO"]);
                            // C inside a spawn table is its child-pattern list.
                            ArrayList alChild = (ArrayList)keyOfSpawn["C"];
                            if (alChild != null)
                            {
                                if (alChild.Count > 0)
                                {
                                    for (int j = 0; j < alChild.Count; j++)
                                    {
                                        Hashtable keyOfChild = (Hashtable)alChild[j];
                                        if (keyOfChild != null)
                                        {
                                            PatternOfBossChild editPatternCombination = new PatternOfBossChild();
                                            editPatternCombination.bosschildSpawnType = (BossChildSpawnType)Convert.ToInt32(keyOfChild["T"]);
                                            editPatternCombination.SpawnPos.x = (float)Convert.ToDouble(keyOfChild["X"], CultureInfo.InvariantCulture);
                                            editPatternCombination.SpawnPos.y = (float)Convert.ToDouble(keyOfChild["Y"], CultureInfo.InvariantCulture);
                                            editPatternCombination.Angle = (float)Convert.ToDouble(keyOfChild["A"], CultureInfo.InvariantCulture);
                                            editPatternCombination.Distance = (float)Convert.ToDouble(keyOfChild["D"], CultureInfo.InvariantCulture);
                                            editPatternCombination.WaitingTime = (float)Convert.ToDouble(keyOfChild["W"], CultureInfo.InvariantCulture);
                                            editwave_child.patterns.Add(editPatternCombination);
                                        }
                                    }
                                }
                            }

                            // Each spawn is appended once its path and children are complete.
                            editwave.spawns.Add(editwave_child);
                        }
                    }
                }
            }
        }
        return editwave;
    }

    //New
    public static WaveOfStarFruit LoadWaveOfStarFruit(Hashtable ht, bool Origin)
    {
        // Star-fruit entries read the common fields plus Count and WaitingTime.
        WaveOfStarFruit editwave = new WaveOfStarFruit();

        if (Origin)
        {
            editwave.WaveName = ht["WaveName"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RandomSpawn"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RateOfSpawn"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RandomStartTime"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PreventOverlap"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["StartTime"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LastTime"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MinIntervalTime"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["MaxIntervalTime"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["Level"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RateOfEasy"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RateOfNormal"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RateOfHard"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["spawnType"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["spawnposX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["spawnposY"], CultureInfo.InvariantCulture);
            // The key is MaxCount although it fills Count, matching SaveSheet.
            editwave.Count = (int)Convert.ToInt32(ht["MaxCount"]);
            editwave.WaitingTime = (int)Convert.ToInt32(ht["WaitingTime"]);
        }
        else
        {
            editwave.WaveName = ht["WN"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RD"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RS"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RST"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PO"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["ST"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LT"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MT"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["XT"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["L"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RE"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RN"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RH"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["SPT"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["SX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["SY"], CultureInfo.InvariantCulture);
            // NC holds Count in the short layout.
            editwave.Count = (int)Convert.ToInt32(ht["NC"]);
            editwave.WaitingTime = (int)Convert.ToInt32(ht["WT"]);
        }


        return editwave;
    }


    //New
    public static WaveOfShaker LoadWaveOfShaker(Hashtable ht, bool Origin)
    {
        // Builds a shaker wave from long-layout keys; it adds a free flag, a direction, a shaker
        // type and a height range to the common fields.
        WaveOfShaker editwave = new WaveOfShaker();

        if (Origin)
        {
            editwave.WaveName = ht["WaveName"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RandomSpawn"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RateOfSpawn"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RandomStartTime"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PreventOverlap"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["StartTime"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LastTime"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MinIntervalTime"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["MaxIntervalTime"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["Level"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RateOfEasy"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RateOfNormal"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RateOfHard"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["spawnType"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["spawnposX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["spawnposY"], CultureInfo.InvariantCulture);
            // IsFree, direction and shakerType are read with the same Convert calls as the other
            // flags and enums.
            editwave.IsFree = (bool)Convert.ToBoolean(ht["IsFree"]);
            editwave.direction = (SpawnDirection)Convert.ToInt32(ht["direction"]);
            editwave.shakerType = (ShakerType)Convert.ToInt32(ht["shakerType"]);
            editwave.MinHeight = (float)Convert.ToDouble(ht["MinHeight"], CultureInfo.InvariantCulture);
            editwave.MaxHeight = (float)Convert.ToDouble(ht["MaxHeight"], CultureInfo.InvariantCulture);
        }
        else
        {
            
        }
        return editwave;
    }

    //New
    public static WaveOfShip LoadWaveOfShip(Hashtable ht, bool Origin)
    {
        // Ship entries end with an integer SpawnPos read through Convert.ToInt32.
        WaveOfShip editwave = new WaveOfShip();

        if (Origin)
        {
            editwave.WaveName = ht["WaveName"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RandomSpawn"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RateOfSpawn"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RandomStartTime"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PreventOverlap"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["StartTime"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LastTime"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MinIntervalTime"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["MaxIntervalTime"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["Level"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RateOfEasy"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RateOfNormal"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RateOfHard"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["spawnType"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["spawnposX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["spawnposY"], CultureInfo.InvariantCulture);
            editwave.IsPattern = (bool)Convert.ToBoolean(ht["IsPattern"]);
            editwave.PatternIndex = (int)Convert.ToInt32(ht["PatternIndex"]);
            // SpawnPos is an int for ships, unlike the float SpawnPos of other kinds.
            editwave.SpawnPos = (int)Convert.ToInt32(ht["SpawnPos"]);
        }
        else
        {
            editwave.WaveName = ht["WN"].ToString();
            editwave.RandomSpawn = (int)Convert.ToInt32(ht["RD"]);
            editwave.RateOfSpawn = (float)Convert.ToDouble(ht["RS"], CultureInfo.InvariantCulture);
            editwave.RandomStartTime = (bool)Convert.ToBoolean(ht["RST"]);
            editwave.PreventOverlap = (float)Convert.ToDouble(ht["PO"], CultureInfo.InvariantCulture);
            editwave.StartTime = (float)Convert.ToDouble(ht["ST"], CultureInfo.InvariantCulture);
            editwave.LastTime = (float)Convert.ToDouble(ht["LT"], CultureInfo.InvariantCulture);
            editwave.MinIntervalTime = (float)Convert.ToDouble(ht["MT"], CultureInfo.InvariantCulture);
            editwave.MaxIntervalTime = (float)Convert.ToDouble(ht["XT"], CultureInfo.InvariantCulture);
            editwave.Level = (int)Convert.ToInt32(ht["L"]);
            editwave.RateOfEasy = (float)Convert.ToDouble(ht["RE"], CultureInfo.InvariantCulture);
            editwave.RateOfNormal = (float)Convert.ToDouble(ht["RN"], CultureInfo.InvariantCulture);
            editwave.RateOfHard = (float)Convert.ToDouble(ht["RH"], CultureInfo.InvariantCulture);
            editwave.spawnType = (SpawnType)Convert.ToInt32(ht["SPT"]);
            editwave.spawnposX = (float)Convert.ToDouble(ht["SX"], CultureInfo.InvariantCulture);
            editwave.spawnposY = (float)Convert.ToDouble(ht["SY"], CultureInfo.InvariantCulture);
            // IP and PI are the pattern flag and index, as in strawberry and pineapple.
            editwave.IsPattern = (bool)Convert.ToBoolean(ht["IP"]);
            editwave.PatternIndex = (int)Convert.ToInt32(ht["PI"]);
            editwave.SpawnPos = (int)Convert.ToInt32(ht["SP"]);
        }


        return editwave;
    }

    //New
    public static float LoadWaveCutLine(Hashtable ht, bool Origin)
    {
        // Cut lines are a single float under WaveCutLine or W; LoadTextAsset wraps the value in a
        // new WaveCutLine.
        if (Origin)
        {
            return (float)Convert.ToDouble(ht["WaveCutLine"], CultureInfo.InvariantCulture);
        }
        else
        {
            return (float)Convert.ToDouble(ht["W"], CultureInfo.InvariantCulture);
        }
    }

    //New
    public static HiddenMission LoadHiddenMission(Hashtable ht, bool Origin)
    {
        // Both branches read the same keys, so hidden missions load the same way whatever the
        // flag.
        HiddenMission editHiddenMission = new HiddenMission();

        if (Origin)
        {
            // missionType is cast from an int, and TargetValue parses with the invariant culture.
            editHiddenMission.missionType = (HiddenMissionType)Convert.ToInt32(ht["missionType"]);
            editHiddenMission.TargetValue  = (float)Convert.ToDouble(ht["TargetValue"], CultureInfo.InvariantCulture);
        }
        else
        {
            editHiddenMission.missionType = (HiddenMissionType)Convert.ToInt32(ht["missionType"]);
            editHiddenMission.TargetValue = (float)Convert.ToDouble(ht["TargetValue"], CultureInfo.InvariantCulture);
        }

        return editHiddenMission;
    }
    #endregion

    /// <summary>
    /// Resets the component to a blank stage before editing or loading, since LoadTextAsset only
    /// appends to the lists.
    /// </summary>
    public void ClearAll()
    {
        //Basic Data
        EpisodeIndex = 0;
        // missionLevel and the two weather effect times are not reset here and keep their previous
        // values.
        StageIndex = 0;
        // A new PlayOptionData replaces the old one instead of resetting its fields.
        playoptionData = new PlayOptionData();
        MapIndex = 0;
        // Day and Sun are the reset values for time of day and weather.
        dayTime = DayTime.Day;
        weather = Weather.Sun;
        // WeatherRate, ScreenRate and weatherValue return to 1, 1 and 0.5, the same as the field
        // initializers where they exist.
        WeatherRate = 1;
        weatherValue = 0.5f;
        ScreenRate = 1;
        // SpeedRate and the other numbers go to 0.
        SpeedRate = 0;
        ShipLife = 0;
        StartTime = 0;
        FinishTime = 0;
        Seed = 0;

        //Enemy data

        editwaveApple = new WaveOfAppleWatermelon();
        // Each scratch object becomes a new default object, dropping edits that were never added.
        editwaveOrange = new WaveOfOrange();
        editwaveStrawberry = new WaveOfStrawberry();
        editwavePineapple = new WaveOfPineapple();
        editwaveWatermelon = new WaveOfAppleWatermelon();
        editwavePeach = new WaveOfPeach();
        editwaveBanana = new WaveOfBanana();
        editwaveKiwano = new WaveOfKiwano();
        editwaveOnebyOne = new WaveOfOnebyOne();
        editwaveHorizontal = new SetOfHorizontals();
        editwaveDropShip = new WaveOfDropShip();
        editwaveBoss = new WaveOfBoss();
        editwaveStarFruit = new WaveOfStarFruit();
        editwaveShip = new WaveOfShip();

        // The lists are cleared in place, so other code holding a reference to a list sees it
        // empty.
        listApple.Clear();
        listOrange.Clear();
        listStrawberry.Clear();
        listPineapple.Clear();
        listWatermelon.Clear();
        listPeach.Clear();
        listBanana.Clear();
        listKiwano.Clear();
        listOnebyOne.Clear();
        listHorizontal.Clear();
        listDropShip.Clear();
        listBoss.Clear();
        listStarFruit.Clear();
        // The cut-line and hidden-mission lists are emptied next, so all list state is cleared.
        listShip.Clear();


        //Pattern data
        listWaveCutLine.Clear();


        //Hidden Mission
        listHiddenMission.Clear();
    }


    /// <summary>
    /// Writes the string to path, creating the file or replacing an existing one; the folder must
    /// already exist, or the FileStream constructor throws.
    /// </summary>
    public static void writeStringToFile(string str, string path)
    {
        // FileMode.Create truncates an existing file, so a shorter sheet never leaves old content
        // at the end.
        FileStream fs = new FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write);
        // StreamWriter defaults to UTF-8 without a byte order mark.
        StreamWriter sw = new StreamWriter(fs);
        // WriteLine adds a line break after the JSON, so the file ends with a newline.
        sw.WriteLine(str);
        // Closing the writer flushes it and closes the underlying stream, so the following
        // fs.Close has nothing left to flush.
        sw.Close();
        fs.Close();
    }

    //Assets Local Sheet
    public static string pathForDocumentsFile(string filename)
    {
        // Relative folder for main sheets, appended to a base directory that depends on the
        // platform.
        string path = "/Assets/Resources/TextAssets/LevelDesign/Missions/";
        // On iOS the path is built from Application.dataPath and ends inside a Documents folder.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Drops the last five characters of dataPath before cutting at the last slash.
            string iosPath = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            // Cuts at the last slash and appends the relative folder, which ends with a slash.
            iosPath = iosPath.Substring(0, iosPath.LastIndexOf('/'))+ path;
            // Adds Documents under the mission folder and then the file name with a .txt
            // extension.
            return Path.Combine(Path.Combine(iosPath, "Documents"), filename + ".txt");
        }
        else if(Application.platform == RuntimePlatform.Android) {
            // On Android the base is persistentDataPath up to its last slash.
            string androidPath = Application.persistentDataPath;
            // Appends the relative folder to that parent directory; the result ends with a slash
            // ready for Path.Combine.
            androidPath = androidPath.Substring( 0, androidPath.LastIndexOf ('/') ) + path;
            return Path.Combine (androidPath, filename + ".txt");
        } 
        else {
            // On other platforms, the Editor among them, Application.dataPath points at the
            // project's Assets folder.
            string dataPath = Application.dataPath;
            // For example "<project>/Assets" becomes
            // "<project>/Assets/Resources/TextAssets/LevelDesign/Missions/", so the sheet lands in
            // the project's Resources folder.
            dataPath = dataPath.Substring( 0, dataPath.LastIndexOf ('/') ) + path;
            // The name gets .txt, so "1_2_3" is saved as 1_2_3.txt.
            return Path.Combine(dataPath, filename + ".txt");
        }
      }

    /// <summary>
    /// Same platform rules as pathForDocumentsFile but under a Sheets/New folder; SaveSheet does
    /// not call it.
    /// </summary>
    public static string pathForDocumentsFileNew(string filename)
    {
        // Relative folder for this variant; the base directory logic is unchanged.
        string path = "/Assets/Sheets/New/";
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string iosPath = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            iosPath = iosPath.Substring(0, iosPath.LastIndexOf('/'))+ path;
            return Path.Combine(Path.Combine(iosPath, "Documents"), filename + ".txt");
        }
        else if(Application.platform == RuntimePlatform.Android) {
            string androidPath = Application.persistentDataPath;
            androidPath = androidPath.Substring( 0, androidPath.LastIndexOf ('/') ) + path;
            return Path.Combine (androidPath, filename + ".txt");
        } 
        else {
            string dataPath = Application.dataPath;
            dataPath = dataPath.Substring( 0, dataPath.LastIndexOf ('/') ) + path;
            return Path.Combine(dataPath, filename + ".txt");
        }
    }
    //BackUp
    public string pathForDocumentsFileBackUp(string filename)
    {
        // Same platform rules again under Sheets/BackUp; SaveSheet uses it for the timestamped
        // copy, and unlike its siblings it is an instance method.
        string path = "/Assets/Sheets/BackUp/";
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string iosPath = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            iosPath = iosPath.Substring(0, iosPath.LastIndexOf('/'))+ path;
            return Path.Combine(Path.Combine(iosPath, "Documents"), filename + ".txt");
        }
        else if(Application.platform == RuntimePlatform.Android) {
            string androidPath = Application.persistentDataPath;
            androidPath = androidPath.Substring( 0, androidPath.LastIndexOf ('/') ) + path;
            return Path.Combine (androidPath, filename + ".txt");
        } 
        else {
            string dataPath = Application.dataPath;
            dataPath = dataPath.Substring( 0, dataPath.LastIndexOf ('/') ) + path;
            return Path.Combine(dataPath, filename + ".txt");
        }
      }
}
