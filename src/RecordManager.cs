/*
 * Keeps lifetime player statistics in one flat record and saves them. PlayerRecord holds best
 * values, kill counters per fruit type, and totals for shots, shaker results, play time and
 * currency. ApplyGameResult folds one game's record into the running one: it takes maxima, adds
 * counters and re-weights two running averages. RecordManager copies a record into a Hashtable
 * keyed by field name, encodes it as JSON, encrypts it and stores it under the PlayerPrefs key
 * "PlayerRecord", and GetRecord reverses those steps. The round trip is load with GetRecord, merge
 * with ApplyGameResult, save with SetRecord, and the key names must match in both methods.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plain data holder with public fields. A new instance starts with every counter, best value and
/// average at zero, which is also what GetRecord returns when nothing usable is stored.
/// </summary>
public class PlayerRecord
{
    public int BestScore; // 최고점수
    public int BestCombo; // 최고콤보
    public int BestDanger; // 최고 물 높이
    public int BestGetGold = 0; // 한 판에 가장 많이 가져간 골드

    /// <summary>
    /// Kill counters are uint, so they cannot go negative; in the default unchecked context,
    /// additions past uint.MaxValue wrap around to small values.
    /// </summary>
    public uint KillCount_Apple; // 사과 처치 수
    public uint KillCount_Orange; // 오렌지 처치 수
    public uint KillCount_Pineapple; // 파인애플 처치 수
    public uint KillCount_Strawberry; // 딸기 처치 수
    public uint KillCount_Watermelon; // 수박 처치 수
    public uint KillCount_Peach; // 복숭아 처치 수
    public uint KillCount_Pear; // 배 처치 수
    public uint KillCount_Banana; // 바나나 처치 수
    public uint KillCount_Kiwano; // 키위 처치 수
    public uint KillCount_AppleHard; // 단단한 사과 처치 수
    public uint KillCount_StarFruit; // 별과일 처치 수
    public uint KillCount_GoldenApple; // 황금 사과 처치 수
    public uint KillCount_GoldenAppleBig; // 황금 큰 사과 처치 수
    public uint KillCount_TutorialApple0; // 튜토리얼 전용 처치 수
    public uint KillCount_TutorialApple1; // 튜토리얼 전용 처치 수

    // Boss
    public uint KillCount_Boss_Apple; // 보스 사과 처치 수
    public uint KillCount_Boss_Orange; // 보스 오렌지 처치 수
    public uint KillCount_Boss_Pineapple; // 보스 파인애플 처치 수
    public uint KillCount_Boss_Strawberry; // 보스 딸기 처치 수
    public uint KillCount_Boss_Watermelon; // 보스 수박 처치 수
    public uint KillCount_Boss_AppleHard; // 보스 딱딱한 사과 처치 수
    public uint KillCount_Boss_Pear; // 보스 배 처치 수

    // By Drop Ship
    public uint KillCount_DropShip_Apple; // 사과 처치 수
    public uint KillCount_DropShip_Orange; // 오렌지 처치 수
    public uint KillCount_DropShip_Pineapple; // 파인애플 처치 수
    public uint KillCount_DropShip_Strawberry; // 딸기 처치 수
    public uint KillCount_DropShip_Watermelon; // 수박 처치 수

    /// <summary>
    /// Number of shots. It is also the weight that turns AvgGuideLineLength back into a total in
    /// GetTotalGuideLineLength and ApplyGameResult.
    /// </summary>
    public uint CountFire;
    public uint CountFireFullPower; // 풀파워 한방
    /// <summary>
    /// Kept as a running average over CountFire shots, not as a sum.
    /// </summary>
    public float AvgGuideLineLength; // 평균 가이드라인 길이
    public uint CountPowerShot; // 파워샷 사용 수

    public int CountGetPet; // 사츠 펫 뽑은 수
    public int CountSellPet; // 판매한 수
    public int CountEvolvePet; // 진화한 횟수
    public uint CountShaking; // 흔드는 횟수

    public int CountPurchaseShaker; // 쉐이커 구매 횟수
    public int BestShakerCombo; // 쉐이커에서 최대 콤보
    public int CountShaker0; // Bonus X0
    public int CountShaker1; // Bonus X1
    public int CountShaker2; // Bonus X2
    public int CountShaker3; // Bonus X3
    public int CountShaker4; // Bonus X4
    public int CountShaker5; // Bonus X5
    public int CountShaker6; // Bonus X6
    public int CountShaker7; // Bonus X7
    public int CountShaker8; // Bonus X8

    /// <summary>
    /// Running average over CountPlay games. ApplyGameResult multiplies it back out to a total
    /// before adding a game.
    /// </summary>
    public float AvgPlayTime; // 한 게임당 평균 플레이시간
    public uint CountPlay; // 게임 플레이 수

    public uint CountGetGold; // 총 획득 한 골드
    public uint CountGetCube; // 총 획득 한 큐브
    public uint CountGetCash; // 획득한 캐시

    public uint CountPurchaseGetGold; // 구매를 통해 획득 한 골드
    public uint CountPurchaseGetCash; // 구매를 통해 획득한 캐시

    public uint CountConsumeGold; // 소모 한 골드
    public uint CountConsumeCash; // 소모 한 캐시

    public uint CountGetFurniture; // 장식품 구매한 횟수
    public int CountGetSecretMission;

    /// <summary>
    /// Adds the regular, tutorial, boss and drop-ship kill counters named below into one uint. With
    /// no kills recorded it returns 0, and a total past uint.MaxValue wraps.
    /// </summary>
    public uint GetTotalKillCount()
    {
        uint BestKillCount = 0;
        BestKillCount += KillCount_Apple;
        BestKillCount += KillCount_Orange;
        BestKillCount += KillCount_Pineapple;
        BestKillCount += KillCount_Strawberry;
        BestKillCount += KillCount_Watermelon;
        BestKillCount += KillCount_Peach;
        BestKillCount += KillCount_Pear;
        BestKillCount += KillCount_Banana;
        BestKillCount += KillCount_Kiwano;
        BestKillCount += KillCount_StarFruit;
        BestKillCount += KillCount_GoldenApple;
        BestKillCount += KillCount_GoldenAppleBig;
        BestKillCount += KillCount_TutorialApple0;
        BestKillCount += KillCount_TutorialApple1;
        BestKillCount += KillCount_Boss_Apple;
        BestKillCount += KillCount_Boss_Orange;
        BestKillCount += KillCount_Boss_Pineapple;
        BestKillCount += KillCount_Boss_Strawberry;
        BestKillCount += KillCount_Boss_Watermelon;
        BestKillCount += KillCount_Boss_AppleHard;
        BestKillCount += KillCount_Boss_Pear;
        BestKillCount += KillCount_DropShip_Apple;
        BestKillCount += KillCount_DropShip_Orange;
        BestKillCount += KillCount_DropShip_Pineapple;
        BestKillCount += KillCount_DropShip_Strawberry;
        BestKillCount += KillCount_DropShip_Watermelon;

        return BestKillCount;
    }

    /// <summary>
    /// Recovers total play time as average times game count; for example, AvgPlayTime 90 and
    /// CountPlay 4 give 360. The product is computed in float and only then widened to double, so
    /// it has float precision.
    /// </summary>
    public double GetTotalPlayTime()
    {
        double TotalPlayTimeAmount = this.AvgPlayTime * (float)this.CountPlay;

        return TotalPlayTimeAmount;
    }

    /// <summary>
    /// Recovers the total guide-line length the same way; for example, AvgGuideLineLength 12.5 over
    /// a CountFire of 8 gives 100.
    /// </summary>
    public double GetTotalGuideLineLength()
    {
        double TotalAvgGuideLineLength = this.AvgGuideLineLength * (float)this.CountFire;

        return TotalAvgGuideLineLength;
    }

    /// <summary>
    /// Merges one game's record into this lifetime record in place. Best values keep the larger of
    /// the two, counters are added, and both averages are rebuilt from totals. records must not be
    /// null. Fields this method does not touch, such as the pet, shaker-purchase, consume and
    /// furniture counters, keep their current values.
    /// </summary>
    public void ApplyGameResult(PlayerRecord records)
    {
        // 비교
        if (records.BestScore > this.BestScore)
            this.BestScore = records.BestScore;
        if (records.BestCombo > this.BestCombo)
            this.BestCombo = records.BestCombo;
        if (records.BestDanger > this.BestDanger)
            this.BestDanger = records.BestDanger;
        if (records.BestGetGold > this.BestGetGold)
            this.BestGetGold = records.BestGetGold;

        // 적립
        this.KillCount_Apple += records.KillCount_Apple;
        this.KillCount_Orange += records.KillCount_Orange;
        this.KillCount_Pineapple += records.KillCount_Pineapple;
        this.KillCount_Strawberry += records.KillCount_Strawberry;
        this.KillCount_Watermelon += records.KillCount_Watermelon;
        this.KillCount_Peach += records.KillCount_Peach;
        this.KillCount_Pear += records.KillCount_Pear;
        this.KillCount_Banana += records.KillCount_Banana;
        this.KillCount_Kiwano += records.KillCount_Kiwano;
        this.KillCount_StarFruit += records.KillCount_StarFruit;
        this.KillCount_GoldenApple += records.KillCount_GoldenApple;
        this.KillCount_GoldenAppleBig += records.KillCount_GoldenAppleBig;
        this.KillCount_TutorialApple0 += records.KillCount_TutorialApple0;
        this.KillCount_TutorialApple1 += records.KillCount_TutorialApple1;
        this.KillCount_Boss_Apple += records.KillCount_Boss_Apple;
        this.KillCount_Boss_Orange += records.KillCount_Boss_Orange;
        this.KillCount_Boss_Pineapple += records.KillCount_Boss_Pineapple;
        this.KillCount_Boss_Strawberry += records.KillCount_Boss_Strawberry;
        this.KillCount_Boss_Watermelon += records.KillCount_Boss_Watermelon;
        this.KillCount_Boss_AppleHard += records.KillCount_Boss_AppleHard;
        this.KillCount_Boss_Pear += records.KillCount_Boss_Pear;
        this.KillCount_DropShip_Apple += records.KillCount_DropShip_Apple;
        this.KillCount_DropShip_Orange += records.KillCount_DropShip_Orange;
        this.KillCount_DropShip_Pineapple += records.KillCount_DropShip_Pineapple;
        this.KillCount_DropShip_Strawberry += records.KillCount_DropShip_Strawberry;
        this.KillCount_DropShip_Watermelon += records.KillCount_DropShip_Watermelon;

        // The old total must be read before CountFire grows below; reading it afterwards would
        // multiply the old average by the new shot count.
        double TotalAvgGuideLineLength = GetTotalGuideLineLength();
        // The game's AvgGuideLineLength is added as is, not multiplied by its CountFire, so the
        // incoming value counts as that game's summed length. Example: a stored average of 10 over
        // 4 shots gives 40; adding 30 from a game with 2 shots gives 70 / 6 ≈ 11.67.
        TotalAvgGuideLineLength += records.AvgGuideLineLength;

        this.CountFire += records.CountFire;
        // With CountFire still 0, the double division would give NaN or infinity, so in that case
        // the average is left unchanged.
        if (this.CountFire > 0)
            this.AvgGuideLineLength = (float)(TotalAvgGuideLineLength / this.CountFire);

        this.CountFireFullPower += records.CountFireFullPower;
        this.CountPowerShot += records.CountPowerShot;

        this.CountShaking += records.CountShaking;
        // The shaker combo is a best value, so it uses the max rule like the scores above rather
        // than addition.
        if (records.BestShakerCombo > this.BestShakerCombo)
            this.BestShakerCombo = records.BestShakerCombo;
        this.CountShaker0 += records.CountShaker0;
        this.CountShaker1 += records.CountShaker1;
        this.CountShaker2 += records.CountShaker2;
        this.CountShaker3 += records.CountShaker3;
        this.CountShaker4 += records.CountShaker4;
        this.CountShaker5 += records.CountShaker5;
        this.CountShaker6 += records.CountShaker6;
        this.CountShaker7 += records.CountShaker7;
        this.CountShaker8 += records.CountShaker8;

        // Taken before CountPlay is incremented, for the same reason as the guide-line total
        // above.
        double TotalPlayTimeAmount = GetTotalPlayTime();
        TotalPlayTimeAmount += records.AvgPlayTime;

        // Each call counts as exactly one game, whatever records.CountPlay holds, and
        // records.AvgPlayTime is added as that one game's duration. Example: an average of 100
        // over 3 games gives 300; adding an 80 gives 380 / 4 = 95.
        CountPlay++;

        if (this.CountPlay > 0)
            this.AvgPlayTime = (float)(TotalPlayTimeAmount / this.CountPlay); // AvgPlayTime

        this.CountGetGold += records.CountGetGold;
        this.CountGetCube += records.CountGetCube;
        this.CountGetCash += records.CountGetCash;

        this.CountPurchaseGetGold += records.CountPurchaseGetGold;
        this.CountPurchaseGetCash += records.CountPurchaseGetCash;

        this.CountGetSecretMission += records.CountGetSecretMission;
    }
}

/// <summary>
/// Load and save helpers. Although the class derives from MonoBehaviour, both methods are static
/// and use no instance state.
/// </summary>
public class RecordManager : MonoBehaviour
{
    /// <summary>
    /// Returns a new PlayerRecord filled from storage, or one with every field zero when nothing
    /// usable is stored. Each call decrypts and parses again, so changes to the returned object
    /// stay in memory until it is passed to SetRecord.
    /// </summary>
    public static PlayerRecord GetRecord()
    {
        PlayerRecord record = new PlayerRecord();

        // An absent key yields an empty string, which is still handed to the decryptor.
        string RecordString = PlayerPrefs.GetString("PlayerRecord", string.Empty);
        string decryptString = Encryptor.GetDecryptString(RecordString, false);

        // A null or empty decrypted string skips parsing and leaves the default record.
        if (!string.IsNullOrEmpty(decryptString))
        {
            // The "as Hashtable" cast gives null when the decoded value is not a JSON object,
            // which again leaves the defaults.
            Hashtable LoadRecordTable = Procurios.Public.JSON.JsonDecode(decryptString) as Hashtable;

            if (LoadRecordTable != null)
            {
                // A key missing from the table reads as null, and Convert turns null into 0, so
                // saves that lack a field load with that field at zero. A value outside the target
                // type's range, such as a negative number for a uint field, makes Convert throw,
                // and nothing here catches it.
                record.BestScore = Convert.ToInt32(LoadRecordTable["BestScore"]);
                record.BestCombo = Convert.ToInt32(LoadRecordTable["BestCombo"]);
                record.BestDanger = Convert.ToInt32(LoadRecordTable["BestDanger"]);
                record.BestGetGold = Convert.ToInt32(LoadRecordTable["BestGetGold"]);

                record.KillCount_Apple = Convert.ToUInt32(LoadRecordTable["KillCount_Apple"]);
                record.KillCount_Orange = Convert.ToUInt32(LoadRecordTable["KillCount_Orange"]);
                record.KillCount_Pineapple = Convert.ToUInt32(LoadRecordTable["KillCount_Pineapple"]);
                record.KillCount_Strawberry = Convert.ToUInt32(LoadRecordTable["KillCount_Strawberry"]);
                record.KillCount_Watermelon = Convert.ToUInt32(LoadRecordTable["KillCount_Watermelon"]);
                record.KillCount_Peach = Convert.ToUInt32(LoadRecordTable["KillCount_Peach"]);
                record.KillCount_Pear = Convert.ToUInt32(LoadRecordTable["KillCount_Pear"]);
                record.KillCount_Banana = Convert.ToUInt32(LoadRecordTable["KillCount_Banana"]);
                record.KillCount_Kiwano = Convert.ToUInt32(LoadRecordTable["KillCount_Kiwano"]);
                record.KillCount_StarFruit = Convert.ToUInt32(LoadRecordTable["KillCount_StarFruit"]);
                record.KillCount_GoldenApple = Convert.ToUInt32(LoadRecordTable["KillCount_GoldenApple"]);
                record.KillCount_GoldenAppleBig = Convert.ToUInt32(LoadRecordTable["KillCount_GoldenAppleBig"]);
                record.KillCount_TutorialApple0 = Convert.ToUInt32(LoadRecordTable["KillCount_TutorialApple0"]);
                record.KillCount_TutorialApple1 = Convert.ToUInt32(LoadRecordTable["KillCount_TutorialApple1"]);

                // Boss
                record.KillCount_Boss_Apple = Convert.ToUInt32(LoadRecordTable["KillCount_Boss_Apple"]);
                record.KillCount_Boss_Orange = Convert.ToUInt32(LoadRecordTable["KillCount_Boss_Orange"]);
                record.KillCount_Boss_Pineapple = Convert.ToUInt32(LoadRecordTable["KillCount_Boss_Pineapple"]);
                record.KillCount_Boss_Strawberry = Convert.ToUInt32(LoadRecordTable["KillCount_Boss_Strawberry"]);
                record.KillCount_Boss_Watermelon = Convert.ToUInt32(LoadRecordTable["KillCount_Boss_Watermelon"]);
                record.KillCount_Boss_AppleHard = Convert.ToUInt32(LoadRecordTable["KillCount_Boss_AppleHard"]);
                record.KillCount_Boss_Pear = Convert.ToUInt32(LoadRecordTable["KillCount_Boss_Pear"]);

                // Drop Ship
                record.KillCount_DropShip_Apple = Convert.ToUInt32(LoadRecordTable["KillCount_DropShip_Apple"]);
                record.KillCount_DropShip_Orange = Convert.ToUInt32(LoadRecordTable["KillCount_DropShip_Orange"]);
                record.KillCount_DropShip_Pineapple = Convert.ToUInt32(LoadRecordTable["KillCount_DropShip_Pineapple"]);
                record.KillCount_DropShip_Strawberry = Convert.ToUInt32(LoadRecordTable["KillCount_DropShip_Strawberry"]);
                record.KillCount_DropShip_Watermelon = Convert.ToUInt32(LoadRecordTable["KillCount_DropShip_Watermelon"]);

                record.CountFire = Convert.ToUInt32(LoadRecordTable["CountFire"]);
                record.AvgGuideLineLength = (float)Convert.ToDouble(LoadRecordTable["AvgGuideLineLength"]);
                record.CountPowerShot = Convert.ToUInt32(LoadRecordTable["CountPowerShot"]);

                record.CountGetPet = Convert.ToInt32(LoadRecordTable["CountGetPet"]);
                record.CountSellPet = Convert.ToInt32(LoadRecordTable["CountSellPet"]);
                record.CountEvolvePet = Convert.ToInt32(LoadRecordTable["CountEvolvePet"]);
                record.CountFireFullPower = Convert.ToUInt32(LoadRecordTable["CountFireFullPower"]);
                record.CountShaking = Convert.ToUInt32(LoadRecordTable["CountShaking"]);
                record.CountPurchaseShaker = Convert.ToInt32(LoadRecordTable["CountPurchaseShaker"]);
                record.BestShakerCombo = Convert.ToInt32(LoadRecordTable["BestShakerCombo"]);
                record.CountShaker0 = Convert.ToInt32(LoadRecordTable["CountShaker0"]);
                record.CountShaker1 = Convert.ToInt32(LoadRecordTable["CountShaker1"]);
                record.CountShaker2 = Convert.ToInt32(LoadRecordTable["CountShaker2"]);
                record.CountShaker3 = Convert.ToInt32(LoadRecordTable["CountShaker3"]);
                record.CountShaker4 = Convert.ToInt32(LoadRecordTable["CountShaker4"]);
                record.CountShaker5 = Convert.ToInt32(LoadRecordTable["CountShaker5"]);
                record.CountShaker6 = Convert.ToInt32(LoadRecordTable["CountShaker6"]);
                record.CountShaker7 = Convert.ToInt32(LoadRecordTable["CountShaker7"]);
                record.CountShaker8 = Convert.ToInt32(LoadRecordTable["CountShaker8"]);
                record.AvgPlayTime = (float)Convert.ToDouble(LoadRecordTable["AvgPlayTime"]);
                record.CountPlay = Convert.ToUInt32(LoadRecordTable["CountPlay"]);
                record.CountGetGold = Convert.ToUInt32(LoadRecordTable["CountGetGold"]);
                record.CountGetCube = Convert.ToUInt32(LoadRecordTable["CountGetCube"]);
                record.CountGetCash = Convert.ToUInt32(LoadRecordTable["CountGetCash"]);
                record.CountPurchaseGetGold = Convert.ToUInt32(LoadRecordTable["CountPurchaseGetGold"]);
                record.CountPurchaseGetCash = Convert.ToUInt32(LoadRecordTable["CountPurchaseGetCash"]);
                record.CountConsumeGold = Convert.ToUInt32(LoadRecordTable["CountConsumeGold"]);
                record.CountConsumeCash = Convert.ToUInt32(LoadRecordTable["CountConsumeCash"]);
                record.CountGetFurniture = Convert.ToUInt32(LoadRecordTable["CountGetFurniture"]);
                record.CountGetSecretMission = Convert.ToInt32(LoadRecordTable["CountGetSecretMission"]);
            }
        }

        return record;
    }

    /// <summary>
    /// Copies the record's fields into a Hashtable under the key names GetRecord reads. Renaming a
    /// key on only one side makes that field load as 0 afterwards.
    /// </summary>
    public static void SetRecord(PlayerRecord records)
    {
        Hashtable SaveRecordTable = new Hashtable();
        SaveRecordTable["BestScore"] = records.BestScore;
        SaveRecordTable["BestCombo"] = records.BestCombo;
        SaveRecordTable["BestDanger"] = records.BestDanger;
        SaveRecordTable["BestGetGold"] = records.BestGetGold;
        SaveRecordTable["KillCount_Apple"] = records.KillCount_Apple;
        SaveRecordTable["KillCount_Orange"] = records.KillCount_Orange;
        SaveRecordTable["KillCount_Pineapple"] = records.KillCount_Pineapple;
        SaveRecordTable["KillCount_Strawberry"] = records.KillCount_Strawberry;
        SaveRecordTable["KillCount_Watermelon"] = records.KillCount_Watermelon;
        SaveRecordTable["KillCount_Peach"] = records.KillCount_Peach;
        SaveRecordTable["KillCount_Pear"] = records.KillCount_Pear;
        SaveRecordTable["KillCount_Banana"] = records.KillCount_Banana;
        SaveRecordTable["KillCount_Kiwano"] = records.KillCount_Kiwano;
        SaveRecordTable["KillCount_StarFruit"] = records.KillCount_StarFruit;
        SaveRecordTable["KillCount_GoldenApple"] = records.KillCount_GoldenApple;
        SaveRecordTable["KillCount_GoldenAppleBig"] = records.KillCount_GoldenAppleBig;
        SaveRecordTable["KillCount_TutorialApple0"] = records.KillCount_TutorialApple0;
        SaveRecordTable["KillCount_TutorialApple1"] = records.KillCount_TutorialApple1;

        // Boss
        SaveRecordTable["KillCount_Boss_Apple"] = records.KillCount_Boss_Apple;
        SaveRecordTable["KillCount_Boss_Orange"] = records.KillCount_Boss_Orange;
        SaveRecordTable["KillCount_Boss_Pineapple"] = records.KillCount_Boss_Pineapple;
        SaveRecordTable["KillCount_Boss_Strawberry"] = records.KillCount_Boss_Strawberry;
        SaveRecordTable["KillCount_Boss_Watermelon"] = records.KillCount_Boss_Watermelon;
        SaveRecordTable["KillCount_Boss_AppleHard"] = records.KillCount_Boss_AppleHard;
        SaveRecordTable["KillCount_Boss_Pear"] = records.KillCount_Boss_Pear;

        // Drop Ship
        SaveRecordTable["KillCount_DropShip_Apple"] = records.KillCount_DropShip_Apple;
        SaveRecordTable["KillCount_DropShip_Orange"] = records.KillCount_DropShip_Orange;
        SaveRecordTable["KillCount_DropShip_Pineapple"] = records.KillCount_DropShip_Pineapple;
        SaveRecordTable["KillCount_DropShip_Strawberry"] = records.KillCount_DropShip_Strawberry;
        SaveRecordTable["KillCount_DropShip_Watermelon"] = records.KillCount_DropShip_Watermelon;

        SaveRecordTable["CountFire"] = records.CountFire;
        SaveRecordTable["AvgGuideLineLength"] = records.AvgGuideLineLength;

        SaveRecordTable["CountPowerShot"] = records.CountPowerShot;
        SaveRecordTable["CountGetPet"] = records.CountGetPet;
        SaveRecordTable["CountSellPet"] = records.CountSellPet;
        SaveRecordTable["CountEvolvePet"] = records.CountEvolvePet;
        SaveRecordTable["CountFireFullPower"] = records.CountFireFullPower;

        SaveRecordTable["CountShaking"] = records.CountShaking;
        SaveRecordTable["CountPurchaseShaker"] = records.CountPurchaseShaker;
        SaveRecordTable["BestShakerCombo"] = records.BestShakerCombo;
        SaveRecordTable["CountShaker0"] = records.CountShaker0;
        SaveRecordTable["CountShaker1"] = records.CountShaker1;
        SaveRecordTable["CountShaker2"] = records.CountShaker2;
        SaveRecordTable["CountShaker3"] = records.CountShaker3;
        SaveRecordTable["CountShaker4"] = records.CountShaker4;
        SaveRecordTable["CountShaker5"] = records.CountShaker5;
        SaveRecordTable["CountShaker6"] = records.CountShaker6;
        SaveRecordTable["CountShaker7"] = records.CountShaker7;
        SaveRecordTable["CountShaker8"] = records.CountShaker8;
        SaveRecordTable["AvgPlayTime"] = records.AvgPlayTime;
        SaveRecordTable["CountPlay"] = records.CountPlay;
        SaveRecordTable["CountGetGold"] = records.CountGetGold;
        SaveRecordTable["CountGetCube"] = records.CountGetCube;
        SaveRecordTable["CountGetCash"] = records.CountGetCash;
        SaveRecordTable["CountPurchaseGetGold"] = records.CountPurchaseGetGold;
        SaveRecordTable["CountPurchaseGetCash"] = records.CountPurchaseGetCash;
        SaveRecordTable["CountConsumeGold"] = records.CountConsumeGold;
        SaveRecordTable["CountConsumeCash"] = records.CountConsumeCash;
        SaveRecordTable["CountGetFurniture"] = records.CountGetFurniture;
        SaveRecordTable["CountGetSecretMission"] = records.CountGetSecretMission;

        // The table values are boxed numbers. The JSON text is encrypted with the same false flag
        // GetRecord passes to the decryptor, and the result replaces any earlier value stored
        // under "PlayerRecord".
        string SaveRecordString = Procurios.Public.JSON.JsonEncode(SaveRecordTable);

        string encryptString = Encryptor.GetEncryptString(SaveRecordString, false);
        PlayerPrefs.SetString("PlayerRecord", encryptString);
    }
}
