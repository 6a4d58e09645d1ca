/*
 * Handles every change to the player's gold and cash balances and to the labels that show them.
 * Each credit or debit passes a checksum step, updates GameData.userinfo, saves game data and adds
 * the amount to a PlayerRecord counter; some also notify daily missions or Kochava. Labels stored
 * by Init, plus any passed per call, are refreshed at once or by a short counting animation, and
 * they shrink in steps as the numbers grow longer. Like the other managers, it lives under the
 * ResolutionController and keeps one instance per scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Mng_Wallet
/// </summary>
public class Mng_Wallet : MonoBehaviour
{
    static Mng_Wallet _instance;

    /// <summary>
    /// Found lazily and cached; null when no Mng_Wallet is in the scene, which callers check.
    /// </summary>
    public static Mng_Wallet Instance { get{
            if (_instance == null) {
                _instance =  FindObjectOfType(typeof(Mng_Wallet)) as Mng_Wallet;
            }
            return _instance;
        } }

    SpriteText Fnt_Cash;
    SpriteText Fnt_Gold;

    /// <summary>
    /// Sets up resolution.
    /// </summary>
    void Start()
    {
        ////////////////////////////////////////////////////////////////////////////////
        // setting up resolution
        ResolutionController resoCon = FindObjectOfType(typeof(ResolutionController)) as ResolutionController;

        // Reparented under the ResolutionController and given unit local scale, because the parent
        // setter keeps the world scale.
        if (resoCon != null) {
            transform.parent = resoCon.transform;
            transform.localScale = Vector3.one;
        }

        // The first wallet whose Start runs destroys every other wallet's GameObject.
        Mng_Wallet[] managersInScene = FindObjectsOfType(typeof(Mng_Wallet)) as Mng_Wallet[];
        if (managersInScene != null && managersInScene.Length > 1)
        {
            for (int i = 0; i < managersInScene.Length; i++) {
                if (managersInScene[i] != this) {
                    Destroy(managersInScene[i].gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Stores the default labels that every later refresh also updates, then fills them from the
    /// current balances.
    /// </summary>
    public void Init(SpriteText fnt_Gold, SpriteText fnt_Cash)
    {
        Fnt_Cash = fnt_Cash;
        Fnt_Gold = fnt_Gold;

        RenewImmediately(Fnt_Gold, Fnt_Cash);
    }

    #region MoneyMG_CheckHacking
    /// <summary>
    /// Holds the last amount XOR key written by SaveMemory.
    /// </summary>
    int m_CheckSum ;
    void SaveMemory(int count, int key)
    {
        // Stores count XOR key as the checksum, e.g. 100 with key 3 stores 103.
        if ((count ^ key) != m_CheckSum) {
            m_CheckSum = count ^ key;
        }
    }

    int GetKey()
    {
        int[] magicNumber = new int[]{ 0x00000001, 0x00000002, 0x00000003, 0x00000004, 0x00000005, 0x00000006 };

        // Picks one of six entries at random on each call; Random.Range with int bounds leaves out
        // the upper bound, so indexes 0 to 5 can all come up.
        return magicNumber[UnityEngine.Random.Range(0, magicNumber.Length)];
    }
    #endregion

    // 通常で金を得るとき
    public void GetGold(int gold, int cash = 0, bool IsNotBuyDirectly = true)
    {
        // Credits gold and debits cash in one step, since cash is added negated, so gold bought
        // with cash uses both. IsNotBuyDirectly picks the gold counter: CountGetGold for ordinary
        // gains, CountPurchaseGetGold otherwise; the cash counter grows either way.
        int key = GetKey();
        SaveMemory(gold, key);

        if ((gold ^ key) != m_CheckSum) {
            // check hacking
            return;
        }

        GameData.userinfo.Gold.Add(gold);
        GameData.userinfo.Cash.Add(-cash);

        if (Mng_DailyMission.Instance != null) {
            // Gold gained also counts toward the B_1_GetGold daily mission when that manager
            // exists.
            Mng_DailyMission.Instance.AddValue(MissionKind.B_1_GetGold, gold);
        }

        PlayerRecord record = RecordManager.GetRecord();
        if(IsNotBuyDirectly)
        {
            record.CountGetGold += (uint)gold;
            record.CountConsumeCash += (uint)cash;
        }
        else
        {
            record.CountPurchaseGetGold += (uint)gold;
            record.CountConsumeCash += (uint)cash;
        }

        // Game data is saved before the record is written back.
        GameData.SaveGameData();
        RecordManager.SetRecord(record);

        // Reports the cash spent, which is 0 for a plain gold gain.
        KochavaManager.CheckKochava_VirtualCurrencySpend(cash);
    }

    // 通常で金を得るとき
    public void GetCash(int cash, bool IsNotBuyDirectly = true)
    {
        // Credits cash; IsNotBuyDirectly chooses between CountGetCash and CountPurchaseGetCash.
        int key = GetKey();
        SaveMemory(cash, key);

        if ((cash ^ key) != m_CheckSum) {
            // check hacking
            return;
        }

        GameData.userinfo.Cash.Add(cash);

        PlayerRecord record = RecordManager.GetRecord();
        if(IsNotBuyDirectly)
        {
            record.CountGetCash += (uint)cash;
        }
        else
        {
            record.CountPurchaseGetCash += (uint)cash;
        }

        GameData.SaveGameData();
        RecordManager.SetRecord(record);
    }

    public void ConsumeGold(int gold)
    {
        int key = GetKey();
        SaveMemory(gold, key);

        if ((gold ^ key) != m_CheckSum) {
            // check hacking
            return;
        }

        // A debit larger than the balance is dropped with no save, record or message, and the
        // method returns nothing, so callers cannot detect it.
        if (gold > GameData.userinfo.Gold.get()) {
            return;
        }

        GameData.userinfo.Gold.Add(-gold);
        GameData.SaveGameData();

        PlayerRecord record = RecordManager.GetRecord();
        record.CountConsumeGold += (uint)gold;
        RecordManager.SetRecord(record);
    }

    public void ConsumeCash(int cash)
    {
        int key = GetKey();
        SaveMemory(cash, key);

        if ((cash ^ key) != m_CheckSum) {
            // check hacking
            return;
        }

        // Same rule for cash; only a cash debit that goes through is reported to Kochava.
        if (cash > GameData.userinfo.Cash.get()) {
            return;
        }

        GameData.userinfo.Cash.Add(-cash);
        GameData.SaveGameData();

        PlayerRecord record = RecordManager.GetRecord();
        record.CountConsumeCash += (uint)cash;
        RecordManager.SetRecord(record);

        KochavaManager.CheckKochava_VirtualCurrencySpend(cash);
    }

    // Gold Cash を消費。
    public void ConsumeGoldCash(int gold, int cash)
    {
        // Deducts both amounts with no checksum step or balance comparison, so callers must make
        // sure both balances are large enough.
        GameData.userinfo.Gold.Add(-gold);
        GameData.userinfo.Cash.Add(-cash);
        GameData.SaveGameData();

        PlayerRecord record = RecordManager.GetRecord();
        record.CountConsumeGold += (uint)gold;
        record.CountConsumeCash += (uint)cash;
        RecordManager.SetRecord(record);
    }

    /// <summary>
    /// Shrinks long numbers so they fit: gold from 1,000,000 to 99,999,999 draws at 0.9 and
    /// 100,000,000 or more at 0.8; cash steps to 0.9, 0.85, 0.8 and 0.75 at 10,000, 100,000,
    /// 1,000,000 and 10,000,000, so 150,000 cash draws at 0.85. A null label is skipped.
    /// </summary>
    void GoldAmountScale(SpriteText Fnt_Gold, SpriteText Fnt_Cash)
    {
        // gold
        if (Fnt_Gold != null) {
            if (GameData.userinfo.Gold.get() >= 1000000 && GameData.userinfo.Gold.get() < 100000000) {
                Fnt_Gold.transform.localScale = Vector3.one * 0.9f;
            } else if (GameData.userinfo.Gold.get() >= 100000000) {
                Fnt_Gold.transform.localScale = Vector3.one * 0.8f;
            } else {
                Fnt_Gold.transform.localScale = Vector3.one;
            }
        }

        // cash
        if (Fnt_Cash != null) {
            if (GameData.userinfo.Cash.get() >= 10000 && GameData.userinfo.Cash.get() < 100000) {
                Fnt_Cash.transform.localScale = Vector3.one * 0.9f;
            } else if (GameData.userinfo.Cash.get() >= 100000 && GameData.userinfo.Cash.get() < 1000000) {
                Fnt_Cash.transform.localScale = Vector3.one * 0.85f;
            } else if (GameData.userinfo.Cash.get() >= 1000000 && GameData.userinfo.Cash.get() < 10000000) {
                Fnt_Cash.transform.localScale = Vector3.one * 0.8f;
            } else if (GameData.userinfo.Cash.get() >= 10000000) {
                Fnt_Cash.transform.localScale = Vector3.one * 0.75f;
            } else {
                Fnt_Cash.transform.localScale = Vector3.one;
            }
        }
    }

    public void RenewImmediately(SpriteText stGold, SpriteText stCash)
    {
        if (stGold != null) {
            // N0 formats with group separators and no decimals, e.g. 1234567 as 1,234,567.
            stGold.Text = GameData.userinfo.Gold.get().ToString("N0");
        }

        if (stCash != null) {
            stCash.Text = GameData.userinfo.Cash.get().ToString("N0");
        }

        // The Init labels are refreshed as well, so passing them again only writes them twice.
        if (Fnt_Gold != null) {
            Fnt_Gold.Text = GameData.userinfo.Gold.get().ToString("N0");
        }

        if (Fnt_Cash != null) {
            Fnt_Cash.Text = GameData.userinfo.Cash.get().ToString("N0");
        }

        GoldAmountScale(stGold, stCash);
        GoldAmountScale(Fnt_Gold, Fnt_Cash);
    }

    public void RenewGold(SpriteText stGold)
    {
        // Animated refreshes run as coroutines on this wallet, so they stop if its GameObject is
        // destroyed or deactivated.
        StartCoroutine(RenewGoldInCoroutine(stGold));
    }

    IEnumerator RenewGoldInCoroutine(SpriteText stGold)
    {
        // Counts from the number now shown, read back from the passed label or else from the Init
        // label; with neither, it starts from 0.
        double startNum = 0;
        if (stGold != null) {
            startNum = double.Parse(stGold.Text);

        } else if (Fnt_Gold != null) {
            startNum = double.Parse(Fnt_Gold.Text);
        }

        double endNum = GameData.userinfo.Gold.get();
        float lastime = 0.5f;
        // Speed spreads the gap over 0.5 s of accumulated frame time: 1,000 to 2,000 runs at 2,000
        // per second, and a drop gives a negative speed.
        double Speed = (endNum - startNum) / lastime;

        while (true) {
            startNum += Time.deltaTime * Speed;

            // The branch follows the direction, so the loop ends once the value reaches or passes
            // endNum; equal start and end give a speed of 0, which ends the loop at once.
            if (Speed > 0) {
                if (startNum < endNum) {
                    if (stGold != null) {
                        stGold.Text = ((int)startNum).ToString("N0");
                    }

                    if (Fnt_Gold != null) {
                        Fnt_Gold.Text = ((int)startNum).ToString("N0");
                    }
                } else {
                    break;
                }
            } else {
                if (endNum < startNum) {
                    if (stGold != null) {
                        stGold.Text = ((int)startNum).ToString("N0");
                    }

                    if (Fnt_Gold != null) {
                        Fnt_Gold.Text = ((int)startNum).ToString("N0");
                    }
                } else {
                    break;
                }
            }

            yield return new WaitForSeconds(0.015f);
        }

        // After the loop the exact final balance is written, since the running value may overshoot
        // or be cut off by the int cast.
        if (stGold != null) {
            stGold.Text = endNum.ToString("N0");
        }

        if (Fnt_Gold != null) {
            Fnt_Gold.Text = endNum.ToString("N0");
        }

        // Only the gold side is rescaled here; the null cash argument is skipped.
        GoldAmountScale(stGold, null);
        GoldAmountScale(Fnt_Gold, null);                
    }

    public void RenewCash(SpriteText stCash)
    {
        StartCoroutine(RenewCashInCoroutine(stCash));
    }

    IEnumerator RenewCashInCoroutine(SpriteText stCash)
    {
        double startNum = 0;
        if (stCash != null) {
            startNum = double.Parse(stCash.Text);

        } else if (Fnt_Cash != null) {
            startNum = double.Parse(Fnt_Cash.Text);
        }

        double endNum = GameData.userinfo.Cash.get();
        float lastime = 0.5f;
        double Speed = (endNum - startNum) / lastime;

        while (true) {
            startNum += Time.deltaTime * Speed;

            if (Speed > 0) {
                if (startNum < endNum) {
                    if (stCash != null) {
                        stCash.Text = ((int)startNum).ToString("N0");
                    }

                    if (Fnt_Cash != null) {
                        Fnt_Cash.Text = ((int)startNum).ToString("N0");
                    }
                } else {
                    break;
                }
            } else {
                if (endNum < startNum) {
                    if (stCash != null) {
                        stCash.Text = ((int)startNum).ToString("N0");
                    }

                    if (Fnt_Cash != null) {
                        Fnt_Cash.Text = ((int)startNum).ToString("N0");
                    }
                } else {
                    break;
                }
            }

            yield return new WaitForSeconds(0.015f);
        }

        if (stCash != null) {
            stCash.Text = endNum.ToString("N0");
        }

        if (Fnt_Cash != null) {
            Fnt_Cash.Text = endNum.ToString("N0");
        }

        GoldAmountScale(null, stCash);
        GoldAmountScale(null, Fnt_Cash);
    }

    public void RenewGoldCash(SpriteText stGold = null, SpriteText stCash = null)
    {
        // Both counters start together; the scaling below uses the final balances right away, and
        // each coroutine rescales again when it finishes.
        RenewGold(stGold);
        RenewCash(stCash);

        GoldAmountScale(stGold, stCash);
    }
}
