/*
 * Runs the full-screen reveal sequence for opening a reward cube. Awake blocks the back key, fits
 * the visuals to the screen and turns the child UIButton into an invisible full-screen tap target
 * that calls TapCheck. Init, called from outside, starts the idle cube animation for the box
 * level, fills the scroll list with that level's possible rewards and blinks the tap-to-open
 * prompt. A tap sets a flag that Update consumes: the list slides away, the cube explodes and
 * CheckAnimAndMent shows the won item and its message. The button is then re-armed to close, and
 * Die restores the music volume, moves on the tutorial or popup queue and destroys the object.
 */
using System.Collections;

public class Effect_Cube : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Shows the tap-to-open prompt first, then CheckAnimAndMent overwrites it with the reward
    /// message.
    /// </summary>
    public SpriteText Fnt_TapToOpen;
    public SpriteText Fnt_TapToContinue;
    public SkeletonAnimation CubeAnim;
    public SkeletonAnimation CubeBoomAnim;
    public SkeletonAnimation ItemAnim;
    public SkeletonAnimation CatAnim;
    public UnityEngine.GameObject Furnitures;
    public UnityEngine.GameObject ItemList;

    /// <summary>
    /// Set by the button callback TapCheck and read once in Update, so the list motion and the
    /// reveal start from the frame loop and not from inside the button handler.
    /// </summary>
    bool TapCheckFlag = false;
    /// <summary>
    /// 0, 1 and 2 select the C/bronze, B/silver and A/gold paths in Init, StartPickUpAnim and
    /// ShowRewardItems. Any other value matches no case, so no idle animation, reward list or
    /// reveal coroutine is started.
    /// </summary>
    int BoxLevel;
    int ItemKind;
    int ItemValue;
    /// <summary>
    /// Only the five-argument Init sets this, so after the four-argument overload it keeps the int
    /// default 0. CheckAnimAndMent reads it as the furniture animation index, the capsule count and
    /// the battery table index.
    /// </summary>
    int ItemValue2;

    /// <summary>
    /// Skeleton that CheckAnimAndMent made visible (CatAnim or ItemAnim), faded in by the reveal
    /// coroutines. It is only assigned in the non-furniture branch, so on a furniture reward it
    /// stays null and the fade is skipped.
    /// </summary>
    private SkeletonAnimation temp;
    /// <summary>
    /// When true, Die does not ask Mng_MessageBoxStack to show the next popup.
    /// </summary>
    private bool IsWait;


    void Awake()
    {
        /* 큐브 연출 중에 BackKey 받지 않게 처리 */
        if (BackButtonManager.Instance != null)
        {
            // Registers this object with the back-button stack under the method name "Die", then
            // blocks back input until a reveal coroutine unblocks it after the reward is shown.
            BackButtonManager.Instance.AddStack(new BackState(this.gameObject, "Die"));
        }
        if (BackButtonManager.Instance != null)
        {
            BackButtonManager.Instance.SetBlockState(true);
        }
        /* 큐브 연출 중에 BackKey 받지 않게 처리 */

        this.transform.localScale = new UnityEngine.Vector3(ResolutionController.widthRevision, ResolutionController.heightRevision, 1);
        // 예외 처리.
        if (ResolutionController.sizeProportion < 1.35f)
        {
            // Extra shrink only when sizeProportion is below 1.35. At 1200 px height or more the
            // factor is 0.75, so a CubeAnim scale of 1 becomes 0.75. Below that the factor is 1
            // and the multiplied scales stay the same, while the two texts still get their scale
            // reset from the resolution values.
            float Revision_value = 0;

            if (UnityEngine.Screen.height >= 1200)
            {
                Revision_value = 0.75f;
            }
            else
            {
                Revision_value = 1f;
            }

            this.CubeAnim.transform.localScale = new UnityEngine.Vector3(this.CubeAnim.transform.localScale.x * Revision_value,
                                                                         this.CubeAnim.transform.localScale.y * Revision_value, 1);
            this.ItemAnim.transform.localScale = new UnityEngine.Vector3(this.ItemAnim.transform.localScale.x * Revision_value,
                                                                         this.ItemAnim.transform.localScale.y * Revision_value, 1);
            this.CatAnim.transform.localScale = new UnityEngine.Vector3(this.CatAnim.transform.localScale.x * Revision_value,
                                                                         this.CatAnim.transform.localScale.y * Revision_value, 1);
            this.Furnitures.transform.localScale = new UnityEngine.Vector3(this.Furnitures.transform.localScale.x * Revision_value,
                                                                         this.Furnitures.transform.localScale.y * Revision_value, 1);

            this.Fnt_TapToOpen.transform.localScale = new UnityEngine.Vector3(ResolutionController.heightRevision * Revision_value,
                                                                          ResolutionController.widthRevision * Revision_value, 1);
            this.Fnt_TapToContinue.transform.localScale = new UnityEngine.Vector3(ResolutionController.heightRevision * Revision_value,
                                                                          ResolutionController.widthRevision * Revision_value, 1);
        }

        // Ect.
        UIButton _btn = this.GetComponentInChildren<UIButton>();
        // The button sits at z -20 with the screen's width and height and a fully transparent
        // color, so any tap on the screen reaches TapCheck by method name.
        _btn.transform.localPosition = new UnityEngine.Vector3(0, 0, -20);
        _btn.width = UnityEngine.Screen.width;
        _btn.height = UnityEngine.Screen.height;
        _btn.Color = new UnityEngine.Color(0, 0, 0, 0);
        _btn.scriptWithMethodToInvoke = this;
        _btn.methodToInvoke = "TapCheck";

        // Each ResolutionObject child runs its own scale change once here.
        ResolutionObject[] _resolutionObject = this.GetComponentsInChildren<ResolutionObject>();
        if (_resolutionObject != null)
        {
            for (int i = 0; i < _resolutionObject.Length; ++i)
            {
                _resolutionObject[i].StartScaleChange();
            }
        }
    }


    // From Outside.
    public void Init(int boxLevel, int itemKind, int itemValue, bool isWait)
    {
        // Resets the visuals for a fresh reveal and must run before any tap, because it sets
        // BoxLevel and the item values that the later steps read.
        IsWait = isWait;
        // The prompt is enlarged 1.2 times here, and CheckAnimAndMent later multiplies by 0.8, so
        // the message ends at 1.2 × 0.8 = 0.96 of its Awake scale.
        this.Fnt_TapToOpen.transform.localScale = new UnityEngine.Vector3(this.Fnt_TapToOpen.transform.localScale.x * 1.2f,
                                                                          this.Fnt_TapToOpen.transform.localScale.y * 1.2f, 1);
        this.Fnt_TapToContinue.Text = string.Empty;
        // Item and cat skeletons start fully transparent. The reveal coroutines raise their alpha
        // to 1 after the explosion.
        this.ItemAnim.skeleton.A = 0;

        this.CatAnim.skeleton.A = 0;
        this.CatAnim.skeleton.SetToSetupPose();

        this.CubeBoomAnim.gameObject.SetActive(false);
        this.Furnitures.SetActive(false);
        // Lowers the background music to 0.15 while the effect is shown. Die sets it back to 1.0.
        VolumeSetting(0.15f);

        // Queues a looping idle on track 0. StartPickUpAnim clears it before the explosion.
        switch (boxLevel)
        {
            case 0:
                {
                    CubeAnim.state.AddAnimation(0, "cube_C_idle", true, 0f);
                }
                break;
            case 1:
                {
                    CubeAnim.state.AddAnimation(0, "cube_B_idle", true, 0f);
                }
                break;
            case 2:
                {
                    CubeAnim.state.AddAnimation(0, "cube_A_idle", true, 0f);
                }
                break;
        }

        // The fields must be stored before ShowRewardItems, which picks its item array from
        // BoxLevel.
        BoxLevel = boxLevel; ItemKind = itemKind; ItemValue = itemValue;
        ShowRewardItems();
        // This blink loop never ends by itself. StartPickUpAnim stops it with StopAllCoroutines.
        StartCoroutine(TwinkleText(Localization.instance.Get("taptoopen"), Fnt_TapToOpen));
        FADebug.Log(boxLevel + "," + itemKind + "," + itemValue);
    }
    /// <summary>
    /// Same steps as the four-argument overload, except that it also stores ItemValue2.
    /// </summary>
    public void Init(int boxLevel, int itemKind, int itemValue, int itemValue2, bool isWait)
    {
        IsWait = isWait;
        this.Fnt_TapToOpen.transform.localScale = new UnityEngine.Vector3(this.Fnt_TapToOpen.transform.localScale.x * 1.2f,
                                                                          this.Fnt_TapToOpen.transform.localScale.y * 1.2f, 1);
        this.Fnt_TapToContinue.Text = string.Empty;
        this.ItemAnim.skeleton.A = 0;

        this.CatAnim.skeleton.A = 0;
        this.CatAnim.skeleton.SetToSetupPose();

        this.CubeBoomAnim.gameObject.SetActive(false);
        this.Furnitures.SetActive(false);
        VolumeSetting(0.15f);

        switch (boxLevel)
        {
            case 0:
                {
                    CubeAnim.state.AddAnimation(0, "cube_C_idle", true, 0f);
                }
                break;
            case 1:
                {
                    CubeAnim.state.AddAnimation(0, "cube_B_idle", true, 0f);
                }
                break;
            case 2:
                {
                    CubeAnim.state.AddAnimation(0, "cube_A_idle", true, 0f);
                }
                break;
        }

        BoxLevel = boxLevel; ItemKind = itemKind; ItemValue = itemValue; ItemValue2 = itemValue2;
        ShowRewardItems();
        StartCoroutine(TwinkleText(Localization.instance.Get("taptoopen"), Fnt_TapToOpen));
        FADebug.Log(boxLevel + "," + itemKind + "," + itemValue);
    }

    // Udate.
    void Update()
    {
        if (this.TapCheckFlag == true)
        {
            // The flag is cleared before the call, so one tap starts the list motion and the
            // reveal only once.
            this.TapCheckFlag = false;
            MovingScrollList();
        }
    }


    // Coroutine.
    IEnumerator TwinkleText(string Message, SpriteText Fnt_Target)
    {
        // The text is visible for 0.7 s, then invisible for 0.7 s, which gives a 1.4 s blink
        // period for as long as the coroutine runs.
        Fnt_Target.Text = Message;

        while (true)
        {
            yield return new UnityEngine.WaitForSeconds(0.7f);
            Fnt_Target.Color = new UnityEngine.Color(1, 1, 1, 0);
            yield return new UnityEngine.WaitForSeconds(0.7f);
            Fnt_Target.Color = new UnityEngine.Color(1, 1, 1, 1);
        }
    }

    // User Input.
    void TapCheck()
    {
        // Moves the button to z 1 and clears its callback, so further taps do nothing until a
        // reveal coroutine sets Click_BtnDie.
        this.TapCheckFlag = true;

        UIButton _btn = this.GetComponentInChildren<UIButton>();
        _btn.transform.localPosition = new UnityEngine.Vector3(0, 0, 1);
        _btn.scriptWithMethodToInvoke = null;
        _btn.methodToInvoke = string.Empty;
    }

    IEnumerator StartPickUpAnim()
    {
        // After 0.2 s, StopAllCoroutines halts the TwinkleText loop, which may leave the prompt at
        // alpha 0. CheckAnimAndMent resets that color to white.
        yield return new UnityEngine.WaitForSeconds(0.2f);
        StopAllCoroutines();

        // Clearing the track keeps the explosion added next from queuing behind the looping idle.
        this.CubeAnim.state.ClearTracks();
        this.CubeBoomAnim.gameObject.SetActive(true);

        // Both cube skeletons play at 60% speed during the explosion.
        this.CubeAnim.timeScale = 0.6f;
        this.CubeBoomAnim.timeScale = 0.6f;
        FrequencyFunction.OneShotAudio("Sounds/UI/Main/Pickup_Cube");

        switch (BoxLevel)
        {
            case 0:
                {
                    StartCoroutine(PickUpAnimBronze());
                }
                break;
            case 1:
                {
                    StartCoroutine(PickUpAnimSilver());
                }
                break;
            case 2:
                {
                    StartCoroutine(PickUpAnimGold());
                }
                break;
        }
    }

    /// <summary>
    /// Maps ItemKind, and for some kinds ItemValue and ItemValue2, to an animation name, the object
    /// to show and a localized message. GetPetAnimFlag is true for every kind except furniture, and
    /// GetCatAnimFlag chooses CatAnim over ItemAnim. A kind with no case leaves the name and
    /// message empty but still shows ItemAnim.
    /// </summary>
    void CheckAnimAndMent()
    {
        bool GetPetAnimFlag = true;
        bool GetCatAnimFlag = false;
        bool GetFurnitureFlag = false;

        // Restores full opacity in case the stopped blink loop left the prompt invisible.
        this.Fnt_TapToOpen.Color = UnityEngine.Color.white;
        this.Fnt_TapToOpen.transform.localScale = new UnityEngine.Vector3(this.Fnt_TapToOpen.transform.localScale.x * 0.8f,
                                                                          this.Fnt_TapToOpen.transform.localScale.y * 0.8f, 1);

        System.Text.StringBuilder Ment = new System.Text.StringBuilder();
        string animName = string.Empty;
        int furnitureValue = 0;
        PackedSprite targetFurnitureSprite = null;

        switch (ItemKind)
        {
            #region 골드조각
            case (int)CV.CUBEDROPITEM.GOLD:
                animName = "gold_seed";
                // AppendFormat puts ItemValue, the amount, into the localized template.
                Ment.AppendFormat(Localization.instance.Get("CubeGetGold"), ItemValue);
                break;
            #endregion
            #region 캐시조각
            case (int)CV.CUBEDROPITEM.CASH:
                animName = "gem_seed";
                Ment.AppendFormat(Localization.instance.Get("CubeGetCash"), ItemValue);
                break;
            #endregion
            #region 럭키 스핀 조각
            case (int)CV.CUBEDROPITEM.PIECE:
                string PieceMent = string.Empty;
                animName = "piece";
                // ItemValue is read as a SATI id here. An id with no case leaves PieceMent empty,
                // so the message is empty.
                switch (ItemValue)
                {
                    case (int)SAD.SATI.SATI1: PieceMent = string.Format(Localization.instance.Get("CubeGetPiece"), Localization.instance.Get("SATI1Name")); break;
                    case (int)SAD.SATI.SATI2: PieceMent = string.Format(Localization.instance.Get("CubeGetPiece"), Localization.instance.Get("SATI2Name")); break;
                    case (int)SAD.SATI.SATI3: PieceMent = string.Format(Localization.instance.Get("CubeGetPiece"), Localization.instance.Get("SATI3Name")); break;
                    case (int)SAD.SATI.SATI4: PieceMent = string.Format(Localization.instance.Get("CubeGetPiece"), Localization.instance.Get("SATI4Name")); break;
                    case (int)SAD.SATI.SATI5: PieceMent = string.Format(Localization.instance.Get("CubeGetPiece"), Localization.instance.Get("SATI5Name")); break;
                }
                Ment.Append(PieceMent);
                break;
            #endregion
            #region 잭팟 골드
            case (int)CV.CUBEDROPITEM.JACKPOT_GOLD:
                animName = "777_seed";
                Ment.AppendFormat(Localization.instance.Get("CubeGetJackpotGold"), ItemValue);
                break;
            #endregion
            #region 잭팟 캐쉬
            case (int)CV.CUBEDROPITEM.JACKPOT_CASH:
                animName = "777_gem";
                Ment.AppendFormat(Localization.instance.Get("CubeGetJackpotCash"), ItemValue);
                break;
            #endregion
            #region 은 고양이
            case (int)CV.CUBEDROPITEM.SILVER_CAT:
                GetCatAnimFlag = true;
                animName = "3";
                Ment.Append(Localization.instance.Get("CubeGetSilverCat"));
                break;
            #endregion
            #region 금 고양이
            case (int)CV.CUBEDROPITEM.GOLD_CAT:
                GetCatAnimFlag = true;
                animName = "6";
                Ment.Append(Localization.instance.Get("CubeGetGoldCat"));
                break;
            #endregion
            #region 강화 쿠폰
            case (int)CV.CUBEDROPITEM.NOMAL_CUPON:
                animName = "tiket0";
                Ment.Append(Localization.instance.Get("CubeGetNormalCupon"));
                break;
            #endregion
            #region 강화 쿠폰 / 레어
            case (int)CV.CUBEDROPITEM.RARE_CUPON:
                animName = "tiket1";
                Ment.Append(Localization.instance.Get("CubeGetRareCupon"));
                break;
            #endregion
            #region 인테리어 아이템
            case (int)CV.CUBEDROPITEM.FURNITURE_ITEM:
                // For furniture, ItemValue selects the child sprite by name and ItemValue2 is the
                // animation index later passed to PlayAnim.
                GetPetAnimFlag = false;
                GetFurnitureFlag = true;
                string Tmp = string.Empty;
                furnitureValue = ItemValue2;
                switch (ItemValue)
                {
                    case 0: Tmp = "Ps_Audio"; break;
                    case 1: Tmp = "Ps_Carpet"; break;
                    case 3: Tmp = "Ps_CenterEmblem"; break;
                    case 4: Tmp = "Ps_Computer"; break;
                    case 5: Tmp = "Ps_Floor"; break;
                    case 6: Tmp = "Ps_Instrument"; break;
                    case 7: Tmp = "Ps_Refrigerator"; break;
                    case 8: Tmp = "Ps_TV"; break;
                    case 9: Tmp = "Ps_Wall"; break;
                    case 10: Tmp = "Ps_WallDeco"; break;
                }
                FADebug.Log(furnitureValue + ":" + Tmp);
                this.Furnitures.SetActive(true);
                // Only children whose name equals Tmp are activated and all others are hidden. If
                // several match, the last one becomes the target. If none matches,
                // targetFurnitureSprite stays null and no animation plays.
                PackedSprite[] AllImages = this.Furnitures.GetComponentsInChildren<PackedSprite>();
                if (AllImages != null)
                {
                    for (int i = 0; i < AllImages.Length; ++i)
                    {
                        if (AllImages[i].name.Equals(Tmp))
                        {
                            AllImages[i].gameObject.SetActive(true);
                            targetFurnitureSprite = AllImages[i];
                        }
                        else
                        {
                            AllImages[i].gameObject.SetActive(false);
                        }
                    }
                }
                Ment.Append(Localization.instance.Get("CubeGetFurniture"));
                break;
            #endregion
            #region 아이템 캡슐
            case (int)CV.CUBEDROPITEM.ITEM_CAPSULE:
                string ItemMent = string.Empty;
                // ItemValue picks the capsule type and animation, and ItemValue2 is inserted into
                // the message as the count.
                switch (ItemValue)
                {
                    case (int)CV.CONSUMEITEM.RANDOM_CAPSULE: animName = "capsule_great"; ItemMent = string.Format(Localization.instance.Get("CubeGetItem_Random"), ItemValue2); break;
                    case (int)CV.CONSUMEITEM.BONUS_CAPSULE: animName = "capsule_bomb"; ItemMent = string.Format(Localization.instance.Get("CubeGetItem_Bomb"), ItemValue2); break;
                    case (int)CV.CONSUMEITEM.REVIVE_CAPSULE: animName = "capsule_hp"; ItemMent = string.Format(Localization.instance.Get("CubeGetItem_Revival"), ItemValue2); break;
                }
                Ment.Append(ItemMent);
                break;
            #endregion
            #region 발전기 배터리
            case (int)CV.CUBEDROPITEM.BATTERY:
                animName = "battery";
                // ItemValue2 is bounds-checked before indexing CV.BronzeElecs. An out-of-range
                // value leaves the message empty, but the battery animation still plays.
                if (ItemValue2 >= 0 && ItemValue2 < CV.BronzeElecs.Length)
                {
                    Ment.AppendFormat(Localization.instance.Get("CubeGetBattery"), CV.BronzeElecs[ItemValue2]);
                }
                break;
                #endregion
        }

        // Only one reward visual stays on. Furnitures is hidden, and the chosen skeleton restarts
        // its named animation as a loop and is stored in temp for the fade-in.
        if (GetPetAnimFlag == true)
        {
            this.Furnitures.SetActive(false);

            if (GetCatAnimFlag == true)
            {
                this.CatAnim.gameObject.SetActive(true);

                this.CatAnim.state.ClearTracks();
                this.CatAnim.state.AddAnimation(0, animName, true, 0f);
                temp = CatAnim;

            }
            else
            {
                this.ItemAnim.gameObject.SetActive(true);

                this.ItemAnim.state.ClearTracks();
                this.ItemAnim.state.AddAnimation(0, animName, true, 0f);
                temp = ItemAnim;
            }
        }
        else
        {
            // Hides both skeletons and plays the chosen furniture sprite's animation ItemValue2.
            this.ItemAnim.gameObject.SetActive(false);
            this.CatAnim.gameObject.SetActive(false);

            if (GetFurnitureFlag == true)
            {
                if (targetFurnitureSprite != null)
                {
                    targetFurnitureSprite.gameObject.SetActive(true);
                    targetFurnitureSprite.PlayAnim(furnitureValue);
                }
            }
            else
            {
                if (targetFurnitureSprite != null)
                {
                    targetFurnitureSprite.gameObject.SetActive(false);
                }
            }
        }

        FrequencyFunction.OneShotAudio("Sounds/UI/Main/PickupComplete");
        // The message replaces the tap-to-open prompt in the same SpriteText.
        this.Fnt_TapToOpen.Text = Ment.ToString();
    }

    /// <summary>
    /// The timeline is: explosion and back light start, then after 1 s the reward is chosen, after
    /// 0.1 s more it fades in, and after 2.5 s more the close tap is enabled. That is about 3.6 s
    /// plus the fade, and StartPickUpAnim adds 0.2 s before this.
    /// </summary>
    IEnumerator PickUpAnimBronze()
    {
        this.CubeAnim.state.AddAnimation(0, "cube_C_explosion", false, 0f);
        this.CubeBoomAnim.state.AddAnimation(0, "cube_explosion_Back_light", false, 0f);

        yield return new UnityEngine.WaitForSeconds(1f);

        CheckAnimAndMent();

        yield return new UnityEngine.WaitForSeconds(0.1f);
        // Each step adds three times the frame time, so alpha reaches 1 after about a third of a
        // second of frame time, for example about 20 steps at 60 fps. It is then clamped to
        // exactly 1.
        if (temp != null)
        {
            while (true)
            {
                temp.skeleton.A += UnityEngine.Time.deltaTime * 3;
                if (temp.skeleton.A >= 1)
                {
                    temp.skeleton.A = 1;
                    break;
                }
                yield return new UnityEngine.WaitForSeconds(0.0167f);
            }
        }

        yield return new UnityEngine.WaitForSeconds(2.5f);
        // The continue prompt blinks, and the button callback now points at Click_BtnDie so the
        // next tap closes the effect.
        StartCoroutine(TwinkleText(Localization.instance.Get("taptocontinue"), Fnt_TapToContinue));
        UIButton btn = GetComponentInChildren<UIButton>();
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "Click_BtnDie";

        /* 큐브 연출 중에 BackKey 받지 않게 처리 */
        if (BackButtonManager.Instance != null)
        {
            // Back input is unblocked only here, so a back key pressed during the whole reveal is
            // ignored.
            BackButtonManager.Instance.SetBlockState(false);
        }
        /* 큐브 연출 중에 BackKey 받지 않게 처리 */
    }

    /// <summary>
    /// Same timeline as PickUpAnimBronze with the B cube explosion.
    /// </summary>
    IEnumerator PickUpAnimSilver()
    {
        this.CubeAnim.state.AddAnimation(0, "cube_B_explosion", false, 0f);
        this.CubeBoomAnim.state.AddAnimation(0, "cube_explosion_Back_light", false, 0f);

        yield return new UnityEngine.WaitForSeconds(1f);

        CheckAnimAndMent();

        yield return new UnityEngine.WaitForSeconds(0.1f);
        if (temp != null)
        {
            while (true)
            {
                temp.skeleton.A += UnityEngine.Time.deltaTime * 3;
                if (temp.skeleton.A >= 1)
                {
                    temp.skeleton.A = 1;
                    break;
                }
                yield return new UnityEngine.WaitForSeconds(0.0167f);
            }
        }

        yield return new UnityEngine.WaitForSeconds(2.5f);
        StartCoroutine(TwinkleText(Localization.instance.Get("taptocontinue"), Fnt_TapToContinue));
        UIButton btn = GetComponentInChildren<UIButton>();
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "Click_BtnDie";

        /* 큐브 연출 중에 BackKey 받지 않게 처리 */
        if (BackButtonManager.Instance != null)
        {
            BackButtonManager.Instance.SetBlockState(false);
        }
        /* 큐브 연출 중에 BackKey 받지 않게 처리 */
    }

    /// <summary>
    /// Same timeline as PickUpAnimBronze with the A cube explosion.
    /// </summary>
    IEnumerator PickUpAnimGold()
    {
        this.CubeAnim.state.AddAnimation(0, "cube_A_explosion", false, 0f);
        this.CubeBoomAnim.state.AddAnimation(0, "cube_explosion_Back_light", false, 0f);

        yield return new UnityEngine.WaitForSeconds(1f);

        CheckAnimAndMent();

        yield return new UnityEngine.WaitForSeconds(0.1f);
        if (temp != null)
        {
            while (true)
            {
                temp.skeleton.A += UnityEngine.Time.deltaTime * 3;
                if (temp.skeleton.A >= 1)
                {
                    temp.skeleton.A = 1;
                    break;
                }
                yield return new UnityEngine.WaitForSeconds(0.0167f);
            }
        }

        yield return new UnityEngine.WaitForSeconds(2.5f);
        StartCoroutine(TwinkleText(Localization.instance.Get("taptocontinue"), Fnt_TapToContinue));
        UIButton btn = GetComponentInChildren<UIButton>();
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "Click_BtnDie";

        /* 큐브 연출 중에 BackKey 받지 않게 처리 */
        if (BackButtonManager.Instance != null)
        {
            BackButtonManager.Instance.SetBlockState(false);
        }
        /* 큐브 연출 중에 BackKey 받지 않게 처리 */
    }

    // Btn Tap.
    void Click_BtnDie()
    {
        // Closing goes through BackButtonManager's back action, the same path the registered
        // BackState uses, instead of calling Die here.
        if (BackButtonManager.Instance != null)
        {
            BackButtonManager.Instance.Click_BtnBack();
        }
    }
    void Die()
    {
        // Runs the tutorial's next step only when a tutorial manager exists and tutorials are not
        // turned off.
        if (Mng_MainTutorial.Instance != null && Setting.TUTORIAL_OFF_FLAG == false)
        {
            Mng_MainTutorial.Instance.NextFlagReturn();
        }

        if (IsWait == false)
        {
            if (Mng_MessageBoxStack.Instance != null)
            {
                Mng_MessageBoxStack.Instance.ShowNextPopup(true);
            }
        }

        // Restores the full music volume that Init lowered to 0.15.
        VolumeSetting(1.0f);

        #region 광고용
        // FindObjectOfType returns a single active instance, so only that refrigerator box is
        // refreshed and only that advertise box is turned off.
        MessageBox_Refrigerator _refrigerator = FindObjectOfType(typeof(MessageBox_Refrigerator)) as MessageBox_Refrigerator;
        if (_refrigerator != null)
        {
            _refrigerator.PurchaseRefreshImm();
        }

        MessageBox_Advertise _advertise = FindObjectOfType(typeof(MessageBox_Advertise)) as MessageBox_Advertise;
        if (_advertise != null)
        {
            _advertise.Off();
        }
        #endregion

        UnityEngine.Object.Destroy(this.gameObject);
    }

    void VolumeSetting(float volume)
    {
        // The volume changes only when both managers exist and either the main or the stage camera
        // is active. Otherwise the call does nothing.
        if (Mng_Main.Instance != null && Mng_Sound.Instance != null)
        {

            Mng_Main _main = Mng_Main.Instance;
            Mng_Sound _sound = Mng_Sound.Instance;
            if (_main.mainCamera.activeInHierarchy == true)
            {
                _sound.BGMVolumeControl(volume);
            }
            else if (_main.stageCamera.activeInHierarchy == true)
            {
                _sound.BGMVolumeControl(volume);
            }
        }
    }

    void MovingScrollList()
    {
        // Moves the list down by 350 scaled by heightRevision over 0.4 s, relative to where it is;
        // for example, a heightRevision of 1.2 gives -420. NextAnimation starts right away, so the
        // slide and the 0.2 s pick-up delay overlap.
        iTween.MoveBy(this.ItemList, iTween.Hash("y", -350 * ResolutionController.heightRevision, "easeType", iTween.EaseType.easeInBack, "time", 0.4f));
        NextAnimation();
    }

    void NextAnimation()
    {
        StartCoroutine(StartPickUpAnim());
    }

    void ShowRewardItems()
    {
        // Pulls the list to z -25 so it draws in front.
        UnityEngine.Vector3 v = this.ItemList.transform.localPosition;
        v.z = -25;
        this.ItemList.transform.localPosition = v;

        UIScrollList _reward_scrollList = ItemList.GetComponentInChildren<UIScrollList>();
        if (_reward_scrollList != null)
        {
            #region 박스 레벨에 따른 보여지는 아이템 ( CV에서 지정 더불어 순서도 )
            // The CV array for the box level fixes both which rewards are listed and their order.
            int[] _showItems = null;
            switch (BoxLevel)
            {
                case 0:
                    _showItems = CV.ShowBronzeItems;
                    break;
                case 1:
                    _showItems = CV.ShowSilverItems;
                    break;
                case 2:
                    _showItems = CV.ShowGoldItems;
                    break;
            }
            #endregion
            #region 아이템 보여줌
            if (_showItems != null)
            {
                for (int i = 0; i < _showItems.Length; ++i)
                {
                    // Loads and instantiates one CubeRewardItem prefab per entry and adds its
                    // UIListItemContainer to the scroll list in array order.
                    CubeRewardItem _reward_Item = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/MessageBox/Object/CubeRewardItem", typeof(CubeRewardItem))) as CubeRewardItem;
                    if (_reward_Item != null)
                    {
                        _reward_Item.Init((CV.CUBEDROPITEM)_showItems[i], BoxLevel);
                    }

                    UIListItemContainer container = _reward_Item.GetComponent<UIListItemContainer>();
                    if (container != null)
                    {
                        _reward_scrollList.AddItem(container);
                    }
                }
            }
            #endregion
        }
    }
}
