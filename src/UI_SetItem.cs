/*
 * Drives the pre-round item panel, which lays out the random capsule and, when allowed, the bomb
 * and revival item slots, then shows the selected item's name, note, price and owned count. Init
 * positions the slots from saved item counts and tutorial state, then selects a random slot
 * through Refresh, which falls back between item types when a slot is hidden. The Buy and TutoBuy
 * handlers spend cash or a capsule coupon on the selected Type and add an item. A random-capsule
 * purchase instead stores a new buff index in PlayerPrefs under "RandomItem" and plays an
 * animation that refreshes the panel partway through. Type is shared state between the per-item
 * refresh methods, the purchase handlers and the animation coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_SetItem : MonoBehaviour
{
    /// <summary>
    /// Cached scene instance, filled lazily by the Instance getter.
    /// </summary>
    static UI_SetItem _instance;

    public PackedSprite Ps_BoomItemCount;
    public PackedSprite Ps_RevivalItemCount;
    public PackedSprite Ps_RandomItemCount;
    public UnityEngine.GameObject Go_BoomItemLine;
    public UnityEngine.GameObject Go_RevivalItemLine;
    public UnityEngine.GameObject Go_RandomItemLine;
    public UIButton Btn_Buy;
    public SpriteText Fnt_Price;
    public SpriteText Fnt_ItemName;
    public SpriteText Fnt_ItemNote;
    public PackedSprite Ps_RandomItemEffect;
    public SkeletonAnimation Sk_RandomItemEffect;

    /// <summary>
    /// Item currently selected in the panel, written only by the three per-item refresh methods and
    /// read by both purchase paths and the buff animation.
    /// </summary>
    ItemType Type;

    public GameObject Go_HideItemsIcon; // 튜토리얼 중일때 아이템 슬롯을 뺌

    public GameObject Go_ShowItemsIcon; // 실제 보여我는 것들
    public GameObject Go_RandomCapsule;

    public GameObject Go_BoomItem;

    public GameObject Go_RevivalItem;

    /// <summary>
    /// Looks up the first UI_SetItem in the scene on first access and reuses it afterwards; it
    /// stays null if none exists.
    /// </summary>
    public static UI_SetItem Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(UI_SetItem)) as UI_SetItem;
            }
            return _instance;
        }
    }

    /// <summary>
    /// Builds the list of visible item slots, spaces them horizontally, and returns a random index
    /// into that list, or -1 when the whole item row is hidden.
    /// </summary>
    int Items_TransformSetting()
    {
        int ResultFirstItem = -1; // 결과로 전달되어지는 초기 아이템
        List<GameObject> Items = new List<GameObject>();

        // 뽑Ҥ아이템을 뽑지 않았다면
        if(
            GameData.tutorial.GetItem_RandomCapsule > 0 ||
            GameData.userinfo.ClearRound.get() == 20 && GameData.userinfo.ClearEpisode.get() == 0 ||
            (GameData.tutorial.GetItem_RandomCapsule <= 0 &&
            (GameData.items.RevivalItemCount.get() > 0 || 
            GameData.items.RandomItemCupon.get() > 0 ||
            GameData.items.BoomItemCount.get() > 0) ) )
        {
            // The row is shown when a capsule tutorial item is pending, when the player is on
            // episode 0 round 20, or when any of the three item counts is positive.
            Go_ShowItemsIcon.SetActive(true);

            // 뽑기 아이템은 무조건 필요
            Items.Add(Go_RandomCapsule);

            // 폭탄 아이템을 유저가 가지고 있거나
            // 폭탄 튜토리얼을 보는 중일 때 (폭탄튜토 진행후 아이템 업데이트가 되어 조건에 맞지 않23J때문에 예외처어)
            if (GameData.items.BoomItemCount.get() > 0 || GameData.tutorial.GetItem_BombCapsule > 0 || (GameData.userinfo.ClearRound.get() == 23 && GameData.userinfo.ClearEpisode.get() == 0))
            {
                Items.Add(Go_BoomItem);
            }
            else
            {
                Go_BoomItem.SetActive(false);
            }

            // 부활 아이템을 유저가 가지
            // 부활 튜토리얼을 보는 중일 때
            if (GameData.items.RevivalItemCount.get() > 0 || GameData.tutorial.GetItem_RevivalCapsule > 0 || (GameData.userinfo.ClearRound.get() == 26 && GameData.userinfo.ClearEpisode.get() == 0))
            {
                Items.Add(Go_RevivalItem);
            }
            else
            {
                Go_RevivalItem.SetActive(false);
            }


            // The random capsule is always added first, so its y and z are reused for every slot
            // and only x changes.
            UnityEngine.Vector3 DefaultPos = Items[0].transform.localPosition;
            // 프팹 기준 150씩
            int Interval = 150;

            // 아이템 갯수에 따른 초기 시작 x 위치
            int StartPos_X = 0;
            // Slots are 150 apart and centred on zero, e.g. three slots sit at -150, 0, 150 and
            // two at -75, 75.
            if (Items.Count == 3)
            {
                StartPos_X = -150;
            }
            else if(Items.Count == 2)
            {
                StartPos_X = -75;
            }
            else if(Items.Count == 1)
            {
                StartPos_X = 0;
            }

            // 아이템 프팹들 배열적x으로 배치
            for (int i = 0; i < Items.Count; i++)
            {
                Items[i].transform.localPosition = new UnityEngine.Vector3(StartPos_X + (Interval * i), DefaultPos.y, DefaultPos.z);
                Items[i].SetActive(true);
            }

            // 첫번째 아이템을 보유 아이템 중 랜덤으로 체크
            ResultFirstItem = UnityEngine.Random.Range(0, Items.Count);

            Go_HideItemsIcon.SetActive(false);
        }
        else
        {
            // 랜덤캡슐 초가 기본 화면
            Go_ShowItemsIcon.SetActive(false);
            Go_HideItemsIcon.SetActive(true);
        }

        // The random pick is in 0 to Items.Count - 1, so with one slot it is always 0.
        return ResultFirstItem;
    }

    /// <summary>
    /// Call after the item data is loaded, since slot visibility and counts are read from GameData.
    /// </summary>
    public void Init()
    {
        int FirstItem = Items_TransformSetting();
        
        if(FirstItem >= 0)
        {
            ItemType type = ItemType.None;
            Sk_RandomItemEffect.gameObject.SetActive(false);
            // The index is mapped to a type by this fixed table (0 bomb, 1 revival, 2 random
            // capsule) rather than by the slot list order.
            switch(FirstItem)
            {
                case 0:
                    type = ItemType.Bomb; 
                    break;
                case 1:
                    type = ItemType.Revival;
                    break;
                case 2:
                    type = ItemType.RANDOM;
                    break;
            }
            // If the chosen slot is hidden, the per-item refresh falls back: revival to bomb, bomb
            // to random capsule.
            Refresh(type);
        }
        else
        {
            // With the row hidden, only the active buff label is updated.
            RandomBuffRefresh();
        }
    }

    /// <summary>
    /// Refreshes counts and the buff label before selecting, so the selected item's texts are
    /// written last.
    /// </summary>
    private void Refresh(ItemType Type)
    {
        CountRefresh();
        RandomBuffRefresh();
        switch (Type)
        {
            case ItemType.Bomb: BoomItemRefresh(); break;
            case ItemType.Revival: RevivalItemRefresh(); break;
            case ItemType.RANDOM: RandomItemRefresh(); break;
        }
    }

    // 아이템 버튼에 남아 있는 아이템을 숫자로 표현
    private void CountRefresh()
    {
        // 폭탄아이템을 가질 수 있음
        if(Go_BoomItem.activeInHierarchy)
        {
            int Count = GameData.items.BoomItemCount.get();
            SpriteText CountFont = Fnt_Count(Ps_BoomItemCount);
            if (Count > 0)
            {
                CountFont.Text = Count.ToString();
            }
            else
            {
                // 걍 0으로 표현
                CountFont.Text = "0";
            }

            // Counts of 1000 or more are shrunk to keep them inside the slot.
            CountScale(CountFont, Count);
        }
                
        // 부활아이템을 가질 수 있음
        if(Go_RevivalItem.activeInHierarchy)
        {
            int Count = GameData.items.RevivalItemCount.get();
            SpriteText CountFont = Fnt_Count(Ps_RevivalItemCount);
            if (Count > 0)
            {
                CountFont.Text = Count.ToString();
            }
            else
            {
                // 걍 0으로 표현
                CountFont.Text = "0";
            }

            CountScale(CountFont, Count);
        }

        // 랜덤 캡슐 아이템을 가질 수 있음
        if(Go_RandomCapsule.activeInHierarchy)
        {
            // Unlike bomb and revival, a capsule with no coupons shows no count at all instead of
            // "0".
            int Count = GameData.items.RandomItemCupon.get();
            if (Count > 0)
            {
                Ps_RandomItemCount.gameObject.SetActive(true);

                SpriteText CountFont = Fnt_Count(Ps_RandomItemCount);
                CountFont.Text = Count.ToString();
                CountScale(CountFont, Count);
            }
            else
            {
                // 걍 0으로 표현(0 아니면 사용 못하니 수량 표시 없앰)
                Ps_RandomItemCount.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Scales the count text to 0.8 when curCount is at least 1000 (999 stays at full size); a null
    /// text is ignored.
    /// </summary>
    void CountScale(SpriteText st, int curCount)
    {
        if (st != null)
        {
            if (curCount >= 1000)
            {
                st.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            }
            else
            {
                st.transform.localScale = Vector3.one;
            }
        }
    }

    private void RandomBuffRefresh()
    {
        // -1 means no buff is active; otherwise the value selects one of eight buff labels below.
        int Index = GetCurrentBuffIndex();

        // Index가 0 보다 크거나 같다면 랜덤 버프가 걸려 있는 상황
        if(Index >= 0)
        {
            Ps_RandomItemEffect.gameObject.SetActive(true);
            SpriteText st = Ps_RandomItemEffect.GetComponentInChildren<SpriteText>();
            if(st != null)
            {
                // A stored index outside the eight cases leaves the label empty.
                string BuffString = string.Empty;

                switch (Index)
                {
                    case (int)RandomItemText.GoldBoost_Normal: //0
                        BuffString = Localization.instance.Get("UIGoldBoost_Normal");
                        break;
                    case (int)RandomItemText.GoldBoost_Special: //1
                        BuffString = Localization.instance.Get("UIGoldBoost_Special");
                        break;
                    case (int)RandomItemText.CoolTime_Normal: //2
                        BuffString = Localization.instance.Get("UISpecialSkillCoolTime_Normal");
                        break;
                    case (int)RandomItemText.CoolTime_Special: //3
                        BuffString = Localization.instance.Get("UISpecialSkillCoolTime_Special");
                        break;
                    case (int)RandomItemText.SATIDamageUp_Normal: //4
                        BuffString = Localization.instance.Get("UISATIDamageUp_Normal");
                        break;
                    case (int)RandomItemText.SATIDamageUp_Special: //5
                        BuffString = Localization.instance.Get("UISATIDamageUp_Special");
                        break;
                    case (int)RandomItemText.FullChargingTime_Normal: //6
                        BuffString = Localization.instance.Get("UIDecreaseFullChargingTime_Normal");
                        break;
                    case (int)RandomItemText.FullChargingTime_Special: //7
                        BuffString = Localization.instance.Get("UIDecreaseFullChargingTime_Special");
                        break;
                }

                st.Text = BuffString;
            }
        }
        else
        {
            Ps_RandomItemEffect.gameObject.SetActive(false);
        }
    }

    int GetCurrentBuffIndex()
    {
        // Reads the saved buff index; even values are Normal buffs and odd values the Special
        // version that follows them.
        return PlayerPrefs.GetInt("RandomItem", -1);
    }
    
    SpriteText Fnt_Count(PackedSprite ps)
    {
        return ps.GetComponentInChildren<SpriteText>();
    }

    /// <summary>
    /// Cash price per item: bomb 3, revival 5, random capsule 2, any other type 0.
    /// </summary>
    public int ItemPrice(ItemType type)
    {
        int Price = 0;
        switch (type)
        {
            case ItemType.Bomb: Price = 3; break;
            case ItemType.Revival: Price = 5; break;
            case ItemType.RANDOM: Price = 2; break;
        }

        return Price;
    }

    /// <summary>
    /// Each handler plays the click sound and then selects its item.
    /// </summary>
    void BtnClickRandomItem()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
        RandomItemRefresh();
    }
    void BtnClickBombItem()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
        BoomItemRefresh();
    }
    void BtnClickRevivalItem()
    {
        FrequencyFunction.OneShotAudio("Sounds/UI/button_click");
        RevivalItemRefresh();
    }

    /// <summary>
    /// Selects the random capsule only while its slot is visible; a remaining coupon turns the
    /// button into "Use" and hides the price.
    /// </summary>
    public void RandomItemRefresh()
    {
        if (Go_RandomCapsule.activeInHierarchy)
        {
            Go_BoomItemLine.gameObject.SetActive(false);
            Go_RevivalItemLine.gameObject.SetActive(false);
            Go_RandomItemLine.gameObject.SetActive(true);
            Type = ItemType.RANDOM;

            // 쿠폰이 남아 있을 때
            if(GameData.items.RandomItemCupon.get() > 0)
            {
                // 버튼 적혀질 텍스트
                Btn_Buy.Text = "Use";

                // 돈 표시는 없앰
                Fnt_Price.gameObject.SetActive(false);

                Ps_RandomItemCount.gameObject.SetActive(true);
            }
            else
            {
                // 버튼 적혀질 텍스트
                Btn_Buy.Text = "Buy";

                // 돈을 표시
                Fnt_Price.gameObject.SetActive(true);

                int GoldPrice = ItemPrice(ItemType.RANDOM);
                if(GetCurrentBuffIndex() >= 0)
                {
                    // With a buff already active the capsule costs half, truncated: 2 becomes 1.
                    GoldPrice = (int)((float)GoldPrice * 0.5f);
                }

                Fnt_Price.Text = GoldPrice.ToString();

                // 가진 갯수 없기 때문에 표시 없앰
                Ps_RandomItemCount.gameObject.SetActive(false);
            }
                        
            Fnt_ItemName.Text = Localization.instance.Get("UICapsule0");
            Fnt_ItemNote.Text = Localization.instance.Get("UICapsule0Note");
        }
    }

    /// <summary>
    /// Selects the bomb item; if its slot is hidden, it refreshes with the random capsule instead.
    /// </summary>
    public void BoomItemRefresh()
    {
        if (Go_BoomItem.activeInHierarchy)
        {
            Go_BoomItemLine.gameObject.SetActive(true);
            Go_RevivalItemLine.gameObject.SetActive(false);
            Go_RandomItemLine.gameObject.SetActive(false);
            Type = ItemType.Bomb;

            // 아이템은 살 수 있을 때 가격을 표시
            Btn_Buy.Text = "Buy";

            Fnt_Price.gameObject.SetActive(true);
            Fnt_Price.Text = ItemPrice(ItemType.Bomb).ToString();

            Fnt_ItemName.Text = Localization.instance.Get("UICapsule1");
            Fnt_ItemNote.Text = Localization.instance.Get("UICapsule1Note");
        }
        else
        {
            // 이곳으로 오면안된다
            Refresh(ItemType.RANDOM);
        }
    }

    /// <summary>
    /// Selects the revival item; if its slot is hidden, it refreshes with the bomb, which can in
    /// turn fall through to the random capsule.
    /// </summary>
    public void RevivalItemRefresh()
    {
        if (Go_RevivalItem.activeInHierarchy)
        {
            Go_BoomItemLine.gameObject.SetActive(false);
            Go_RevivalItemLine.gameObject.SetActive(true);
            Go_RandomItemLine.gameObject.SetActive(false);
            Type = ItemType.Revival;

            // 구입할떄 가격 표시
            Btn_Buy.Text = "Buy";

            Fnt_Price.gameObject.SetActive(true);
            Fnt_Price.Text = ItemPrice(ItemType.Revival).ToString();

            Fnt_ItemName.Text = Localization.instance.Get("UICapsule2");
            Fnt_ItemNote.Text = Localization.instance.Get("UICapsule2Note");
        }
        else
        {
            // 이곳으로 오면안된다
            Refresh(ItemType.Bomb);
        }

    }

    /// <summary>
    /// Tutorial purchase: same pricing and reward as Buy, but without the sound, the round lock,
    /// the spend report or saving game data.
    /// </summary>
    public void TutoBuy()
    {
        int Price = ItemPrice(Type);

        // 랜덤 캡슐 일때만 쿠폰을 체크한다.
        if (Type == ItemType.RANDOM)
        {
            if(GameData.items.RandomItemCupon.get() > 0)
            {
                // A coupon is consumed before the cash check, making the capsule free.
                GameData.items.RandomItemCupon.Add(-1);
                Price = 0;
            }
            else if(GetCurrentBuffIndex() >= 0)
            {
                Price = (int)((float)Price * 0.5f);
            }
        }
        
        // 가격이 낮다면
        if (Price <= GameData.userinfo.Cash.get() || Price == 0)
        {
            // 재화 사용
            if (Mng_Wallet.Instance != null)
            {
                Mng_Wallet.Instance.ConsumeCash(Price);
            }
            // 구매로 갱신
            if (MessageBox_Ready.instance != null)
                MessageBox_Ready.instance.PurchaseRefresh();

            // 설정된 아이템 타입에 따라 소지Ҽ겜? 증감
            bool IsItem = false;
            // Only bomb and revival refresh immediately; the capsule refreshes later from the buff
            // animation.
            switch (Type)
            {
                case ItemType.Bomb:     GameData.items.BoomItemCount.Add(1);    IsItem = true; break;
                case ItemType.Revival:  GameData.items.RevivalItemCount.Add(1);  IsItem = true; break;
                case ItemType.RANDOM:   GetRandomBuff(true); IsItem = false; break;
            }
            // 아이템 갱신
            if(IsItem) 
                Refresh(Type);
        }
        else
        {
            if(Mng_MessageBox.instance != null)
                Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0, 0, -95f), Localization.instance.Get("noGold"), gameObject, "OpenCashChargingPage", 1);
        }
    }

    /// <summary>
    /// Normal purchase of the selected Type: resolves the price, spends cash, grants the item or
    /// rolls a buff, then saves.
    /// </summary>
    private void Buy()
    {
        // Outside mission levels, buying is refused on episode 0 rounds 0, 2 and 4 with a notice
        // and no sound.
        if(Setting.MissionLevel <= 0)
        {
            int Episode = GameData.userinfo.ClearEpisode.get();
            int Round = GameData.userinfo.ClearRound.get();
            if(Episode == 0)
            {
                if(Round == 0 || Round == 2 || Round == 4)
                {
                    if(Mng_MessageBox.instance != null)
                        Mng_MessageBox.instance.CreateMessageBox_Yes(new Vector3(0, 0, -100.0f), Localization.instance.Get("UIDontAction"));

                    return;
                }
            }
        }

        FrequencyFunction.OneShotAudio("Sounds/UI/button_buy");

        int Price = ItemPrice(Type);

        
        // 랜덤 캡슐 일때만 쿠폰을 체크한다.
        if(Type == ItemType.RANDOM)
        {
            // A coupon makes the capsule free; otherwise an active buff halves the price, as shown
            // on the price label.
            if(GameData.items.RandomItemCupon.get() > 0)
            {
                GameData.items.RandomItemCupon.Add(-1);
                Price = 0;
            }
            else if(GetCurrentBuffIndex() >= 0)
            {
                Price = (int)((float)Price * 0.5f);
            }
        }

        // 가격이 낮다면
        if (Price <= GameData.userinfo.Cash.get() || Price == 0)
        {
            // 재화 사용
            if(Mng_Wallet.Instance != null)
                Mng_Wallet.Instance.ConsumeCash(Price);
            // 구매 갱신
            if (MessageBox_Ready.instance != null)
                MessageBox_Ready.instance.PurchaseRefresh();

            // 설정된 아이템 타입에 따라 소?수? 증감
            bool IsItem = false;
            // The reported spend amounts are fixed values and are not the computed Price, so a
            // discounted or coupon capsule still reports 2.
            switch (Type)
            {
                case ItemType.Bomb:    
                    GameData.items.BoomItemCount.Add(1);  
                    KochavaManager.CheckKochava_SpendGold("Blitz Orb", 3); 
                    IsItem = true; 
                    break;
                case ItemType.Revival: 
                    GameData.items.RevivalItemCount.Add(1);
                    KochavaManager.CheckKochava_SpendGold("Revive Orb", 5);
                    IsItem = true; 
                    break;
                case ItemType.RANDOM:
                    GetRandomBuff(false);
                    KochavaManager.CheckKochava_SpendGold("Chance Orb", 2);
                    IsItem = false;
                    break;
            }
            // 아이템 갱신
            if (IsItem)
                Refresh(Type);

            // Saved only on the success path; the coupon decrement and item counts persist here.
            GameData.SaveGameData();
        }
        else
        {
            // The yes/no box names OpenCashChargingPage on this object as its callback.
            if (Mng_MessageBox.instance != null)
                Mng_MessageBox.instance.CreateMessageBox_YesNo(new Vector3(0, 0, -95f), Localization.instance.Get("noGold"), gameObject, "OpenCashChargingPage", 1);
        }
    }

    /// <summary>
    /// Rolls a new buff, stores it in PlayerPrefs under "RandomItem" and starts the reveal
    /// animation; the tutorial path forces a fixed Special result.
    /// </summary>
    void GetRandomBuff(bool IsTutorial)
    {
        // 적용할 버프
        int NewBuffIndex = 0;

        // 같은 버프가 들way아오지 않도록 하는 루프
        while(true)
        {
            // 랜덤 버프를 인덱스로 구현
            NewBuffIndex = UnityEngine.Random.Range(0, 8);

            // 짝수가 Normal
            // 홀수가 Special
            if(NewBuffIndex%2 == 0)
            {
                // Only even (Normal) indices 0, 2, 4 and 6 are accepted, and never the currently
                // stored one, so at least three choices always remain.
                if(NewBuffIndex != GetCurrentBuffIndex())
                {
                    break;
                }
            }
        }

        // 레벨 설정 (5% 만큼 레벨 증가)
        int SetLevel = UnityEngine.Random.Range(0, 100);

        // 튜토리얼 때문에 강제...
        if(IsTutorial)
        {
            NewBuffIndex = (int)RandomItemText.FullChargingTime_Normal;
            // Level 96 passes the 95 threshold below, so the tutorial always stores the Special
            // variant of the full-charging buff.
            SetLevel = 96;
        }

        // 확율 조정
        if(SetLevel >= 95)
        {
            // A roll of 95 to 99, five of the hundred values, upgrades to the odd Special index
            // that follows the Normal one.
            PlayerPrefs.SetInt("RandomItem", NewBuffIndex + 1);
        }
        else
        {
            PlayerPrefs.SetInt("RandomItem", NewBuffIndex);
        }

        // 애니메이션 작동과 버프 표시는 애니메이션에 인터벌이 있기때문에 코루틴안에서 실행
        StartCoroutine(RandomBuffAnimation());
    }

    /// <summary>
    /// Plays the capsule effect once, refreshes the panel halfway through so the new buff label and
    /// price appear mid-animation, then resets and hides the effect.
    /// </summary>
    IEnumerator RandomBuffAnimation()
    {
        // 뽑기 사운드
        FrequencyFunction.OneShotAudio("Sounds/UI/Main/PickupComplete");

        Sk_RandomItemEffect.gameObject.SetActive(true);
        // Track 0 plays "animation" without looping; both waits use half of its end time.
        Sk_RandomItemEffect.state.SetAnimation(0, "animation", false);

       // 애니메이션 실행 중간 정도에서 버프 표시 
        yield return new WaitForSeconds(Sk_RandomItemEffect.state.GetCurrent(0).EndTime * 0.5f);
        // Refreshes with whatever Type is selected at this moment.
        Refresh(Type);

        // 마지막 표현후 팝업 hide
        yield return new WaitForSeconds(Sk_RandomItemEffect.state.GetCurrent(0).EndTime * 0.5f);

        // The skeleton is reset to its setup pose before being hidden, so the next reveal starts
        // from the first frame.
        Sk_RandomItemEffect.skeleton.SetToSetupPose();
        Sk_RandomItemEffect.gameObject.SetActive(false);
    }
    /// <summary>
    /// Opens the cash-charging selection box, attached to this object's grandparent.
    /// </summary>
    private void OpenCashChargingPage()
    {
        if (Mng_MessageBox.instance != null)
            Mng_MessageBox.instance.CreateMessageBox_Select(new Vector3(0, 0, -85f), (int)MESSAGEBOX_SELECT.CASHCHARGING, this.transform.parent.parent.gameObject);
    }
}
