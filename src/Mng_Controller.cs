/*
 * Turns touch input into aimed sound-wave shots and charged power shots for the selected SATI, and
 * tracks items and damage bonuses for one play session. Each fixed step, FixedUpdate fills the
 * power-shot gauge. GetTwoFingerInput then maps one or two fingers onto a three-point Bezier path
 * whose point 0 sits at the sound ball, and lifting any finger calls Fire, which launches a
 * SoundWaveController along that path and then calls ResetController. Holding a finger down longer
 * raises LevelFullPower, which scales wave size, damage and the dotted guide drawn by
 * DrawDottedLine. Init has to run before aiming starts, since it creates the dot sprites and the
 * path iterator, and SetAbilities loads the per-type tables and prefabs that Fire uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mng_Controller : MonoBehaviour {
    /// <summary>
    /// Fraction of the screen height taken by the bottom control strip; DrawDottedLine also uses it
    /// as the dot pulse range. With a 1000-pixel screen the strip is 400 pixels tall.
    /// </summary>
    private const float SensitivityOfMinimap = 0.4f;

    private static Mng_Controller s_Instance = null;
    /// <summary>
    /// Finds the scene's Mng_Controller on first access and caches it. While none exists it returns
    /// null and searches again on every access.
    /// </summary>
    public static Mng_Controller instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(Mng_Controller)) as Mng_Controller;
            }

            return s_Instance;
        }
    }

    /// <summary>
    /// Static, so static code such as GetFinalDamage can read the selection; Init_SATIAbilities and
    /// SetAbilities write these three values.
    /// </summary>
    public static SInt SelectedSATIType = new SInt();
    public static SInt SelectedSATILevel = new SInt();
    public static SInt SelectedBaseSkillLevel = new SInt();

    /// <summary>
    /// Holds three control points. m_points[0] is the launch point at the sound ball, [1] is the
    /// bend point and [2] is the end; GetTwoFingerInput rewrites them and Fire reads them.
    /// </summary>
    public BezierSplineComponent Path;
    /// <summary>
    /// Walks along Path by distance; it is created in Init and rewound to offset 0 at the start of
    /// each DrawDottedLine.
    /// </summary>
    private BaseSpline.SplineIterator Path_Iterator;

    public PackedSprite PS_TouchFirstIn;
    public PackedSprite PS_TouchFirstOut;
    public PackedSprite PS_TouchSecondIn;
    public PackedSprite PS_TouchSecondOut;

    public GameObject DottedLineParent;
    /// <summary>
    /// Holds MaxCountOfDots guide dots built in Init; it stays null until then, which
    /// ResetController and SetGuideLineDot check for.
    /// </summary>
    private PackedSprite[] PS_DottedLine;

    public int MaxCountOfDots;				//가이드 선의 점의 수
    public float IntervalOfDottedLine;		//가이드 선의 네모 간격(값커지면 빽빽 낮아질수록 듬성듬성)

    /// <summary>
    /// Set once in Init; RegulateAudioPitch divides the spline length by it.
    /// </summary>
    private float MaxLength;

    public bool IsActivated;
    public bool Discharge;

    /// <summary>
    /// Awake sets it to -1. A value of 0 stops FixedUpdate entirely, and in LimitedChance mode Fire
    /// counts it down.
    /// </summary>
    public int FireCount;

    //다이나믹하게 변경.+ 드로스루
    private int LastTouchCount;         //0이면 손가락 안 눌림. 1이면 손가락 1개. 2면 손가락 두 개
    private bool ReadyToFire;           //발사할 준비가 됐음. 0.2초 딜레이후 발사
    private float DeltaTimeReadyToFire; //0이되면 ReadyToFire가 true가 되는 카운트 타임 (기본 0.2초)

    //Charging Power Shot
    public bool IsAvailableFullPower;
    public float TouchTime;                 //현재까지 손가락을 떼지 않고 누르고 있었던 시간
    public float TouchRate;                 //터치레이트. 어느정도로 퍼워를 모았느냐 (0~1)
    public int LevelFullPower;              //풀파워가 어느정도냐
    public int MaxLevelFullPower;

    private SoundWaveController Pf_SoundWave;       //SoundWave 프리팹

    private GameObject Pf_SoundBall;                //SoundBall 프리팹
    private GameObject Pt_Fire;                     //Fire 이펙트 프리팹

    private Transform Tf_SoundBall;                 //SoundBall의 Transform

    public float DefaultDamage_SATI;                //사티의 기본 데미지
    public float DefaultDamage_Pets;

    public float DeceasingRateOfFullPowerTime;      //시간감소율
    public float BonusRateDamage;

    public float SoundWaveDefaultSizeRate;          //사운드 웨이브의 기본 크기
    public float SoundWaveMaxSize;                  //사운드 웨이브의 최대 크기		(SizeRate 풀 파워 상태일 때를 위해 분리
    public float SoundWaveMovingSpeed;              //사운드 웨이브의 이동 속도
    public float SoundWaveAcceleration;             //사운드 웨이브의 가속도

    public bool OnSetAbilitySoundWave;

    //Item
    public SpriteText Lbl_ItemCountBomb;

    public ItemType StartingItemType;           //시작 아이템
    /// <summary>
    /// Owned counts come from SetItemCount and the Using counts grow in ConsumeItem; GetItemCount
    /// reports their difference.
    /// </summary>
    public SInt ItemCount_Bomb = new SInt();
    public SInt ItemUsingCount_Bomb = new SInt();
    public SInt ItemCount_Revival = new SInt();
    public SInt ItemUsingCount_Revival = new SInt();
    public SInt ItemUsingCount_Starting = new SInt();

    //Power Shot
    public int CountFirePowerShot;

    public ParticleSystem[] PS_FullChargingPowerShot;

    public GameObject UI_PowerShot;

    public SpriteText Lbl_Shake;

    public bool IsAvailablePowerShot;

    public PackedSprite PS_PowerShot;
    public PackedSprite PS_EffectCirclePowerShot;
    public UIProgressBar[] Prg_PowerShot;
    public float PowerShotDeltaTime;	// 파워샷 진행률 (게이지)
    /// <summary>
    /// Length of the current gauge segment. RenewColorPrgPowerShot recomputes it from the state and
    /// DecreasingRatePowerShotTime, and floors it at 0.01.
    /// </summary>
    public float PowerShotTime;

    /// <summary>
    /// Fractional cut applied to each gauge segment; 0.15 turns a 10-second segment into 8.5
    /// seconds.
    /// </summary>
    public float DecreasingRatePowerShotTime;
    public static int PowerShotState;       //0: 없음, 1: 첫번째, 2: 두번째, 3: 세번째,
    /// <summary>
    /// True while PowerShotInCoroutine runs; FixedUpdate returns early in the meantime, so aiming
    /// and gauge charging pause.
    /// </summary>
    private bool OnPowerShot;

    public bool OnSetAbilityPowerShot;

    /// <summary>
    /// Chance from 0 to 1 that a fully charged shot (LevelFullPower 2) also spawns a heart missile;
    /// 0 turns it off.
    /// </summary>
    public float ShotHeartRate;
    /// <summary>
    /// Same chance rule for the festival missile, rolled separately from the heart missile.
    /// </summary>
    public float ShotFestivalRate;

    public bool IsPowerUpState;
    /// <summary>
    /// Count of active power-ups. PowerUpStart adds one, PowerUpEnd removes one with a floor of 0,
    /// and any positive count forces IsPowerUpState on.
    /// </summary>
    public int PowerUpCount;

    private AudioSource AS_SoundBallOnce;
    private AudioSource AS_SoundBallLoop;

    public List<PetPlayAbilities> pets = new List<PetPlayAbilities>();

    public static int CurrentSoundWaveCount;
    public static int ShotCount;

    public SkeletonAnimation animLimitShot;

    /// <summary>
    /// Gets one entry per first-finger press: true when that finger's image starts below the top
    /// edge of the screen.
    /// </summary>
    public List<bool> TouchInControlArea =  new List<bool>();

    #region [ ControlArea ]
        public PackedSprite PS_ControlArea;
        public GameObject Lbl_ControlArea;

    #endregion

    #region [ Resources ]
        public GameObject Pf_SoundWaveDefault;
        public GameObject Pf_SoundWaveRing;
    #endregion

    #region [ Controlling and Shaking SoundBall ]
        /// <summary>
        /// Off-screen park position for dots that are not in use.
        /// </summary>
        Vector3 HidePosDots;

        /// <summary>
        /// Keeps ItemBombInCoroutine from running twice at once.
        /// </summary>
        bool OnItemBomb;

        public float SensitivityOfFinger;
        public float ScreenYRate;

        public bool OriginOneTouchController;
        private bool OnInitFirstFinger;
        private Vector3 FirstFinger_StartingPos;
        private Vector3 FirstFingerImage_StartingPos;
        private bool OnInitSecondFinger;
        private Vector3 SecondFinger_StartingPos;
        private Vector3 SecondFingerImage_StartingPos;

        float ScreenHalfWidth;
        float ScreenHalfHeight;

        /// <summary>
        /// When true, frames with two touches read the aiming finger from touch index 1 and the
        /// second finger from index 0.
        /// </summary>
        private bool ReservedFingerDirection;

        public bool UsingFixedPos;
        public bool UsingChangeDirection;
        public bool UsingMiniMap;

        /// <summary>
        /// Jitter amplitude for the sound ball; DrawDottedLine sets it per charge level.
        /// </summary>
        private float radius = 2.0F;
        float TouchSize;

        Vector3 DotSize;
        float TmpDotLineLength;
        float DotLineDecreasingInterval;

        /// <summary>
        /// Accumulates time between sound-ball jitters in ShakeSoundBall.
        /// </summary>
        float startTime;
    #endregion

    private void Awake()
    {
        HidePosDots = new Vector3(0, 10000, 0);
        ScreenYRate = Screen.height / Screen.width;

        // Finger images are clamped to plus or minus these half extents, so positions are treated
        // as pixel units centred on the origin.
        ScreenHalfWidth = Screen.width * 0.5f;
        ScreenHalfHeight = Screen.height * 0.5f;

        // These static counters are reset here so their values do not carry over from a previous
        // scene.
        PowerShotDeltaTime = 0;
        PowerShotState = 0;

        CurrentSoundWaveCount = 0;
        ShotCount = 0;
        PowerUpCount = 0;

        // -1 lets FixedUpdate run; only 0 blocks it.
        FireCount = -1;

        // Sets up two sources: a one-shot charge clip, loaded per type in LoadSoundWave, and a
        // looping hum whose pitch RegulateAudioPitch raises with path length. panLevel 0 plays
        // both as 2D sound.
        AS_SoundBallOnce = gameObject.AddComponent<AudioSource>();
        AS_SoundBallOnce.panLevel = 0.0f;
        AS_SoundBallOnce.loop = false;
        AS_SoundBallOnce.volume = 1;
        AS_SoundBallOnce.playOnAwake = false;

        AS_SoundBallLoop = gameObject.AddComponent<AudioSource>();
        AS_SoundBallLoop.clip = Resources.Load("Sounds/40_Play/SoundBallLoop", typeof(AudioClip)) as AudioClip;
        AS_SoundBallLoop.panLevel = 0.0f;
        AS_SoundBallLoop.loop = true;
        AS_SoundBallLoop.volume = 0.45f;
        AS_SoundBallLoop.playOnAwake = false;

        animLimitShot.gameObject.SetActive(false);

        PS_TouchFirstIn.gameObject.SetActive(false);
        PS_TouchFirstOut.gameObject.SetActive(false);
        PS_TouchSecondIn.gameObject.SetActive(false);
        PS_TouchSecondOut.gameObject.SetActive(false);

        UsingFixedPos = true;

        // A missing key defaults to 1, so the minimap mapping stays on unless it was stored as 0.
        int TmpUsingMiniMap = PlayerPrefs.GetInt("TmpUsingMiniMap", 1);

        if (TmpUsingMiniMap == 0)
        {
            UsingMiniMap = false;
        }
        else
        {
            UsingMiniMap = true;
        }

        int TmpUsingChangeDirection = PlayerPrefs.GetInt("UsingChangeDirection", 1);

        if (TmpUsingChangeDirection == 0)
        {
            UsingChangeDirection = false;
        }
        else
        {
            UsingChangeDirection = true;
        }

        UsingChangeDirection = true;

        // The default of 0.5 gives a finger sensitivity of 3 through SetSensitivityController.
        float TmpSensitive = PlayerPrefs.GetFloat("SensitiveController", 0.5f);
        SetSensitivityController(TmpSensitive);

        // Runs after the screen values are read because the strip is sized from Screen; the strip
        // starts hidden.
        InitControlArea();
    }

    private void InitControlArea()
    {
        // The strip spans the full width less 20 pixels and 40% of the height, 10 pixels above the
        // bottom edge, and its label sits at the strip's top.
        PS_ControlArea.SetSize(Screen.width - 20, Screen.height * SensitivityOfMinimap);
        PS_ControlArea.transform.position = new Vector3(0, Screen.height * -0.5f + 10, 0);
        Lbl_ControlArea.transform.localPosition = new Vector3(0, Screen.height * SensitivityOfMinimap - 10, 0);

        HideControlArea(0);
    }

    /// <summary>
    /// Shows the strip for 5 seconds when the stored RightTouchRate is below 0.5. A missing value
    /// counts as 1, which hides it.
    /// </summary>
    public void CheckControlArea()
    {
        float TouchRateRight = PlayerPrefs.GetFloat("RightTouchRate", 1);
        
        
        if (TouchRateRight < 0.5f)
        {
            ShowControlArea(5);
        }
        else
        {
            HideControlArea(0);
        }
    }
    
    /// <summary>
    /// Fades the strip in from a transparent dark grey. A positive LastTime schedules a half-second
    /// fade-out after that many seconds; 0 or less leaves it shown.
    /// </summary>
    public void ShowControlArea(float LastTime)
    {
        PS_ControlArea.gameObject.SetActive(true);
        PS_ControlArea.Color = new Color(0.1f, 0.1f, 0.1f, 0);
        RenderingEffect.instance.FadeIn(PS_ControlArea, 0.5f, 0.25f);

        if (LastTime > 0)
        {
            StartCoroutine(ShowControlAreaInCoroutine(LastTime));
        }
    }

    private IEnumerator ShowControlAreaInCoroutine(float LastTime)
    {
        yield return new WaitForSeconds(LastTime);

        HideControlArea(0.5f);
    }

    /// <summary>
    /// Fades out over LastTime and deactivates the strip when the time is up. With 0 the coroutine
    /// never yields, so it deactivates during this call.
    /// </summary>
    public void HideControlArea(float LastTime)
    {
        RenderingEffect.instance.FadeOut(PS_ControlArea, LastTime);
        StartCoroutine(HideControlAreaInCoroutine(LastTime));
    }

    private IEnumerator HideControlAreaInCoroutine(float LastTime)
    {
        if(LastTime > 0)
        {
            yield return new WaitForSeconds(LastTime);
        }

        PS_ControlArea.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores the 0..1 slider value and maps it linearly to 1 + 4 × value: 0 gives 1, 0.5 gives 3
    /// and 1 gives 5.
    /// </summary>
    public void SetSensitivityController(float TmpSensitive)
    {
        PlayerPrefs.SetFloat("SensitiveController", TmpSensitive);
        SensitivityOfFinger = 3.0f + ((-2.0f) + (TmpSensitive * 4.0f));
    }

    public void Init(bool TmpIsAvailablePowerShot)
    {
        // Two charge steps above the base level, so LevelFullPower runs 0, 1, 2.
        MaxLevelFullPower = 2;

        // Scales the full-charge particles' size and speed to the UI resolution.
        for (int i = 0; i < PS_FullChargingPowerShot.Length; i++)
        {
            PS_FullChargingPowerShot[i].startSize *= Mng_Resolution.UIScreenRate;
            PS_FullChargingPowerShot[i].startSpeed *= Mng_Resolution.UIScreenRate;
        }

        //초기화
        Path_Iterator = Path.Spline.GetIterator();
        Path_Iterator.SetTransform(Path.transform);

        // Each dot is an instance of this prefab, parented under DottedLineParent and parked at
        // HidePosDots.
        PackedSprite Tf_Prefeb = Resources.Load("Prefabs/FAGuidlineDot", typeof(PackedSprite)) as PackedSprite;

        PS_DottedLine = new PackedSprite[MaxCountOfDots];
        // Dots shrink along the line with scale = 1.025 − i × 0.975 / MaxCountOfDots. With 10 dots
        // the first is 1.025 and the last 0.1475, before the ScreenRate factor; DrawDottedLine
        // later overwrites these scales.
        float TmpRate = 0.975f / MaxCountOfDots;

        for (int i = 0; i < MaxCountOfDots; i++)
        {
            PS_DottedLine[i] = (PackedSprite)Instantiate(Tf_Prefeb, HidePosDots, Quaternion.identity);
            PS_DottedLine[i].transform.parent = DottedLineParent.transform;

            PS_DottedLine[i].transform.localScale = Vector3.one * (1 - (TmpRate * i) + 0.025f) * Mng_Resolution.ScreenRate;

            PS_DottedLine[i].transform.position = HidePosDots; //가이드 선 DOT의 위치를 화면 밖으로 잡고 시작한다
        }

        // Reference length for the hum's pitch: the SATI's distance to the point (half width, half
        // height) plus the screen diagonal.
        MaxLength = Vector3.Distance(SATIController.instance.transform.position, new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, SATIController.instance.transform.position.z)) + 
            Mathf.Sqrt(Mathf.Pow(Screen.width, 2.0f) + Mathf.Pow(Screen.height, 2.0f));

        // Per-dot reduction of the dot spacing, chosen so the gap would reach zero after the last
        // dot.
        DotLineDecreasingInterval = IntervalOfDottedLine / MaxCountOfDots;

        // Starts idle, which also parks every dot.
        ResetController();
        SetPowerShot(TmpIsAvailablePowerShot);
    }

    /// <summary>
    /// Loads the wave prefab plus the ball prefab and charge clip for SelectedSATIType. The ball
    /// and clip paths end in the type number, so the type must be set first; SetAbilities calls
    /// this last.
    /// </summary>
    public void LoadSoundWave()
    {
        Pf_SoundWave = (SoundWaveController)Resources.Load("Prefabs/40_Play/SoundWave/SoundWave", typeof(SoundWaveController));

        int TmpIndex = SelectedSATIType.get();

        string TmpPath = "Prefabs/40_Play/SoundWave/SoundBall" + TmpIndex;
        Pf_SoundBall = (GameObject)Resources.Load(TmpPath, typeof(GameObject));

        TmpPath = "Prefabs/40_Play/SoundWave/ShotEffect_Normal";
        Pt_Fire = (GameObject)Resources.Load(TmpPath, typeof(GameObject));

        TmpPath = "Sounds/40_Play/WaveSound/Charge" + SelectedSATIType.get().ToString();
        AS_SoundBallOnce.clip = Resources.Load(TmpPath, typeof(AudioClip)) as AudioClip;
    }

    public void SetFireCount(int TmpCount)
    {
        FireCount = TmpCount;
    }

    public void SetDischarge(bool TmpDischarge)
    {
        Discharge = TmpDischarge;
    }

    /// <summary>
    /// Deactivating drops any aim in progress through ResetController without firing.
    /// </summary>
    public void SetActive(bool TmpState)
    {
        IsActivated = TmpState;

        if (IsActivated == false)
        {
            ResetController();
        }
    }

    /// <summary>
    /// Shows or hides the gauge UI; FixedUpdate only charges the gauge while this is true.
    /// </summary>
    public void SetPowerShot(bool TmpIsAvailablePowerShot)
    {
        IsAvailablePowerShot = TmpIsAvailablePowerShot;

        if (IsAvailablePowerShot == true)
        {
            UI_PowerShot.SetActive(true);
        }
        else
        {
            UI_PowerShot.SetActive(false);
        }
    }

    /// <summary>
    /// Copies the SATI into a new object with Level raised by bonusLevel. The caller's object keeps
    /// its level, while damage and wave stats use the boosted one.
    /// </summary>
    public void Init_SATIAbilities(SATI TmpSATI, int bonusLevel)
    {
        //기본 설정
        SelectedSATIType.set(TmpSATI.Type.get());

        SATI TmpSATIAbilities = new SATI();

        TmpSATIAbilities.Type.set(TmpSATI.Type.get());
        TmpSATIAbilities.Level.set(TmpSATI.Level.get() + bonusLevel);
        TmpSATIAbilities.BaseSkillLevel.set(TmpSATI.BaseSkillLevel.get());
        TmpSATIAbilities.Skill0LockOutState.set(TmpSATI.Skill0LockOutState.get());
        TmpSATIAbilities.Skill1LockOutState.set(TmpSATI.Skill1LockOutState.get());

        DefaultDamage_SATI = TmpSATIAbilities.GetDamage();

        SetAbilities(TmpSATIAbilities.Level.get(), TmpSATIAbilities.BaseSkillLevel.get());
    }

    /// <summary>
    /// Order matters here: the type must already be set, the maximum size uses the level clamped to
    /// its table, and LoadSoundWave runs last.
    /// </summary>
    public void SetAbilities(int SATILevel, int BaseSkillLevel)
    {
        SelectedSATILevel.set(SATILevel);
        SelectedBaseSkillLevel.set(BaseSkillLevel);

        //사운드 웨이브에 관련된 것들
        SoundWaveDefaultSizeRate = CVSATI.SATI_SoundWaveDefaultSizeRate[SelectedSATIType.get()];

        int TmpSATILevel = SelectedSATILevel.get();
        // A level past the end of the table uses the last entry; with a 20-entry table, level 25
        // reads index 19. Types outside 0 to 5 leave SoundWaveMaxSize unchanged.
        switch (SelectedSATIType.get())
        {
            case (0): if (TmpSATILevel >= CVSATI.SATI_SoundWaveMaxSizeSATI0.Length) { TmpSATILevel = CVSATI.SATI_SoundWaveMaxSizeSATI0.Length - 1; } SoundWaveMaxSize = CVSATI.SATI_SoundWaveMaxSizeSATI0[TmpSATILevel]; break;
            case (1): if (TmpSATILevel >= CVSATI.SATI_SoundWaveMaxSizeSATI1.Length) { TmpSATILevel = CVSATI.SATI_SoundWaveMaxSizeSATI1.Length - 1; } SoundWaveMaxSize = CVSATI.SATI_SoundWaveMaxSizeSATI1[TmpSATILevel]; break;
            case (2): if (TmpSATILevel >= CVSATI.SATI_SoundWaveMaxSizeSATI2.Length) { TmpSATILevel = CVSATI.SATI_SoundWaveMaxSizeSATI2.Length - 1; } SoundWaveMaxSize = CVSATI.SATI_SoundWaveMaxSizeSATI2[TmpSATILevel]; break;
            case (3): if (TmpSATILevel >= CVSATI.SATI_SoundWaveMaxSizeSATI3.Length) { TmpSATILevel = CVSATI.SATI_SoundWaveMaxSizeSATI3.Length - 1; } SoundWaveMaxSize = CVSATI.SATI_SoundWaveMaxSizeSATI3[TmpSATILevel]; break;
            case (4): if (TmpSATILevel >= CVSATI.SATI_SoundWaveMaxSizeSATI4.Length) { TmpSATILevel = CVSATI.SATI_SoundWaveMaxSizeSATI4.Length - 1; } SoundWaveMaxSize = CVSATI.SATI_SoundWaveMaxSizeSATI4[TmpSATILevel]; break;
            case (5): if (TmpSATILevel >= CVSATI.SATI_SoundWaveMaxSizeSATI5.Length) { TmpSATILevel = CVSATI.SATI_SoundWaveMaxSizeSATI5.Length - 1; } SoundWaveMaxSize = CVSATI.SATI_SoundWaveMaxSizeSATI5[TmpSATILevel]; break;
        }

        // Speed and acceleration grow linearly with the unclamped level as base + upgrade × level;
        // for example 100 + 5 × 10 = 150.
        SoundWaveMovingSpeed = CVSATI.SATI_SoundWaveDefaultSpeed[SelectedSATIType.get()] + (CVSATI.SATI_SoundWaveDefaultSpeedUpgrade[SelectedSATIType.get()] * SATILevel);
        SoundWaveAcceleration = CVSATI.SATI_SoundWaveAcceleration[SelectedSATIType.get()] + (CVSATI.SATI_SoundWaveAccelerationUpgrade[SelectedSATIType.get()] * SATILevel);

        SATIController.instance.AppearSATI(SelectedSATIType.get());

        // Receives the level clamped to the size table.
        CreateSoundWaveParticle(SelectedSATIType.get(), TmpSATILevel);

        //Init GUI UI
        InitPowerShotUI();

        LoadSoundWave();
    }

    /// <summary>
    /// Replaces the cached wave particle objects, destroying the old ones first. The new ones are
    /// made at y 10000 and left inactive.
    /// </summary>
    public void CreateSoundWaveParticle(int satiType, int satiLevel)
    {
        // Levels are capped at 29, which gives five bands of six.
        if (satiLevel > 29) { satiLevel = 29; }

        if (Pf_SoundWaveDefault != null) { Destroy(Pf_SoundWaveDefault); }
        Pf_SoundWaveDefault = GetSoundWaveParticleDefault(satiType, satiLevel, 1);
        if (Pf_SoundWaveDefault != null) { Pf_SoundWaveDefault.SetActive(false); }

        if (Pf_SoundWaveRing != null) { Destroy(Pf_SoundWaveRing); }
        Pf_SoundWaveRing = GetSoundWaveParticleRing(satiLevel);
        if (Pf_SoundWaveRing != null) { Pf_SoundWaveRing.SetActive(false); }
    }

    public static GameObject GetSoundWaveParticleDefault(int satiType, int satiLevel, float lifetimeRate)
    {
        // The texture is chosen by position within a band of six, so level 13 uses texture 1.
        int numTexture = satiLevel % 6;
        float defaultLifetime = 0.3F;

        string s = "Prefabs/SoundWave/Default/" + satiType.ToString();

        // Spawns far above the screen. Every child particle system, active or not, gets the
        // texture and a 0.3-second lifetime.
        GameObject go = (GameObject)Instantiate(Resources.Load(s, typeof(GameObject)), new Vector3(0, 10000, 0), Quaternion.identity);
        Texture2D texture = (Texture2D)Resources.Load("Prefabs/SoundWave/Texture/" + satiType.ToString() + "/" + numTexture.ToString());

        ParticleSystem[] particles = go.GetComponentsInChildren<ParticleSystem>(true);

        foreach (ParticleSystem ps in particles)
        {
            ps.renderer.material.mainTexture = texture;
            ps.startLifetime = defaultLifetime;
        }

        return go;
    }

    public static GameObject GetSoundWaveParticleRing(int satiLevel)
    {
        GameObject result = null;
        // There is one ring per full band above the first: levels 0 to 5 return null, 6 to 11 use
        // ring 0, and 24 to 29 use ring 3.
        int numRing = (satiLevel / 6) - 1;

        if (numRing >= 0)
        {
            string s = "Prefabs/SoundWave/Ring/" + numRing.ToString();
            result = (GameObject)Instantiate(Resources.Load(s, typeof(GameObject)), new Vector3(0, 10000, 0), Quaternion.identity);
        }

        return result;
    }

    /// <summary>
    /// Each call adds on top of the earlier pet damage.
    /// </summary>
    public void AddPetDamage(float TmpDamage)
    {
        DefaultDamage_Pets += TmpDamage;
    }

    /// <summary>
    /// Adds SATI and pet base damage, then multiplies by 1 plus the apple rates summed over all
    /// pets. Example: 100 + 20 = 120, and apple rates of 0.1 and 0.15 give 120 × 1.25 = 150. Pets
    /// with Properties 1 add nothing.
    /// </summary>
    public float GetDefaultDamage()
    {
        float result = DefaultDamage_SATI + DefaultDamage_Pets;


        float bonusRateApple = 0;

        if (pets.Count > 0)
        {
            for (int i = 0; i < pets.Count; i++)
            {
                PetPlayAbilities TmpPet = pets[i];

                int Level = TmpPet.GetSkillLevel();

                switch (TmpPet.Properties)
                {
                    //사과
                    case (0):

                        bonusRateApple += FrequencyFunction.GetValueInArray(Level, CVPet.Rock_Normal_BonusDamageRate);
                        break;

                    //바나나
                    case (1):

                        break;
                }
            }
        }

        if (bonusRateApple > 0)
        {
            result = (1 + bonusRateApple) * result;
        }

        return result;
    }

    /// <summary>
    /// Sets every touch marker and dot to the frame for LevelFullPower. Each marker is switched on
    /// only for PlayAnim and then put back in its earlier active state, so hidden markers stay
    /// hidden; the dots are left active.
    /// </summary>
    public void SetGuideLineType()
    {
        bool tmpState = false;

        tmpState = PS_TouchFirstIn.gameObject.activeInHierarchy;
        PS_TouchFirstIn.gameObject.SetActive(true);
        PS_TouchFirstIn.PlayAnim(LevelFullPower);
        PS_TouchFirstIn.gameObject.SetActive(tmpState);

        tmpState = PS_TouchFirstOut.gameObject.activeInHierarchy;
        PS_TouchFirstOut.gameObject.SetActive(true);
        PS_TouchFirstOut.PlayAnim(LevelFullPower);
        PS_TouchFirstOut.gameObject.SetActive(tmpState);

        tmpState = PS_TouchSecondIn.gameObject.activeInHierarchy;
        PS_TouchSecondIn.gameObject.SetActive(true);
        PS_TouchSecondIn.PlayAnim(LevelFullPower);
        PS_TouchSecondIn.gameObject.SetActive(tmpState);

        tmpState = PS_TouchSecondOut.gameObject.activeInHierarchy;
        PS_TouchSecondOut.gameObject.SetActive(true);
        PS_TouchSecondOut.PlayAnim(LevelFullPower);
        PS_TouchSecondOut.gameObject.SetActive(tmpState);

        for (int i = 0; i < MaxCountOfDots; i++)
        {
            PS_DottedLine[i].gameObject.SetActive(true);
            PS_DottedLine[i].PlayAnim(LevelFullPower);
        }

    }

    /// <summary>
    /// Gives each dot a random rotation from 0 to 360 degrees; does nothing before Init creates the
    /// dots.
    /// </summary>
    public void SetGuideLineDot()
    {
        if (PS_DottedLine != null)
        {
            for (int i = 0; i < PS_DottedLine.Length; i++)
            {
                PS_DottedLine[i].transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360f));
            }
        }
    }

    /// <summary>
    /// Bombs are capped at 3 per session and revivals are not capped. All usage counters are
    /// cleared and the bomb label refreshed.
    /// </summary>
    public void SetItemCount(ItemType TmpStartingItemType, int TmpItemCount_Bomb, int TmpItemCount_Revival)
    {
        StartingItemType = TmpStartingItemType;

        if (TmpItemCount_Bomb > 3)
        {
            TmpItemCount_Bomb = 3;
        }

        ItemCount_Bomb.set(TmpItemCount_Bomb);
        ItemCount_Revival.set(TmpItemCount_Revival);

        ItemUsingCount_Bomb.set(0);
        ItemUsingCount_Revival.set(0);
        ItemUsingCount_Starting.set(0);

        RenewItemCount();
    }

    private void RenewItemCount()
    {
        int TmpCount = GetItemCount(ItemType.Bomb);
        Lbl_ItemCountBomb.Text = TmpCount.ToString();
    }

    /// <summary>
    /// Returns owned minus used for Bomb and Revival; any other type gives 0.
    /// </summary>
    public int GetItemCount(ItemType itemType)
    {
        int result = 0;

        switch (itemType)
        {
            case (ItemType.Bomb):

                result = ItemCount_Bomb.get() - ItemUsingCount_Bomb.get();

                break;

            case (ItemType.Revival):

                result = ItemCount_Revival.get() - ItemUsingCount_Revival.get();

                break;
        }

        return result;
    }

    /// <summary>
    /// Counts one use for the session, removes one from the saved inventory, then saves. Any other
    /// type changes no count but still saves and refreshes the label.
    /// </summary>
    public void ConsumeItem(ItemType itemType)
    {
        switch (itemType)
        {
            case (ItemType.Bomb):

                ItemUsingCount_Bomb.Add(1);
                GameData.items.BoomItemCount.Add(-1);

                break;

            case (ItemType.Revival):

                ItemUsingCount_Revival.Add(1);
                GameData.items.RevivalItemCount.Add(-1);

                break;
        }

        GameData.SaveGameData();

        RenewItemCount();
    }

    /// <summary>
    /// Applies the starting item's bonus once, then sets the type to None so later calls do
    /// nothing. Types without a case are still cleared and counted.
    /// </summary>
    public void ConsumeStartingItem()
    {
        if (StartingItemType != ItemType.None)
        {
            switch (StartingItemType)
            {
                case (ItemType.GoldBoost_Normal):
                
                    Spawner_Enemies.instance.AddBonusGoldRate(1);

                    break;

                case (ItemType.GoldBoost_Special):

                    Spawner_Enemies.instance.AddBonusGoldRate(4);

                    break;

                case (ItemType.SpecialSkillCoolTime_Normal):

                    AddDecreasingRatePowerShotTime(0.15f);

                    break;

                case (ItemType.SpecialSkillCoolTime_Special):

                    AddDecreasingRatePowerShotTime(0.5f);

                    break;

                case (ItemType.SATIDamageUp_Normal):

                    AddBonusRateOfDamage(0.5f);

                    break;

                
                case (ItemType.SATIDamageUp_Special):

                    AddBonusRateOfDamage(1f);

                    break;

                case (ItemType.DecreaseFullChargingTime_Normal):

                    AddDeceasingRateOfFullPowerTime(0.3f);

                    break;

                case (ItemType.DecreaseFullChargingTime_Special):

                    AddDeceasingRateOfFullPowerTime(0.5f);

                    break;

            }

            StartingItemType = ItemType.None;
            ItemUsingCount_Starting.Add(1);
        }
    }

    /// <summary>
    /// Works only during Play with at least one bomb left and no bomb run active; the item is
    /// consumed before the coroutine starts.
    /// </summary>
    private void Click_BtnItemBomb()
    {
        if (GameManager.gameState != GameState.Play)
        { return; }

        if (GetItemCount(ItemType.Bomb) > 0)
        {
            if (OnItemBomb)
            {
                return;
            }

            ConsumeItem(ItemType.Bomb);

            StartCoroutine(ItemBombInCoroutine());
        }
        else
        {

        }
    }

    private IEnumerator ItemBombInCoroutine()
    {
        // Keeps the earth invincible and all enemies stunned while it spawns Item_Bomb_Count bombs
        // on alternating screen edges, climbing from the minimum to the maximum height fraction.
        OnItemBomb = true;

        Mng_Earth.instance.SetInvincible(true);
        Mng_Effect.instance.AllStun(2, true);

        if (CVLevel.Item_Bomb_Count > 0)
        {
            int ComboIndex = Mng_Score.instance.GetComboIndex();

            // Heights are screen fractions shifted to centred coordinates. With min 0.2, max 0.8,
            // 3 bombs and height 1000, the first height is −300 and the step is 200, giving −300,
            // −100 and 100.
            float SpawnHeight = (CVLevel.Item_Bomb_MinSpawnHeight - 0.5f) * Screen.height;
            float SpawnInterval = (CVLevel.Item_Bomb_MaxSpawnHeight - CVLevel.Item_Bomb_MinSpawnHeight) / CVLevel.Item_Bomb_Count * Screen.height;

            int Direction = 1; //-1 : 오른쪽 -> 왼쪽,  1 : 왼쪽 -> 오른쪽

            // The first side is random, and the side flips for each later bomb.
            if(Random.Range(0f, 1f) < 0.5f)
            {
                Direction = -1;
            }

            for (int i = 0; i < CVLevel.Item_Bomb_Count; i++)
            {
                // x is plus or minus 0.6 screen width, just past the screen edge at 0.5.
                Vector3 SpawnPos = new Vector3(Screen.width * 0.5f * 1.2f, SpawnHeight, 0);
                SpawnPos.x *= Direction;

                SpawnHeight += SpawnInterval;
                Direction *= -1;

                Item_Bomb itemBomb = Mng_Effect.instance.GetPooledItemBomb();

                itemBomb.OnActive();
                itemBomb.transform.position = SpawnPos;

                itemBomb.Init(ComboIndex);

                // Also waits after the last bomb before invincibility ends.
                yield return new WaitForSeconds(CVLevel.Item_Bomb_TimeInterval);
            }
        }

        Mng_Earth.instance.SetInvincible(false);

        OnItemBomb = false;
    }

    /*
     * 
     * 여러개의 사운드웨이브 파티클 프리팹을 미리 준비해두고 배 레벨에 따라서 데이터를
     * 받아서 바꿔주고 터치 포인팅에 따라서 가이드 레벨을 설정해준뒤 날려보내고 가이드 레벨 초기화
     * 
     * */

    //발사~!

    private void FixedUpdate()
    {
        // Nothing runs outside Play, while discharged, with no shots left (FireCount 0), before
        // the SATI appears, or during a power shot.
        if (GameManager.gameState != GameState.Play || Discharge == true || FireCount == 0 || SATIController.instance.AppearedSATI == false || OnPowerShot)
        { return; }

        if (IsActivated == true)
        {
            if (IsAvailablePowerShot == true)
            {
                if (PowerShotState < 3) //0: 없음, 1: 첫번째, 2: 두번째, 3: 세번째,
                {
                    RenewPrgPowerShot();

                    // The gauge fills at PowerShotChargingSpeed per second. When it reaches
                    // PowerShotTime the state steps up and the gauge restarts, except at state 3
                    // where it stays full; RenewColorPrgPowerShot then sets the next segment time.
                    if (PowerShotDeltaTime < PowerShotTime)
                    {
                        PowerShotDeltaTime += Time.deltaTime * CVSATI.PowerShotChargingSpeed;
                    }
                    else
                    {
                        PowerShotState += 1;

                        if (PowerShotState < 3)
                        { PowerShotDeltaTime = 0; }

                        RenewColorPrgPowerShot();
                    }
                }

                if (PS_EffectCirclePowerShot.gameObject.activeInHierarchy)
                {
                    // Pulses the circle and label between scale 1 and 1.15.
                    PS_EffectCirclePowerShot.transform.localScale = Vector3.one * (1 + Mathf.PingPong(Time.time, 0.15f));
                    Lbl_Shake.transform.localScale = Vector3.one * (1 + Mathf.PingPong(Time.time * 0.5f, 0.15f));
                }

                CheckPowerUpState();
            }

            // Input updates the path before the guide is drawn below.
            GetTwoFingerInput();

            // Only runs while aiming, that is after a press has shown the guide.
            if (DottedLineParent.activeInHierarchy)
            {
                // Faces the SATI toward the bend point's side: a negative x flips it 180 degrees
                // around y.
                if (Path.Spline.m_points[1].m_point.x < 0)
                {
                    SATIController.instance.skeletonSATI.transform.localEulerAngles = new Vector3(0, 180, 0);
                }
                else
                {
                    SATIController.instance.skeletonSATI.transform.localEulerAngles = Vector3.zero;
                }


                // Level 1 comes at GetSecondPowerTime and level 2 at GetFullPowerTime. With first
                // and second times of 1 s and a 0.3 cut, that is 0.7 s and 1.4 s. Each step
                // refreshes the sprite frames and plays a sound.
                if (LevelFullPower < MaxLevelFullPower)
                {
                    TouchTime += Time.deltaTime;

                    if (LevelFullPower == 0)
                    {
                        if (TouchTime >= GetSecondPowerTime())
                        {
                            LevelFullPower = 1;

                            SetGuideLineType();
                            Mng_Audios.instance.OneShotAudio("Sounds/40_Play/WaveSound/PowerUp0", false);
                        }
                    }
                    else if (LevelFullPower == 1)
                    {
                        if (TouchTime >= GetFullPowerTime())
                        {
                            LevelFullPower = 2;

                            SetGuideLineType();
                            Mng_Audios.instance.OneShotAudio("Sounds/40_Play/WaveSound/PowerUp1", false);
                        }
                    }
                }

                // The 0..1 charge fraction used for wave size, ball size and the wave's values;
                // 0.7 s out of 1.4 s gives 0.5.
                TouchRate = TouchTime / GetFullPowerTime();

                if (TouchRate > 1) { TouchRate = 1; }

                DrawDottedLine();
                RegulateAudioPitch();
            }
        }
    }

    /// <summary>
    /// Returns false for every position, so each IsTouchedUI check in GetTwoFingerInput passes.
    /// </summary>
    private bool IsTouchedUI(Vector3 TmpPos)
    {


        return false;
    }

    /// <summary>
    /// Maps the aiming finger to an on-screen image position: image start + (finger − finger start)
    /// × SensitivityOfFinger, clamped to the screen. The first call after a reset records both
    /// start points.
    /// </summary>
    private Vector3 GetFirstFingerImage_Pos(int touchCount)
    {
        Touch FirstTouch = Input.GetTouch(0);

        // A lone touch with fingerId 1 sets ReservedFingerDirection, so two-touch frames then read
        // the aim from index 1. A lone fingerId 0 clears it.
        if(touchCount == 1)
        {
            if (ReservedFingerDirection == false)
            {
                if (FirstTouch.fingerId == 1)
                {
                    ReservedFingerDirection = true;
                }
            }
            else
            {
                if (FirstTouch.fingerId == 0)
                {
                    ReservedFingerDirection = false;
                }
            }
        }

        Vector3 TmpVector;

        if (touchCount == 1 || ReservedFingerDirection == false)
        {
            TmpVector = Camera.main.ScreenToWorldPoint(FirstTouch.position);
        }
        else
        {
            Touch SecondTouch = Input.GetTouch(1);
            TmpVector = Camera.main.ScreenToWorldPoint(SecondTouch.position);
        }

        // First call after ResetController: records the raw start and chooses where the image
        // starts.
        if (OnInitFirstFinger)
        {
            FirstFinger_StartingPos = TmpVector;

            // The minimap stretches the bottom strip over the full height. With height 1000, a
            // touch at y −400 gives (−400 + 500) / 400 = 0.25 and an image y of (0.25 − 0.5) ×
            // 1000 = −250; the strip top at y −100 maps to 500.
            if (UsingMiniMap)
            {
                FirstFingerImage_StartingPos.x = TmpVector.x;

                float TmpMiniMapHeight = Screen.height * SensitivityOfMinimap;
                float TmpMiniMapY = (TmpVector.y + (Screen.height * 0.5f)) / TmpMiniMapHeight;

                FirstFingerImage_StartingPos.y = (TmpMiniMapY - 0.5f) * Screen.height;
            }
            else
            {
                // Either a fixed start a quarter width out on the touched side and 0.2 height
                // above centre, or a continuation from the marker's last position.
                if (UsingFixedPos)
                {
                    if (TmpVector.x > 0)
                    {
                        FirstFingerImage_StartingPos = new Vector3(Screen.width * 0.25f, Screen.height * 0.2f, 0);
                    }
                    else 
                    {
                        FirstFingerImage_StartingPos = new Vector3(Screen.width * -0.25f, Screen.height * 0.2f, 0);
                    }
                }
                else
                {
                    FirstFingerImage_StartingPos = PS_TouchFirstIn.transform.position;
                }
            }

            // Records whether the press began below the top edge; only one entry is added per
            // press.
            if (FirstFingerImage_StartingPos.y >= Screen.height * 0.5f)
            {
                TouchInControlArea.Add(false);
            }
            else
            {
                TouchInControlArea.Add(true);
            }

            OnInitFirstFinger = false;
        }
        else
        {
            // Later frames scale the raw y by ScreenYRate; the start frame does not.
            TmpVector.y *= ScreenYRate;
        }

        // Example: with sensitivity 3, a finger 20 units right of its start puts the image 60
        // units right of the image start.
        Vector3 Result = FirstFingerImage_StartingPos + ((TmpVector - FirstFinger_StartingPos) * SensitivityOfFinger);

        bool TmpOutScreen = false;

        if (Result.y > ScreenHalfHeight)
        {
            Result.y = ScreenHalfHeight;
            TmpOutScreen = true;
        }
        else if (Result.y < -(ScreenHalfHeight))
        {
            Result.y = -(ScreenHalfHeight);
            TmpOutScreen = true;
        }

        if (Result.x < -(ScreenHalfWidth))
        {
            Result.x = -(ScreenHalfWidth);
            TmpOutScreen = true;
        }
        else if (Result.x > ScreenHalfWidth)
        {
            Result.x = ScreenHalfWidth;
            TmpOutScreen = true;
        }

        // After clamping, both starts move to the clamped point, so moving back inward moves the
        // image at once instead of first undoing the overshoot.
        if (TmpOutScreen)
        {
            FirstFinger_StartingPos = TmpVector;
            FirstFingerImage_StartingPos = Result;
        }

        return Result;
    }

    /// <summary>
    /// Same mapping for the second finger, using the touch the aiming finger does not use; it is
    /// called only with two touches present. Without minimap or fixed position, the image starts at
    /// the midpoint of path points 0 and 2.
    /// </summary>
    private Vector3 GetSecondFingerImage_Pos()
    {
        Vector3 TmpVector;

        if (ReservedFingerDirection)
        {
            Touch FirstTouch = Input.GetTouch(0);
            TmpVector = Camera.main.ScreenToWorldPoint(FirstTouch.position);
        }
        else
        {
            Touch SecondTouch = Input.GetTouch(1);
            TmpVector = Camera.main.ScreenToWorldPoint(SecondTouch.position);
        }

        if (OnInitSecondFinger)
        {
            SecondFinger_StartingPos = TmpVector;

            if (UsingMiniMap)
            {
                SecondFingerImage_StartingPos.x = TmpVector.x;

                float TmpMiniMapHeight = Screen.height * SensitivityOfMinimap;
                float TmpMiniMapY = (TmpVector.y + (Screen.height * 0.5f)) / TmpMiniMapHeight;

                SecondFingerImage_StartingPos.y = (TmpMiniMapY - 0.5f) * Screen.height;
            }
            else
            {
                if (UsingFixedPos)
                {
                    if (TmpVector.x > 0)
                    {
                        SecondFingerImage_StartingPos = new Vector3(Screen.width * 0.25f, Screen.height * 0.2f, 0);
                    }
                    else
                    {
                        SecondFingerImage_StartingPos = new Vector3(Screen.width * -0.25f, Screen.height * 0.2f, 0);
                    }
                }
                else
                {
                    SecondFingerImage_StartingPos = (Path.Spline.m_points[0].m_point + Path.Spline.m_points[2].m_point) * 0.5f;
                }
            }

            OnInitSecondFinger = false;
        }
        else
        {
            TmpVector.y *= ScreenYRate;
        }

        Vector3 Result = SecondFingerImage_StartingPos + ((TmpVector - SecondFinger_StartingPos) * SensitivityOfFinger);

        bool TmpOutScreen = false;

        if (Result.y > ScreenHalfHeight)
        {
            Result.y = ScreenHalfHeight;
            TmpOutScreen = true;
        }
        else if (Result.y < -(ScreenHalfHeight))
        {
            Result.y = -(ScreenHalfHeight);
            TmpOutScreen = true;
        }

        if (Result.x < -(ScreenHalfWidth))
        {
            Result.x = -(ScreenHalfWidth);
            TmpOutScreen = true;
        }
        else if(Result.x > ScreenHalfWidth)
        {
            Result.x = ScreenHalfWidth;
            TmpOutScreen = true;
        }

        if (TmpOutScreen)
        {
            SecondFinger_StartingPos = TmpVector;
            SecondFingerImage_StartingPos = Result;
        }

        return Result;
    }

    /// <summary>
    /// Turns changes in touch count into aiming and firing. Any drop in count fires, including two
    /// fingers down to one. One finger sets the end point with the bend at the midpoint, two
    /// fingers set both, and a pointer over UI skips the step.
    /// </summary>
    private void GetTwoFingerInput()
    {
        if (UIManager.instance.DidAnyPointerHitUI())
        {
            return;
        }

        int nTouchCount = Input.touchCount;

        // After a reset, input is accepted at once if no finger is down. A finger still held must
        // first stay down for 0.2 s of accumulated steps before a new aim can start.
        if (ReadyToFire == false)
        {

            if (nTouchCount == 0)
            {
                ReservedFingerDirection = false;
                ReadyToFire = true;
            }
            else
            {
                DeltaTimeReadyToFire += Time.deltaTime;

                if (DeltaTimeReadyToFire >= 0.2f)
                {
                    ReadyToFire = true;
                }
                else
                {
                    return;
                }
            }
        }

        // The path fired is the one built on the previous step; finger positions from this step
        // are not applied.
        if (nTouchCount < LastTouchCount) // 손가락을 떼었다!
        {
            Fire(Path);
        }
        else
        {
            if (nTouchCount > 0)    // 손가락이 눌러져 있는 경우!
            {
                //현재 터치 갯수에 따라 에임 위치를 정한다.
                Path.Spline.m_points[0].m_point = SATIController.instance.skeletonSATI.GetSoundBallPos();
                // The launch point follows the sound ball in the SATI's skeleton, flattened to z
                // 0.
                Path.Spline.m_points[0].m_point.z = 0;
                
                Vector3 TmpFingerPos = GetFirstFingerImage_Pos(nTouchCount);
                TmpFingerPos.z = 0;

                if (IsTouchedUI(TmpFingerPos) == false)
                {
                    PS_TouchFirstIn.transform.position = TmpFingerPos;
                    PS_TouchFirstOut.transform.position = TmpFingerPos;

                    //양손드는 상황에서
                    if (UsingChangeDirection)
                    {
                        // With direction change on, one finger sets the end point, and with two
                        // fingers the first sets the bend. With it off, the first finger is always
                        // the end and the second the bend.
                        if (nTouchCount <= 1)
                        {
                            Path.Spline.m_points[2].m_point = TmpFingerPos;
                        }
                        else
                        {
                            Path.Spline.m_points[1].m_point = TmpFingerPos;
                        }
                    }
                    else
                    {
                        Path.Spline.m_points[2].m_point = TmpFingerPos;
                    }
                }


                if (LastTouchCount == 0) //손가락을 새롭게 눌렀을떄
                {
                    // A new press restarts charging, shows only the first marker pair, draws the
                    // guide, starts the charge sounds if sound is on and spawns a fresh sound
                    // ball.
                    TouchTime = 0;

                    PS_TouchFirstIn.gameObject.SetActive(true);
                    PS_TouchFirstOut.gameObject.SetActive(true);
                    PS_TouchSecondIn.gameObject.SetActive(false);
                    PS_TouchSecondOut.gameObject.SetActive(false);

                    DottedLineParent.SetActive(true);
                    DrawDottedLine();

                    if (Setting.isSound)
                    {
                        //사운드
                        AS_SoundBallOnce.Play();
                        AS_SoundBallLoop.Play();
                    }

                    //움직이게 하고.
                    SATIController.instance.PlayAnim_AttackReady();

                    CreateSoundBall();
                }

                //Finger1만.
                if (nTouchCount == 1)
                {
                    if (IsTouchedUI(TmpFingerPos) == false)
                    {
                        // One finger gives a straight path because the bend sits at the midpoint
                        // of launch and finger. Build recomputes the spline, whose Length
                        // DrawDottedLine and Fire read.
                        Vector3 CenterPoint = (Path.Spline.m_points[0].m_point + TmpFingerPos) * 0.5f;
                        Path.Spline.m_points[1].m_point = CenterPoint;

                        Path.Spline.Build();
                    }

                    LastTouchCount = 1;
                }
                else if (nTouchCount == 2) //두손가락 컨트롤의 경우..
                {
                    Vector3 TmpSecondFingerLoc = GetSecondFingerImage_Pos();
                    TmpSecondFingerLoc.z = 0;

                    if (IsTouchedUI(TmpSecondFingerLoc) == false)
                    {
                        // The second markers appear on the first two-finger step.
                        if (LastTouchCount < 2)
                        {
                            PS_TouchSecondIn.gameObject.SetActive(true);
                            PS_TouchSecondOut.gameObject.SetActive(true);
                        }

                        if (UsingChangeDirection)
                        {
                            Path.Spline.m_points[2].m_point = TmpSecondFingerLoc;
                        }
                        else
                        {
                            Path.Spline.m_points[1].m_point = TmpSecondFingerLoc;
                        }

                        PS_TouchSecondIn.transform.position = TmpSecondFingerLoc;
                        PS_TouchSecondOut.transform.position = TmpSecondFingerLoc;

                        Path.Spline.Build();
                    }

                    LastTouchCount = 2;
                }
            }
            else // 손가락을 전부 떼었을때 (처음일떄)
            {
                if (LastTouchCount != 0)
                {
                    ResetController();
                }
            }
        }
    }

    /// <summary>
    /// Keeps one ball: the previous one is destroyed, and the new one sits one unit toward the
    /// camera from the launch point.
    /// </summary>
    public void CreateSoundBall()
    {
        if (Tf_SoundBall != null)
        {
            Destroy(Tf_SoundBall.gameObject);
        }

        Tf_SoundBall = ((GameObject)Instantiate(Pf_SoundBall, Path.Spline.m_points[0].m_point - Vector3.forward, Quaternion.identity)).transform;
    }

    /// <summary>
    /// Clears all power-ups on death. Running power-up timers still call PowerUpEnd later, which
    /// floors the count at 0.
    /// </summary>
    public void DieSATI()
    {
        PowerUpCount = 0;
    }

    /// <summary>
    /// Returns to idle: clears touch bookkeeping and charge, rearms start capture for both fingers,
    /// resets sprite frames, destroys the ball, hides markers and dots, stops the sounds and plays
    /// the idle animation. The path points are left as they were.
    /// </summary>
    public void ResetController()
    {
        LastTouchCount = 0; //마지막 터치의 수를 0으로 돌렸으니 기본사항 (손가락을 안눌려져 있다)
        ReadyToFire = false;
        DeltaTimeReadyToFire = 0;

        TouchTime = 0;
        TouchRate = 0;

        OnInitFirstFinger = true;
        OnInitSecondFinger = true;

        // The level is cleared before SetGuideLineType so frames return to 0; that call activates
        // the dots, and the loop below hides them again.
        LevelFullPower = 0;
        SetGuideLineType();

        if (Tf_SoundBall != null)
        {
            Destroy(Tf_SoundBall.gameObject);
        }

        PS_TouchFirstIn.gameObject.SetActive(false);
        PS_TouchFirstOut.gameObject.SetActive(false);
        PS_TouchSecondIn.gameObject.SetActive(false);
        PS_TouchSecondOut.gameObject.SetActive(false);

        if (PS_DottedLine != null)
        {
            for (int i = 0; i < MaxCountOfDots; i++)
            {
                PS_DottedLine[i].transform.position = HidePosDots;
                PS_DottedLine[i].PlayAnim(0);
                PS_DottedLine[i].gameObject.SetActive(false);
            }
        }

        DottedLineParent.SetActive(false);

        //가이드선 배경 상상
        SetGuideLineDot();
        // With TouchTime now 0, the power-up state depends only on power-ups and fever.
        CheckPowerUpState();

        AS_SoundBallOnce.Stop();
        AS_SoundBallLoop.Stop();
        AS_SoundBallLoop.pitch = 1;

        // Skipped when the game is over or no SATIController exists.
        if (GameManager.gameState != GameState.GameOver && SATIController.instance != null)
        {
            SATIController.instance.PlayAnim_Idle();
        }
    }

    public void AddBonusRateOfDamage(float TmpBonusRateDamage)
    {
        BonusRateDamage += TmpBonusRateDamage;
    }

    /// <summary>
    /// Launches one sound wave along TmpPath with the current charge, then resets the controller.
    /// The muzzle effect reads the path again after the reset, which works because the reset leaves
    /// the points unchanged.
    /// </summary>
    public void Fire(BezierSplineComponent TmpPath)
    {
        // 통계자료
        Mng_Score.instance.records.CountFire++;
        if (IsPowerUpState)
        {
            Mng_Score.instance.records.CountFireFullPower++;
            TouchTime = GetFullPowerTime();

            ShakeCamera TmpShakeCamera = FindObjectOfType(typeof(ShakeCamera)) as ShakeCamera;

            if (TmpShakeCamera != null)
            {
                TmpShakeCamera.SetOption(4, 20);
                TmpShakeCamera.StartShake(0.75f);
            }
        }

        // Size is interpolated by TouchRate: default 1, max 2 and rate 0.5 give 1.5.
        float SoundWaveSizeRate = SoundWaveDefaultSizeRate + ((SoundWaveMaxSize - SoundWaveDefaultSizeRate) * TouchRate);

        if (OnSetAbilitySoundWave)
        {
            if (LevelFullPower >= 2)
            {
                if (SelectedSATIType.get() == 2)
                {
                    SoundWaveSizeRate *= CVPet.Set_SATI2_C_SizeRate;
                }
            }
        }

        //파라미터
        float Damage = GetDefaultDamage();

        // Damage is GetDefaultDamage times the multiplier for the charge level, then times (1 +
        // BonusRateDamage) when that is positive. Only full charge can spawn the bonus missiles.
        if (LevelFullPower == 0)
        {
            Damage *= CVSATI.SATI_FullPowerBonusDamageRate_Default;
        }
        else if (LevelFullPower == 1)
        {
            Damage *= CVSATI.SATI_FullPowerBonusDamageRate_First;
        }
        else if (LevelFullPower == 2)
        {
            Damage *= CVSATI.SATI_FullPowerBonusDamageRate_Second;

            //SoundMissile
            if (ShotHeartRate > 0 && Random.Range(0f, 1f) <= ShotHeartRate)
            {
                // Spawned at the launch point and given a point 0.2 screen height above centre.
                PetMissileParent TmpMissile = (PetMissileParent)Instantiate(Resources.Load("Prefabs/40_Play/PetMissile/SoundMissile/HeartMissile", typeof(PetMissileParent)), TmpPath.Spline.m_points[0].m_point, Quaternion.identity);

                if (TmpMissile != null)
                {
                    TmpMissile.Init(new Vector3(0, Screen.height * 0.2f, 0), 0, 0, false);
                }
            }

            if (ShotFestivalRate > 0 && Random.Range(0f, 1f) <= ShotFestivalRate)
            {
                PetMissileParent TmpMissile = (PetMissileParent)Instantiate(Resources.Load("Prefabs/40_Play/PetMissile/SoundMissile/FestivalMissile", typeof(PetMissileParent)), TmpPath.Spline.m_points[0].m_point, Quaternion.identity);

                if (TmpMissile != null)
                {
                    TmpMissile.Init(new Vector3(0, Screen.height * 0.2f, 0), 0, 0, false);
                }
            }
        }

        if (BonusRateDamage > 0)
        {
            Damage = ((1 + BonusRateDamage) * Damage);
        }

        SoundWaveController Tf_SoundWave_target = (SoundWaveController)Instantiate(Pf_SoundWave, TmpPath.Spline.m_points[0].m_point, Quaternion.identity);

        Tf_SoundWave_target.SetValue(TmpPath.Spline.m_points[0].m_point,
            TmpPath.Spline.m_points[1].m_point,
            TmpPath.Spline.m_points[2].m_point,
            TmpPath.Spline.Length,
            Damage, SoundWaveMovingSpeed, SoundWaveAcceleration, TouchRate);


        Tf_SoundWave_target.CreateParticle(SelectedSATIType.get(), SelectedSATILevel.get(), SoundWaveSizeRate);

        // Updates the statistics: summed guide length, shot distance truncated to an integer, and
        // one limited-shot count.
        Mng_Score.instance.records.AvgGuideLineLength += TmpPath.Spline.Length;
        Mng_HiddenMissions.instance.IncreaseValue(HiddenMissionType.ShotDistance, (int)TmpPath.Spline.Length);
        Mng_HiddenMissions.instance.IncreaseValue(HiddenMissionType.LimitShot, 1);

        //마무리 작업.
        ResetController();

        GameObject Tf_Particle = (GameObject)Instantiate(Pt_Fire, TmpPath.Spline.m_points[0].m_point, Quaternion.identity);
        Mng_Effect.instance.LookAtTarget(Tf_Particle.transform, TmpPath.Spline.m_points[1].m_point);

        SATIController.instance.PlayAnim_Fire();

        string TmpSoundPath = "Sounds/40_Play/WaveSound/Shot" + SelectedSATIType.get().ToString() + "_" + Random.Range(0,3);
        Mng_Audios.instance.OneShotAudio(TmpSoundPath, false);


        // In limited mode a positive count drops by one and is displayed. At 3 or fewer the alarm
        // plays faster as shots run out (3 → 0.2, 2 → 0.25, 1 → 0.3 time scale; other values get
        // 0, so it holds still), and counts 0 to 3 also show a text.
        if (Mng_Wave.playType == PlayType.LimitedChance)
        {
            if (FireCount > 0)
            {
                FireCount--;
            }

            Mng_Score.instance.SetOptionValue(FireCount.ToString());

            if (FireCount <= 3)
            {
                animLimitShot.gameObject.SetActive(true);
                animLimitShot.state.ClearTracks();

                float TmpTimeScale = 0;

                switch (FireCount)
                {
                    case (3):

                        TmpTimeScale = 0.2f;

                        break;

                    case (2):

                        TmpTimeScale = 0.25f;

                        break;

                    case (1):

                        TmpTimeScale = 0.3f;

                        break;
                }

                animLimitShot.state.TimeScale = TmpTimeScale;
                animLimitShot.state.SetAnimation(0, "shot_limit_alram_appear", true);
            }
            else
            {
                animLimitShot.gameObject.SetActive(false);
            }

            //횟수 제한

            if ((0 <= FireCount) && (FireCount < 4))
            {
                Text_LimitShot TmpText = (Text_LimitShot)Instantiate(Resources.Load("Prefabs/40_Play/Text/Text_LimitShot", typeof(Text_LimitShot)), new Vector3(0, Screen.height * 0.6f, 10), Quaternion.identity);

                if (TmpText != null)
                {
                    TmpText.Init(FireCount);
                }
            }
        }
    }

    /// <summary>
    /// Places dots along the path from its start with shrinking gaps and hides those past the
    /// spline's end, then sizes the markers and jitters the ball. Dot size and jitter radius grow
    /// with LevelFullPower.
    /// </summary>
    public void DrawDottedLine()
    {
        Path_Iterator.SetOffset(0);

        TouchSize = 1;

        if (LevelFullPower == 0)
        {
            // Dots pulse between 0.3 and 0.7 at level 0 and between 0.5 and 0.9 at level 1, and
            // level 2 holds at 1. The jitter radius is 2, 4 or 6, all scaled by ScreenRate.
            DotSize = Vector3.one * (0.3f + Mathf.PingPong(Time.time * 20, 1) * (SensitivityOfMinimap));
            radius = 2;
        }
        else if (LevelFullPower == 1)
        {
            DotSize = Vector3.one * (0.5f + Mathf.PingPong(Time.time * 20, 1) * (SensitivityOfMinimap));
            radius = 4;
        }
        else
        {
            DotSize = Vector3.one;
            radius = 6;
        }

        DotSize *= Mng_Resolution.ScreenRate;
        radius *= Mng_Resolution.ScreenRate;

        // Markers pulse between 0.8 and 1.0.
        float SizeRandom = Mathf.PingPong(Time.time * 2, 0.2f);
        PS_TouchFirstIn.transform.localScale = Vector3.one * (0.8f + SizeRandom) * TouchSize;
        PS_TouchSecondIn.transform.localScale = PS_TouchFirstIn.transform.localScale;

        float TmpAccumulatedPathLength = 0f;

        for (int i = 0; i < MaxCountOfDots; i++)
        {

            // The gap before dot i is (Interval − Interval × i / MaxCountOfDots) × ScreenRate.
            // Interval 40 with 10 dots gives gaps of 40, 36, 32 and so on, so dots sit at 40, 76,
            // 108 and onward.
            TmpDotLineLength = (IntervalOfDottedLine - DotLineDecreasingInterval * i) * Mng_Resolution.ScreenRate;
            TmpAccumulatedPathLength += TmpDotLineLength;

            Path_Iterator.Iterate(TmpDotLineLength);

            // A dot whose running distance reaches the spline length is parked and hidden. With a
            // positive interval, every later dot is hidden too, since the sum only grows.
            if (TmpAccumulatedPathLength < Path.Spline.Length)
            {
                if (PS_DottedLine[i].gameObject.activeInHierarchy == false)
                {
                    PS_DottedLine[i].gameObject.SetActive(true);
                }

                PS_DottedLine[i].transform.position = Path_Iterator.GetPosition();
                PS_DottedLine[i].transform.localScale = DotSize;
            }
            else
            {
                PS_DottedLine[i].transform.position = HidePosDots;//가이드 선 DOT의 위치를 화면 밖으로 잡고
                PS_DottedLine[i].gameObject.SetActive(false);
            }
        }

        // 이미지 위치 잡기. 언제나 가이드 처음 잡아주기위함
        ShakeSoundBall(Path.Spline.m_points[0].m_point, IsPowerUpState, TouchRate, radius);
    }

    /// <summary>
    /// Recentres the ball at SpawnPos on each call and adds a fresh random offset up to TmpRadius
    /// on x and y, so the jitter does not drift. Scale runs from SoundBall_DefaultSize to
    /// SoundBall_MaxSize with the charge, times 1.5 when powered up.
    /// </summary>
    public void ShakeSoundBall(Vector3 SpawnPos, bool IsFullPower, float TmpTouchRate, float TmpRadius)
    {
        if (Tf_SoundBall != null)
        {
            Tf_SoundBall.position = SpawnPos - Vector3.forward;

            Tf_SoundBall.localScale = Vector3.one * (CVLevel.SoundBall_DefaultSize + (TmpTouchRate * (CVLevel.SoundBall_MaxSize - CVLevel.SoundBall_DefaultSize))) * Mng_Resolution.ScreenRate;

            if (IsFullPower)
            {
                Tf_SoundBall.localScale *= 1.5f;
            }

            // Jitters once the accumulated time passes 0.003 s, so any step longer than that
            // jitters on every call.
            if ((startTime += Time.deltaTime) > 0.003f)
            {
                startTime = 0;
                Tf_SoundBall.position += new Vector3(Random.Range(-(TmpRadius), TmpRadius), Random.Range(-(TmpRadius), TmpRadius), 0);
            }
        }
    }

    /// <summary>
    /// Repeats ShakeSoundBall each fixed step until the ball is gone.
    /// </summary>
    private IEnumerator ShakeSoundBallInCoroutine(Vector3 SpawnPos)
    {
        while (true)
        {
            if (Tf_SoundBall != null)
            {
                ShakeSoundBall(SpawnPos, false, TouchRate, radius);
            }
            else
            {
                break;
            }

            yield return new WaitForFixedUpdate();
        }
    }

    private void RegulateAudioPitch()
    {
        // Pitch rises from 1 with path length; a path half of MaxLength gives 1.5.
        AS_SoundBallLoop.pitch = 1 + (Path.Spline.Length / MaxLength);
    }

    //Power Shot ==============================================

    private void InitPowerShotUI()
    {
        // The gauge icon frame follows the SATI type. The color refresh comes first so
        // PowerShotTime is set before the bar fraction is computed.
        PS_PowerShot.PlayAnim(SelectedSATIType.get());

        RenewColorPrgPowerShot();
        RenewPrgPowerShot();
    }

    /// <summary>
    /// Adds gauge progress directly; the state steps up at the next FixedUpdate check once the
    /// value reaches PowerShotTime.
    /// </summary>
    public void AddPowerShotDeltaTime(float TmpValue)
    {
        PowerShotDeltaTime += TmpValue;
    }

    public void RenewPrgPowerShot()
    {
        // Every bar gets the same fraction and only the active one is visible; 4 of 8 seconds
        // gives 0.5.
        float Rate = PowerShotDeltaTime / PowerShotTime;

        for (int i = 0; i < Prg_PowerShot.Length; i++)
        {
            Prg_PowerShot[i].Value = Rate;
        }
    }

    /// <summary>
    /// Maps gauge state to the visible bar and effect color: 0 shows bar 0 with no effect, 1 shows
    /// bar 1 with color 0, 2 shows bar 2 with color 1, and 3 (full) shows bar 2 with color 2. Below
    /// state 3 it also sets the segment time.
    /// </summary>
    public void RenewColorPrgPowerShot()
    {
        int ProgressIndex = 0;
        int EffectColor = -1;

        if (PowerShotState < 3)
        {
            if (PowerShotState == 0)
            {
                ProgressIndex = 0;
                EffectColor = -1;
            }
            else if (PowerShotState == 1)
            {
                ProgressIndex = 1;
                EffectColor = 0;
            }
            else
            { 
                ProgressIndex = 2;
                EffectColor = 1;
            }

            // Segment time is the table value × (1 − cut), floored at 0.01 so the bar fraction
            // stays defined; a table value of 10 with a 0.15 cut gives 8.5.
            PowerShotTime = CVSATI.PowerShotTime[PowerShotState] * (1 - DecreasingRatePowerShotTime);

            if (PowerShotTime <= 0)
            {
                PowerShotTime = 0.01f;
            }
        }
        else
        {
            ProgressIndex = 2;
            EffectColor = 2;
        }

        for (int i = 0; i < Prg_PowerShot.Length; i++)
        {
            if (ProgressIndex == i)
            {
                Prg_PowerShot[i].gameObject.SetActive(true);
            }
            else
            {
                Prg_PowerShot[i].gameObject.SetActive(false);
            }
        }

        if(EffectColor >= 0)
        {
            AnimFillFullPowershot();

            PS_EffectCirclePowerShot.gameObject.SetActive(true);
            PS_EffectCirclePowerShot.PlayAnim(EffectColor);

            // Label colors are written in 0 to 255, and r, g and b are divided by 255 below.
            Color End = Color.white;

            //UI_Charge UI Chenge Color
            if (EffectColor == 0)
            {
                End = (new Color(202, 255, 54, 255));
            }
            else if(EffectColor == 1)
            {
                End = (new Color(255, 255, 0, 255));
            }
            else
            {
                End = (new Color(255, 169, 159, 255));
            }

            End.r = End.r / 255;
            End.g = End.g / 255;
            End.b = End.b / 255;

            Lbl_Shake.Color = End;
            Lbl_Shake.gameObject.SetActive(true);

            // Shakes the label by up to 15 degrees around z over one second.
            iTween.ShakeRotation(Lbl_Shake.gameObject, iTween.Hash("z", 15, "easeType", iTween.EaseType.linear, "time", 1.0f));
        }
        else
        {
            PS_EffectCirclePowerShot.gameObject.SetActive(false);
            Lbl_Shake.gameObject.SetActive(false);
        }
      
    }

    public void AnimFillFullPowershot()
    {
        PS_FullChargingPowerShot[0].Play();

        Mng_Audios.instance.OneShotAudio("Sounds/40_Play/WaveSound/PowerShotDefault", false);
    }

    /// <summary>
    /// Cuts add together, and the current segment time is recomputed immediately.
    /// </summary>
    public void AddDecreasingRatePowerShotTime(float TmpDecreasingRatePowerShotTime)
    {
        DecreasingRatePowerShotTime += TmpDecreasingRatePowerShotTime;

        RenewColorPrgPowerShot();
    }

    public void Click_BtnPowerShot()
    {
        // Button entry: needs Play, an active controller and no discharge; FirePowerShot checks
        // the gauge state.
        if (GameManager.gameState != GameState.Play || IsActivated == false  || Discharge == true)
        { return; }
  
        FirePowerShot();
    }

    /// <summary>
    /// 파워샷 발동
    /// </summary>
    public void FirePowerShot()
    {
        //Power Shot State == 0이면 스킬 사용 못함.
        if (PowerShotState <= 0)
        {
            return;
        }

        // Spends the whole gauge: state 1 to 3 becomes power-shot level 0 to 2, the gauge returns
        // to empty at state 0, and the effect runs in a coroutine.
        CountFirePowerShot++;

        // State 3 becomes level 2; the clamp keeps the level a valid table index.
        int DefaultPowerShotState = PowerShotState - 1;

        if (DefaultPowerShotState < 0)
        {
            DefaultPowerShotState = 0;
        }
        else if (DefaultPowerShotState > 2)
        {
            DefaultPowerShotState = 2;
        }

        PowerShotState = 0;
        PowerShotDeltaTime = 0;
        RenewPrgPowerShot();
        RenewColorPrgPowerShot();

        StartCoroutine(PowerShotInCoroutine(DefaultPowerShotState));
    }

    private IEnumerator PowerShotInCoroutine(int DefaultPowerShotState)
    {
        // OnPowerShot stays set for the whole run, pausing FixedUpdate, and is cleared at the end.
        // Types 1 to 5 wait inside for their shots or animations, so the pause lasts that long.
        OnPowerShot = true;

        {
            Mng_Score.instance.records.CountPowerShot++;

            switch (DefaultPowerShotState)
            {
                case (0): Mng_Score.instance.CountPowerShot0++; break;
                case (1): Mng_Score.instance.CountPowerShot1++; break;
                case (2): Mng_Score.instance.CountPowerShot2++; break;
            }
        }

        Vector3 SpawnPos = Vector3.zero;
        EnemiesBaseAI[] Enemies = null;
        int MaxCount = 0;

        // The stun argument is 1 + (level + 1): 2 at level 0, up to 4 at level 2.
        Mng_Effect.instance.AllStun(1 + ((DefaultPowerShotState + 1) * 1), false);

        ShakeCamera TmpShake = FindObjectOfType(typeof(ShakeCamera)) as ShakeCamera;

        if (TmpShake != null)
        {
            TmpShake.SetOption(16, 20);
            TmpShake.StartShake(1);
        }

        Mng_Audios.instance.OneShotAudio("Sounds/40_Play/WaveSound/PowerShotDefault", false);

        switch (SelectedSATIType.get())
        {
            case (0):

                // Spawns at the earth's centre with stun time and damage rate taken from the level
                // tables. The set ability adds stun and multiplies damage by (1 + rate).
                PowerShot_SATI0 TmpMissile0 = (PowerShot_SATI0)Instantiate(Resources.Load("Prefabs/40_Play/PowerShot/0", typeof(PowerShot_SATI0)), Mng_Earth.Tf_CenterOfEarth.position, Quaternion.identity);

                if (TmpMissile0 != null)
                {
                    float StunTime = CVSATI.PowerShot_SATI0_StunTime[DefaultPowerShotState];
                    float Damage = (CVSATI.PowerShot_SATI0_DamageRate[DefaultPowerShotState] * GetDefaultDamage());

                    if (OnSetAbilityPowerShot)
                    {
                        StunTime += FrequencyFunction.GetValueInArray(DefaultPowerShotState, CVPet.Set_SATI0_B_StunTime);
                        Damage *= (1 + FrequencyFunction.GetValueInArray(DefaultPowerShotState, CVPet.Set_SATI0_B_DamageRate));
                    }

                    TmpMissile0.Init(StunTime, Damage);
                }

                Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Blow_exlpo", false);

                SATIController.instance.PlayAnim_Fire();

                break;

            case (1):

                {
                    // Targets every enemy object in the scene, reordered below by distance from
                    // the earth's centre.
                    Enemies = FindObjectsOfType(typeof(EnemiesBaseAI)) as EnemiesBaseAI[];

                    if (Enemies != null && Enemies.Length > 0)
                    {

                        int ComboIndex = Mng_Score.instance.GetComboIndex();

                        if (DefaultPowerShotState < CVSATI.PowerShot_SATI1_ShotCount.Length)
                        {
                            MaxCount = CVSATI.PowerShot_SATI1_ShotCount[DefaultPowerShotState];
                        }

                        if (OnSetAbilityPowerShot)
                        {
                            MaxCount += FrequencyFunction.GetValueInArray(DefaultPowerShotState, CVPet.Set_SATI1_B_MissileCount);
                        }

                        //소팅을 한방..뭐가 가까운지.
                        EnemiesBaseAI TmpEnemy = null;

                        // Swapping whenever i is nearer than j, over every pair of indices, leaves
                        // the array sorted nearest first.
                        for (int i = 0; i < Enemies.Length; i++)
                        {
                            for (int j = 0; j < Enemies.Length; j++)
                            {
                                if (Vector3.Distance(Mng_Earth.Tf_CenterOfEarth.position, Enemies[i].transform.position) < Vector3.Distance(Mng_Earth.Tf_CenterOfEarth.position, Enemies[j].transform.position))
                                {
                                    TmpEnemy = Enemies[i];

                                    Enemies[i] = Enemies[j];
                                    Enemies[j] = TmpEnemy;
                                }
                            }
                        }

                        PowerShot_SATI1 TmpMissile1 = (PowerShot_SATI1)Resources.Load("Prefabs/40_Play/PowerShot/1", typeof(PowerShot_SATI1));

                        SpawnPos = SATIController.instance.skeletonSATI.GetSoundBallPos();
                        SpawnPos.z = 0;
                        int CurrentCount = 0;

                        float Damage = (FrequencyFunction.GetValueInArray(DefaultPowerShotState, CVSATI.PowerShot_SATI1_DamageRate) * GetDefaultDamage());
                        
                        // Passes over the list until CurrentCount reaches MaxCount. The count
                        // grows for every slot visited, even skipped ones, and shots go only at
                        // enemies above the spawn point, one per delay. With MaxCount 3 and the
                        // nearest enemy below, only the second and third are shot.
                        while (true)
                        {
                            for (int i = 0; i < Enemies.Length; i++)
                            {
                                CurrentCount++;

                                if (Enemies[i] != null && Enemies[i].gameObject.activeInHierarchy)
                                {
                                    if (Enemies[i].transform.position.y > (SpawnPos.y))
                                    {
                                        SATIController.instance.PlayAnim_Fire();

                                        Vector3 TargetPos = Enemies[i].transform.position;
                                        PowerShot_SATI1 TmpMissile = (PowerShot_SATI1)Instantiate(TmpMissile1, SpawnPos, Quaternion.identity);

                                        if (TmpMissile != null)
                                        {
                                            TmpMissile.Init(ComboIndex, CVSATI.PowerShot_SATI1_MovingSpeed);
                                            TmpMissile.SetDamage(Damage, 0);
                                            TmpMissile.CreateParticles();
                                        }


                                        FrequencyFunction.LookAtTarget(TmpMissile.transform, TargetPos);

                                        if (CurrentCount >= MaxCount)
                                        {
                                            break;
                                        }

                                        yield return new WaitForSeconds(CVSATI.PowerShot_SATI1_DelayTimeShot);
                                    }
                                }
                            }

                            if (CurrentCount >= MaxCount)
                            {
                                break;
                            }
                        }
                    }
                }

                break;

            case (2):
                // Range and damage rate come from tables; the set ability widens the range and
                // multiplies damage by (1 + rate). Then it waits for the fire animation to end.
                PowerShot_SATI2 TmpMissile2 = (PowerShot_SATI2)Instantiate(Resources.Load("Prefabs/40_Play/PowerShot/2", typeof(PowerShot_SATI2)), Vector3.zero, Quaternion.identity);

                if (TmpMissile2 != null)
                {
                    float Distance = CVSATI.PowerShot_SATI2_AttackRange;

                    float DamageRate = FrequencyFunction.GetValueInArray(DefaultPowerShotState, CVSATI.PowerShot_SATI2_DamageRate);

                    if (OnSetAbilityPowerShot)
                    {
                        Distance *= 1 + (FrequencyFunction.GetValueInArray(DefaultPowerShotState, CVPet.Set_SATI2_B_DistanceRate));

                        float BonusDamageRate = FrequencyFunction.GetValueInArray(DefaultPowerShotState, CVPet.Set_SATI2_B_DamageRate);
                        DamageRate *= (1 + BonusDamageRate);
                    }

                    float Damage = (DamageRate * GetDefaultDamage());

                    TmpMissile2.Init(Distance, Damage);
                    TmpMissile2.Fire();
                }

                SATIController.instance.PlayAnim_Fire();
                yield return new WaitForSeconds(SATIController.instance.skeletonSATI.GetAnimEndTime());

                break;

            case (3):
                // The gold bonus scales with the SATI's own base damage only, without pet damage.
                float BonusGoldValue = DefaultDamage_SATI * FrequencyFunction.GetValueInArray(DefaultPowerShotState, CVSATI.PowerShot_SATI3_GoldBonusRate);
                float BonusGoldTime = FrequencyFunction.GetValueInArray(DefaultPowerShotState, CVSATI.PowerShot_SATI3_GoldBonusTime);

                if (OnSetAbilityPowerShot)
                {
                    BonusGoldTime += FrequencyFunction.GetValueInArray(DefaultPowerShotState, CVPet.Set_SATI3_B_BonusGoldTime);
                }

                Mng_Score.instance.PowerShotSATI3(DefaultPowerShotState, BonusGoldValue, BonusGoldTime);

                Mng_Audios.instance.OneShotAudio("Sounds/40_Play/WaveSound/PowerShot3", false);

                SATIController.instance.skeletonSATI.anim.state.ClearTracks();
                SATIController.instance.skeletonSATI.anim.state.SetAnimation(0, "blow", false);

                yield return new WaitForSeconds(SATIController.instance.skeletonSATI.GetAnimEndTime());

                break;

            case (4):
                PowerShot_SATI4 TmpMissile4 = (PowerShot_SATI4)Instantiate(Resources.Load("Prefabs/40_Play/PowerShot/4", typeof(PowerShot_SATI4)), Mng_Earth.Tf_CenterOfEarth.position, Quaternion.identity);

                if (TmpMissile4 != null)
                {
                    // Ice time and damage rate come from the level tables. The set ability adds
                    // ice time and multiplies damage by (1 + rate), and an extra effect spawns at
                    // the bottom edge.
                    float IceTime = CVSATI.PowerShot_SATI4_IceTime[DefaultPowerShotState];
                    float Damage = CVSATI.PowerShot_SATI4_DamageRate[DefaultPowerShotState] * GetDefaultDamage();


                    if (OnSetAbilityPowerShot)
                    {
                        IceTime += FrequencyFunction.GetValueInArray(DefaultPowerShotState, CVPet.Set_SATI4_B_IceTime);
                        Damage *= (1 + FrequencyFunction.GetValueInArray(DefaultPowerShotState, CVPet.Set_SATI4_B_DamageRate));
                    }

                    TmpMissile4.Init(IceTime, Damage);

                    Instantiate(Resources.Load("Prefabs/40_Play/PowerShot/4_Effect"), new Vector3(0, Screen.height * -0.5f, 0), Quaternion.identity);
                }

                Mng_Audios.instance.OneShotAudio("Sounds/40_Play/WaveSound/PowerShot4", false);

                SATIController.instance.skeletonSATI.anim.state.ClearTracks();
                SATIController.instance.skeletonSATI.anim.state.SetAnimation(0, "blow", false);

                yield return new WaitForSeconds(SATIController.instance.skeletonSATI.GetAnimEndTime());

                break;

            case (5):

                // Spreads MaxCount missiles across the top from 30% to 90% with a step of 0.6 /
                // (MaxCount − 1), so 4 missiles aim at 0.3, 0.5, 0.7 and 0.9. Each target is
                // pulled 60% of the way from the SATI toward that top point.
                PowerShot_SATI5 TmpMissile5 = (PowerShot_SATI5)Resources.Load("Prefabs/40_Play/PowerShot/5", typeof(PowerShot_SATI5));
                MaxCount = 0;

                if (DefaultPowerShotState < CVSATI.PowerShot_SATI5_Count.Length)
                {
                    MaxCount = CVSATI.PowerShot_SATI5_Count[DefaultPowerShotState];
                }

                if (OnSetAbilityPowerShot)
                {
                    MaxCount += FrequencyFunction.GetValueInArray(DefaultPowerShotState, CVPet.Set_SATI5_B_Count);
                }

                float SpawnPercent = 0.3f;
                float IntervalPercent = 0;

                if (MaxCount > 0)
                {
                    IntervalPercent = (SpawnPercent * 2) / (MaxCount - 1);
                }
                else
                {
                    SpawnPercent = 0;
                }

                for (int i = 0; i < MaxCount; i++)
                {
                    PowerShot_SATI5 TmpMissile = (PowerShot_SATI5)Instantiate(TmpMissile5, SATIController.instance.GetSATIPos(), Quaternion.identity);

                    if (TmpMissile != null)
                    {
                        float Damage = CVSATI.PowerShot_SATI5_DamageRate[DefaultPowerShotState] * GetDefaultDamage();
                        Vector3 TargetPos = Spawner_Enemies.instance.GetSpawnPosAtTopWithPercent(SpawnPercent);
                        TargetPos = Vector3.Lerp(TmpMissile.transform.position, TargetPos, 0.6f);


                        TmpMissile.SetAbilities(CVSATI.PowerShot_SATI5_AttackSpeed, CVSATI.PowerShot_SATI5_AttackRange, CVSATI.PowerShot_SATI5_Time);
                        TmpMissile.Init(Damage, TargetPos, true);
                    }

                    SpawnPercent += IntervalPercent;
                }

                Mng_Audios.instance.OneShotAudio("Sounds/40_Play/WaveSound/PowerShot5", false);

                SATIController.instance.skeletonSATI.anim.state.ClearTracks();
                SATIController.instance.skeletonSATI.anim.state.SetAnimation(0, "blow", false);

                yield return new WaitForSeconds(SATIController.instance.skeletonSATI.GetAnimEndTime());


                break;
        }

        // Returns the SATI to idle, or to the aiming pose if a guide is still showing.
        OnPowerShot = false;

        if (GameManager.gameState == GameState.Play)
        {
            if (!DottedLineParent.activeInHierarchy)
            {
                SATIController.instance.PlayAnim_Idle();
            }
            else
            {
                SATIController.instance.PlayAnim_AttackReady();
            }
        }
        
    }

    /// <summary>
    /// Adds a power-up. A positive duration ends it by play time, while 0 or less leaves it active
    /// until PowerUpEnd or DieSATI.
    /// </summary>
    public void PowerUpStart(float TmpLastTime)
    {
        PowerUpCount++;

        if (TmpLastTime > 0)
        {
            StartCoroutine(PowerUpInCoroutine(TmpLastTime));
        }
    }

    private IEnumerator PowerUpInCoroutine(float TmpLastTime)
    {
        // Measures the duration with Mng_Timer.PlayTime, checked every fixed step, rather than
        // wall-clock time.
        float FinishTime = Mng_Timer.PlayTime + TmpLastTime;

        while (true)
        {
            if (Mng_Timer.PlayTime >= FinishTime)
            {
                break;
            }

            yield return new WaitForFixedUpdate();
        }

        PowerUpEnd();
    }

    public void PowerUpEnd()
    {
        // The floor keeps extra calls from making the count negative.
        PowerUpCount--;

        if (PowerUpCount <= 0)
        {
            PowerUpCount = 0;
        }
    }

    private void CheckPowerUpState()
    {
        // Powered up while fully charged, during any power-up or during fever. FixedUpdate (with
        // power shot enabled) and ResetController refresh it, and Fire reads it.
        if (TouchTime >= GetFullPowerTime() || PowerUpCount > 0 || Mng_Score.instance.OnFever)
        {
            if (IsPowerUpState == false)
            {
                int TmpResult = 0;

                if (TouchTime > 0)
                {
                    TmpResult = 1;
                }
            }

            IsPowerUpState = true;
        }
        else
        {
            IsPowerUpState = false;
        }
    }
    //================================================================
    public void AddDeceasingRateOfFullPowerTime(float TmpDeceasingRateOfFullPowerTime)
    {
        // Cuts add up, so 0.3 + 0.5 = 0.8 leaves 20% of each charge time.
        DeceasingRateOfFullPowerTime += TmpDeceasingRateOfFullPowerTime;

        //최대 값은 99.9%
        if (DeceasingRateOfFullPowerTime > 1f)
        {
            DeceasingRateOfFullPowerTime = 0.999f;
        }
    }

    public float GetSecondPowerTime()
    {
        // Time to reach level 1: SATI_FullPowerTime_First × (1 − cut).
        return CVSATI.SATI_FullPowerTime_First * (1 - DeceasingRateOfFullPowerTime);
    }

    public float GetFullPowerTime()
    {
        // Time to reach level 2, and the denominator of TouchRate: (First + Second) × (1 − cut).
        return (CVSATI.SATI_FullPowerTime_First + CVSATI.SATI_FullPowerTime_Second) * (1 - DeceasingRateOfFullPowerTime);
    }

    public static float GetFinalDamage(float defaultDamage, EnemiesType enemyType)
    {
        // Adds the global rate (when positive), the rate for the enemy's kind and, for bosses, the
        // boss rate plus the type-2 SATI boss skill, then applies the total once. Rates of 0.1 +
        // 0.2 + 0.3 on a base of 100 give 160. Unlisted kinds get only the global rate.
        float BonusDamageRate = 0;

        if (Mng_PlayValues.instance.DamageRate_All > 0)
        {
            BonusDamageRate += Mng_PlayValues.instance.DamageRate_All;
        }

        switch (enemyType)
        {
            case (EnemiesType.Apple): BonusDamageRate += Mng_PlayValues.instance.DamageRate_Apple; break;
            case (EnemiesType.Orange): BonusDamageRate += Mng_PlayValues.instance.DamageRate_Orange; break;
            case (EnemiesType.Strawberry): BonusDamageRate += Mng_PlayValues.instance.DamageRate_Strawberry; break;
            case (EnemiesType.Pineapple): BonusDamageRate += Mng_PlayValues.instance.DamageRate_Pineapple; break;
            case (EnemiesType.Watermelon): BonusDamageRate += Mng_PlayValues.instance.DamageRate_Watermelon; break;
            case (EnemiesType.Banana): BonusDamageRate += Mng_PlayValues.instance.DamageRate_Banana; break;
            case (EnemiesType.Peach): BonusDamageRate += Mng_PlayValues.instance.DamageRate_Peach; break;
            case (EnemiesType.Pear): BonusDamageRate += Mng_PlayValues.instance.DamageRate_Pear; break;
            case (EnemiesType.BossApple):
            case (EnemiesType.BossOrange):
            case (EnemiesType.BossPineapple):
            case (EnemiesType.BossStrawberry):
            case (EnemiesType.BossWatermelon):
            case (EnemiesType.BossAppleHard):
            case (EnemiesType.BossPear):
                BonusDamageRate += Mng_PlayValues.instance.DamageRate_Boss;

                if (SelectedSATIType.get() == 2)
                {
                    BonusDamageRate += CVSATI.Skill_SATI2_BonusDamageRateBoss;
                }

                break;
        }

        float TmpResult = (1 + BonusDamageRate) * defaultDamage;

        return TmpResult;
    }
}
