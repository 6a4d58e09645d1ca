/*
 * Manages the play scene's visual and audio effects: it loads the background map, runs weather,
 * plays the white flash that opens and closes fever mode, and hands out reusable effect objects
 * from per-type pools. Each pool is a list that is filled by an InitPoolList method or on demand.
 * A Get method returns the first entry whose GameObject is inactive, and instantiates a new one
 * only when none is free. Weather is configured by SetWeather, and FixedUpdate then fires snow
 * gusts or rain stuns at random intervals of play time. Other scripts reach this component through
 * the static instance property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// A scene component reached through the lazy static instance; pooled objects are found free by
/// their inactive state, so the code that shows an effect must also deactivate it for the entry to
/// be reused.
/// </summary>
public class Mng_Effect : MonoBehaviour
{
    /// <summary>
    /// Codes accepted by GetEnemyState: Slow (0) selects Slow(), AddDamage (1) selects
    /// Electricity() and DottedDamage (3) selects Fire(); code 2, which selects Ice(), has no
    /// constant here.
    /// </summary>
    public static class EffectEnemyState { public const int Slow = 0; public const int DottedDamage = 3; public const int AddDamage = 1; }
    /// <summary>
    /// The current background map instance; CreateMap replaces it, and the fever coroutines hide
    /// and show it.
    /// </summary>
    public GameObject	GO_Map;
    /// <summary>
    /// Fever background that the fever coroutines make appear and disappear while the map is
    /// hidden.
    /// </summary>
    public Mng_BGFever	managerFever		= null;

    /// <summary>
    /// Full-screen flash sprite that BlingWhiteEffectInCoroutine scales and fades; Awake hides it
    /// and the coroutine hides it again when it ends.
    /// </summary>
    public PackedSprite	PS_WhiteBling		= null;


	/// <summary>
	/// Prefab cloned by the cutting pool; every juice effect also takes one cutting effect from
	/// that pool.
	/// </summary>
	public Boom Pt_Cutting			= null;
    /// <summary>
    /// Juice prefabs, one per pool list below; CreateEffect_Juice chooses among them by enemy type.
    /// </summary>
    public PooledParticle Pt_AppleJuice			= null;
    public PooledParticle Pt_OrangeJuice			= null;
    public PooledParticle Pt_PineappleJuice		= null;
    public PooledParticle Pt_StrawberryJuice		= null;
    public PooledParticle Pt_WatermelonJuice		= null;
    public PooledParticle Pt_BananaJuice			= null;
    public PooledParticle Pt_KiwanoJuice			= null;
    /// <summary>
    /// Prefab for the pooled dangerous-juice effect, which places itself through
    /// OnActive(SpawnPos).
    /// </summary>
    public DangerousJuice Pt_DangerousJuice		= null;
    /// <summary>
    /// Golden juice is not pooled: each golden slice instantiates a new copy.
    /// </summary>
    public GameObject Pt_GoldenJuice	= null;
    public GameObject Pt_BreakIceBig	= null;
    public GameObject Pt_BreakIceSmall	= null;
    public GameObject Pt_BreakRock		= null;
    /// <summary>
    /// Created in Awake and used only for PlayOneShot of the juice clips.
    /// </summary>
    AudioSource AS_Juice		= null;
    /// <summary>
    /// Pool of slice sounds; PlayAudio_Juice picks one at random per slice.
    /// </summary>
    public AudioClip[] AC_Juice	= null;

    public GameObject Pf_EffectEatingSeed		= null;

    public Effect_DieEnemy Pf_EffectDieEnemy		= null;
    public GameObject Pt_EffectHitEnemy			= null;
    public GameObject Pt_EffectHitIcedEnemy		= null;
    public GameObject Pt_EffectHitRock			= null;

    public Effect_DangerAlarm Pf_DangerAlram		= null;
    public Effect_EnemyIced Pf_EnemyIced			= null;
    public Item_Bomb Pf_ItemBomb					= null;
    public SkeletonEnemyState Pf_EnemyState		= null;
    public Effect_Shield Pf_EffectShield			= null;
    public Effect_SpawnEnemy Pf_EffectSpawnEnemy	= null;
    public GameObject Pt_EffectHitEarth			= null;
    public GameObject Pt_EffectHitShip			= null;
    public GameObject Pf_EffectShakerBoom		= null;


    /// <summary>
    /// Stores the map index last passed to CreateMap, after the bot override.
    /// </summary>
    public int MapIndex;
    public DayTime dayTime;
    Weather currentWeather;
    /// <summary>
    /// True only when SetWeather actually enabled snow or rain; FixedUpdate does nothing while it
    /// is false.
    /// </summary>
    public bool weatherEffect = false;
    /// <summary>
    /// Play time at which the next gust or thunder fires; -1 turns the periodic effect off.
    /// </summary>
    public float NextWeatherEffectTime;
    /// <summary>
    /// Bounds, in play-time units, of the random gap between weather events; when both are negative
    /// the events are disabled.
    /// </summary>
    public float MinWeatherEffectTime;
    public float MaxWeatherEffectTime;
    /// <summary>
    /// Meaning depends on the weather: SnowWind.Init receives it for snow, rain uses it as the stun
    /// time, and fog uses its integer part as the texture number.
    /// </summary>
    public float weatherOption;

    /// <summary>
    /// Weather visuals; SetWeather turns all of them off first and then enables at most one.
    /// </summary>
    public ParticleSystem PS_Snow = null;
    public ParticleSystem PS_Rain = null;
    public GameObject GO_Fog = null;
    public SimpleSprite SS_FogForward = null;
    public SimpleSprite SS_FogBackward = null;

    /// <summary>
    /// Cutting effect pool. Like every pool here, an entry is free while its GameObject is inactive
    /// in the hierarchy.
    /// </summary>
    private List<Boom> listPooledEffectCutting = new List<Boom>();

    /// <summary>
    /// Juice pools; unlike the other pools, their new entries are Init'ed and parented under this
    /// manager.
    /// </summary>
    private List<PooledParticle> listPooledAppleJuice = new List<PooledParticle>();
    private List<PooledParticle> listPooledOrangeJuice = new List<PooledParticle>();
    private List<PooledParticle> listPooledPineappleJuice = new List<PooledParticle>();
    private List<PooledParticle> listPooledStrawberryJuice = new List<PooledParticle>();
    private List<PooledParticle> listPooledWatermelonJuice = new List<PooledParticle>();
    private List<PooledParticle> listPooledBananaJuice = new List<PooledParticle>();
    private List<PooledParticle> listPooledKiwanoJuice = new List<PooledParticle>();
    private List<DangerousJuice> listPooledDangerousJuice = new List<DangerousJuice>();




    private List<GameObject> listPooledEffectEatingSeed = new List<GameObject>();


    /// <summary>
    /// Looping weather ambience; SetWeather sets its clip and PlayWeatherBGM starts or pauses it.
    /// </summary>
    public AudioSource AS_Weather = null;


    private List<Effect_DieEnemy> listPooledEffectDieEnemy = new List<Effect_DieEnemy>();
    private List<GameObject> listPooledEffectHitEnemy = new List<GameObject>();
    private List<GameObject> listPooledEffectHitIcedEnemy = new List<GameObject>();
    private List<GameObject> listPooledEffectHitRock = new List<GameObject>();

    private List<Effect_DangerAlarm> listPooledDangerAlram = new List<Effect_DangerAlarm>();
    private List<Effect_EnemyIced> listPooledEnemyIced = new List<Effect_EnemyIced>();
    private List<Item_Bomb> listPooledItemBomb = new List<Item_Bomb>();
    private List<SkeletonEnemyState> listPooledEnemyState = new List<SkeletonEnemyState>();

    
    /// <summary>
    /// Cache for the instance property, filled on first access.
    /// </summary>
    static Mng_Effect s_Instance = null;
    public static Mng_Effect instance
    {
        get
        {
            // Searches the scene only while the cache is empty; with no Mng_Effect in the scene
            // the property returns null and looks again on the next call.
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(Mng_Effect))		as Mng_Effect;
            }

            return s_Instance;
        }
    }

    /// <summary>
    /// Sets up both audio sources and puts weather into a neutral state; the weather objects and
    /// PS_WhiteBling must be assigned, because this code dereferences them.
    /// </summary>
    void Awake()
    {
        AS_Juice = gameObject.AddComponent("AudioSource")		as AudioSource;
        // A panLevel of 0 makes the source play as plain 2D sound, regardless of listener
        // position.
        AS_Juice.panLevel = 0f;
        AS_Juice.loop = true;
        AS_Juice.volume = 1f;
        AS_Juice.playOnAwake = false;

        AS_Weather = gameObject.AddComponent("AudioSource")		as AudioSource;
        AS_Weather.panLevel = 0f;
        AS_Weather.loop = true;
        AS_Weather.volume = 1f;
        AS_Weather.playOnAwake = false;

        // The flash stays hidden until BlingWhiteEffectInCoroutine shows it.
        PS_WhiteBling.gameObject.SetActive(false);

        // With a rate of 0 the random roll can never pass, so no weather visual or clip is
        // enabled. The min and max of 0 are not negative, so NextWeatherEffectTime becomes the
        // current play time, but FixedUpdate stays idle because weatherEffect is false.
        SetWeather(Weather.Sun, 0f, 0f, 0f, 0f);
    }
	//========================================================================================================

    public void CreateMap(int TmpMapIndex, DayTime TmpDayTime)
    {
        // CreateMap destroys the current map and instantiates the background prefab for the index
        // and time of day. When the bot is on, map 2 at night is forced whatever the caller
        // passed.
        if (GameManager.instance.OnBot > 0)
        {
            TmpMapIndex = 2;
            TmpDayTime = DayTime.Night;
        }

        this.MapIndex = TmpMapIndex;
        this.dayTime = TmpDayTime;
        // Destroy is applied to the old map before the load. If the new prefab fails to load,
        // GO_Map is not reassigned.
        if (GO_Map != null) Destroy(GO_Map.gameObject);
        

        string TmpPrefabsDir = string.Empty;
        // A day value other than Day or Night leaves the folder empty, so only the index is
        // loaded.
        switch (dayTime)
        {
            case DayTime.Day:
                TmpPrefabsDir = "Prefabs/40_Play/BackGround/Day/";
                break;

            case DayTime.Night:
                TmpPrefabsDir = "Prefabs/40_Play/BackGround/Night/";
                break;
        }
        // For example, Day with index 3 loads "Prefabs/40_Play/BackGround/Day/3".
        TmpPrefabsDir += TmpMapIndex.ToString();
        GameObject TmpPrefab = (GameObject)Resources.Load(TmpPrefabsDir);
        if (TmpPrefab != null) GO_Map = (GameObject)Instantiate(TmpPrefab, Vector3.zero, Quaternion.identity);
    }

    /// <summary>
    /// Resets all weather visuals, rolls weatherRate to decide whether the effect shows, and stores
    /// the timing used by FixedUpdate. For example, a rate of 0.3 enables the weather on roughly
    /// 30% of calls. Sun has no case, so it only clears the others.
    /// </summary>
    public void SetWeather(Weather weather, float weatherRate, float MinTime, float MaxTime, float weatherValue)
    {
        weatherEffect = false;
        this.currentWeather = weather;

        PS_Snow.gameObject.SetActive(false);
        PS_Rain.gameObject.SetActive(false);
        GO_Fog.gameObject.SetActive(false);

        string TmpStr = string.Empty;
        // Random weather ignores the caller's timing and value: the timing is set to -1, so
        // periodic gusts and thunder never fire for it.
        if (this.currentWeather == Weather.Rnd)
        {
            MinTime = -1;
            MaxTime = -1;
            weatherValue = -1;

            // The integer Range excludes its upper bound, so this picks 0 to 3, one per weather
            // case below.
            int TmpRand = UnityEngine.Random.Range(0, 4);
            switch (TmpRand)
            {
                case 0:
                    this.currentWeather = Weather.Sun;
                    break;

                case 1:
                    this.currentWeather = Weather.Rain;
                    break;

                case 2:
                    this.currentWeather = Weather.Snow;
                    break;

                case 3:
                    this.currentWeather = Weather.Fog;
                    // Picks fog texture 0, 1 or 2.
                    weatherValue = UnityEngine.Random.Range(0, 3);
                    break;
            }
        }

        // Cleared before the roll so that a failed roll or Sun leaves no ambience for
        // PlayWeatherBGM to start.
        AS_Weather.clip = null;

        if (UnityEngine.Random.Range(0f, 1f) < weatherRate)
        {
            switch (this.currentWeather)
            {
                case Weather.Snow:
                    PS_Snow.gameObject.SetActive(true);
                    PS_Snow.Play();

                    AS_Weather.clip = (AudioClip)Resources.Load("Sounds/40_Play/Weather/wind", typeof(AudioClip));

                    weatherEffect = true;

                    break;

                case Weather.Rain:
                    PS_Rain.gameObject.SetActive(true);
                    PS_Rain.Play();

                    AS_Weather.clip = (AudioClip)Resources.Load("Sounds/40_Play/Weather/Rain", typeof(AudioClip));

                    weatherEffect = true;

                    break;


                // Fog sets no ambience and leaves weatherEffect false, so it produces no timed
                // events.
                case Weather.Fog:
                    GO_Fog.gameObject.SetActive(true);

                    // The texture path is built from the folder and the truncated weather value,
                    // e.g. 2.7 gives texture "2".
                    string[] TmpPath = { "Textures/Weather/", ((int)weatherValue).ToString() };
                    TmpStr = Mng_Text.CombineString(TmpPath);

                    // The full 0 to 1 UV rectangle shows the whole texture on the forward fog
                    // sprite.
                    SS_FogForward.SetUVs(new Rect(0f, 0f, 1f, 1f));
                    SS_FogForward.SetTexture((Texture2D)Resources.Load(TmpStr, typeof(Texture2D)));

                    break;
            }
        }

        MinWeatherEffectTime = MinTime;
        MaxWeatherEffectTime = MaxTime;
        weatherOption = weatherValue;

        // The schedule is stored even when the roll failed; weatherEffect still keeps FixedUpdate
        // idle in that case.
        if (MinWeatherEffectTime < 0f && MaxWeatherEffectTime < 0f)
        {
            NextWeatherEffectTime = -1;
        }
        else
        {
            // For example, a minimum of 5, a maximum of 10 and a PlayTime of 30 schedule the first
            // event between 35 and 40.
            NextWeatherEffectTime = Mng_Timer.PlayTime + UnityEngine.Random.Range(MinWeatherEffectTime, MaxWeatherEffectTime);
        }
    }
	//========================================================================================================

    public void PlayWeatherBGM()
    {
        // Safe to call repeatedly: it plays or pauses only when the clip exists and the state
        // differs, so the sound setting can be synced at any time.
        if (Setting.isSound)
        {
            if (AS_Weather.clip != null && AS_Weather.isPlaying == false)
                AS_Weather.Play();
        }
        else
        {
            if (AS_Weather.clip != null && AS_Weather.isPlaying == true)
                AS_Weather.Pause();
        }
    }
	//========================================================================================================

    void FixedUpdate()
    {
        // Runs only during Play and only when SetWeather enabled snow or rain, so pausing the game
        // also pauses weather events.
        if (GameManager.gameState != GameState.Play) return;

        if (weatherEffect == false) return;

        // A negative NextWeatherEffectTime disables events. The strict comparison fires on the
        // first fixed step after the scheduled time.
        if (NextWeatherEffectTime >= 0f && Mng_Timer.PlayTime > NextWeatherEffectTime)
        {
            // The next event is rescheduled before the current one runs, so one event happens per
            // interval.
            NextWeatherEffectTime =
                Mng_Timer.PlayTime + UnityEngine.Random.Range(MinWeatherEffectTime, MaxWeatherEffectTime);

            switch (currentWeather)
            {
                case Weather.Snow:
                    Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Weather/wind_whoosh", false);

                    // The gust starts at a random horizontal spawn position whose height lies
                    // between the two CVLevel rates.
                    Vector3 SpawnPos =
                        Spawner_Enemies.instance.GetHorizontalRandomSpawnPos(SpawnDirection.Rnd, 1f,
                            CVLevel.SnowWind_SpawnMinHeightRate, CVLevel.SnowWind_SpawnMaxHeightRate);

                    SnowWind SnowWind = (SnowWind)Instantiate(Resources.Load("Prefabs/40_Play/Etc/SnowWind", typeof(SnowWind)), SpawnPos, Quaternion.identity);
                    if (SnowWind != null) SnowWind.Init(weatherOption);
                    break;

                case Weather.Rain:
                    // Rain events are thunder strikes: every live enemy is stunned for
                    // weatherOption, with flash and sound.
                    AllStun(weatherOption, true);
                    break;
            }
        }
    }
	//========================================================================================================

    public void AllStun(float TmpStunTime, bool OnAudio)
    {
        // Stuns every living non-rock enemy that FindObjectsOfType returns for the call. With
        // OnAudio set it also spawns the thunder flash and plays the thunder sound; the weather
        // timer and other callers share this path.
        var TmpEnemies = FindObjectsOfType(typeof(EnemiesBaseAI)) as EnemiesBaseAI[];
        if (TmpEnemies != null && TmpEnemies.Length > 0)
        {
            for (int i = 0; i < TmpEnemies.Length; i++)
            {
                // Rocks and dead enemies are skipped, so BeStunned is called only on enemies that
                // can react to it.
                if (TmpEnemies[i].enemyType == EnemiesType.Rock) continue;

                if (TmpEnemies[i].Dead == true)
                    continue;

                TmpEnemies[i].BeStunned(TmpStunTime);
            }
        }

        if (OnAudio)
        {
            Effect_WhiteBling EffectWhiteBling = (Effect_WhiteBling)Instantiate(
                Resources.Load("Prefabs/40_Play/Etc/ThunderBling", typeof(Effect_WhiteBling)), Vector3.zero, Quaternion.identity);
            if (EffectWhiteBling != null) EffectWhiteBling.Init(0.075f, 0.075f, 0.1f, 1f);

            Mng_Audios.instance.OneShotAudio("Sounds/40_Play/Weather/Thunder", false);
        }
    }
    //========================================================================================================

    public void CreateEffect_Cutting(Vector3 TmpPos, Quaternion TmpRot)
    {
        // CreateEffect_Cutting places a pooled cutting effect at the given pose and starts it with
        // OnActive.
        Boom TmpEffect = GetPooledEffectCutting();
        if (TmpEffect != null)
        {
            TmpEffect.transform.position = TmpPos;
            TmpEffect.transform.rotation = TmpRot;

            TmpEffect.OnActive();
        }
    }

    /// <summary>
    /// Every slice produces one cutting effect and one juice sound. Pooled juice is added only for
    /// the mapped fruit types, and golden fruit gets a fresh golden juice instance. Any other enemy
    /// type gets only the cut and the sound.
    /// </summary>
    public void CreateEffect_Juice(EnemiesType ET, Vector3 TmpPos, Quaternion TmpRot)
    {
        // Both the cutting effect and the juice share this shifted depth, 5 units toward negative
        // z from the given point.
        TmpPos.z -= 5f;

        Boom TmpCutting = GetPooledEffectCutting();
        if (TmpCutting != null)
        {
            TmpCutting.transform.position = TmpPos;
            TmpCutting.transform.rotation = TmpRot;

            TmpCutting.OnActive();
        }

        PooledParticle TmpJuice = null;

        switch (ET)
        {
            // Apple, hard apple, peach and pear all share the apple juice pool.
            case EnemiesType.Apple:
            case EnemiesType.AppleHard:
            case EnemiesType.Peach:
            case EnemiesType.Pear:
                TmpJuice = GetPooledAppleJuice();
                break;

            case EnemiesType.Orange:
                TmpJuice = GetPooledOrangeJuice();
                break;

            case EnemiesType.Pineapple:
                TmpJuice = GetPooledPineappleJuice();
                break;

            case EnemiesType.Strawberry:
                TmpJuice = GetPooledStrawberryJuice();
                break;

            case EnemiesType.Watermelon:
                TmpJuice = GetPooledWatermelonJuice();
                break;

            case EnemiesType.Banana:
                TmpJuice = GetPooledBananaJuice();
                break;

            case EnemiesType.Kiwano:
                TmpJuice = GetPooledKiwanoJuice();
                break;

            case EnemiesType.GoldenApple:
            case EnemiesType.GoldenOrange:
            case EnemiesType.GoldenPineapple:
            case EnemiesType.GoldenStrawberry:
            case EnemiesType.GoldenWatermelon:
                // The golden instance is not tracked, and TmpJuice stays null, so the pooled block
                // below is skipped.
                Instantiate(Pt_GoldenJuice, TmpPos, TmpRot);
                break;
        }

        if (TmpJuice != null)
        {
			TmpJuice.transform.position					= TmpPos;
			TmpJuice.transform.rotation					= TmpRot;

            TmpJuice.OnActive();
        }

        // The sound plays whatever the enemy type, including types with no juice.
        PlayAudio_Juice();
    }

    /// <summary>
    /// Returns the first inactive apple juice, or grows the pool by one. The scan is linear in the
    /// pool size.
    /// </summary>
    PooledParticle GetPooledAppleJuice()
    {
        for (int i = 0; i < listPooledAppleJuice.Count; i++)
        {
            if (listPooledAppleJuice[i].gameObject.activeInHierarchy == false)
            {
                return listPooledAppleJuice[i];
            }
        }

        // New entries are spawned far above the play area at y 5000 until the caller moves them.
        PooledParticle TmpEffect =
            (PooledParticle)Instantiate(Pt_AppleJuice, new Vector3(0, 5000, 0), Quaternion.identity);

        // Init runs only on newly created juice; a reused entry is returned as is.
        TmpEffect.Init();

        // Parenting under the manager keeps pooled juice grouped beneath this object.
        TmpEffect.transform.parent = transform;
        listPooledAppleJuice.Add(TmpEffect);

        return TmpEffect;
    }
    /// <summary>
    /// Same pattern as GetPooledAppleJuice, using the orange pool and prefab; the next four methods
    /// repeat it for their own fruits.
    /// </summary>
    PooledParticle GetPooledOrangeJuice()
    {
        for (int i = 0; i < listPooledOrangeJuice.Count; i++)
        {
            if (listPooledOrangeJuice[i].gameObject.activeInHierarchy == false)
            {
                return listPooledOrangeJuice[i];
            }
        }

        PooledParticle TmpEffect =
            (PooledParticle)Instantiate(Pt_OrangeJuice, new Vector3(0, 5000, 0), Quaternion.identity);

        TmpEffect.Init();

        TmpEffect.transform.parent = transform;
        listPooledOrangeJuice.Add(TmpEffect);

        return TmpEffect;
    }
    PooledParticle GetPooledPineappleJuice()
    {
        for (int i = 0; i < listPooledPineappleJuice.Count; i++)
        {
            if (listPooledPineappleJuice[i].gameObject.activeInHierarchy == false)
            {
                return listPooledPineappleJuice[i];
            }
        }

        PooledParticle TmpEffect =
            (PooledParticle)Instantiate(Pt_PineappleJuice, new Vector3(0, 5000, 0), Quaternion.identity);

        TmpEffect.Init();

        TmpEffect.transform.parent = transform;
        listPooledPineappleJuice.Add(TmpEffect);

        return TmpEffect;
    }
    PooledParticle GetPooledStrawberryJuice()
    {
        for (int i = 0; i < listPooledStrawberryJuice.Count; i++)
        {
            if (listPooledStrawberryJuice[i].gameObject.activeInHierarchy == false)
            {
                return listPooledStrawberryJuice[i];
            }
        }

        PooledParticle TmpEffect =
            (PooledParticle)Instantiate(Pt_StrawberryJuice, new Vector3(0, 5000, 0), Quaternion.identity);

        TmpEffect.Init();

        TmpEffect.transform.parent = transform;
        listPooledStrawberryJuice.Add(TmpEffect);

        return TmpEffect;
    }
    PooledParticle GetPooledWatermelonJuice()
    {
        for (int i = 0; i < listPooledWatermelonJuice.Count; i++)
        {
            if (listPooledWatermelonJuice[i].gameObject.activeInHierarchy == false)
            {
                return listPooledWatermelonJuice[i];
            }
        }

        PooledParticle TmpEffect =
            (PooledParticle)Instantiate(Pt_WatermelonJuice, new Vector3(0, 5000, 0), Quaternion.identity);

        TmpEffect.Init();

        TmpEffect.transform.parent = transform;
        listPooledWatermelonJuice.Add(TmpEffect);

        return TmpEffect;
    }
    PooledParticle GetPooledBananaJuice()
    {
        for (int i = 0; i < listPooledBananaJuice.Count; i++)
        {
            if (listPooledBananaJuice[i].gameObject.activeInHierarchy == false)
            {
                return listPooledBananaJuice[i];
            }
        }

        PooledParticle TmpEffect =
            (PooledParticle)Instantiate(Pt_BananaJuice, new Vector3(0, 5000, 0), Quaternion.identity);

        TmpEffect.Init();

        TmpEffect.transform.parent = transform;
        listPooledBananaJuice.Add(TmpEffect);

        return TmpEffect;
    }
    PooledParticle GetPooledKiwanoJuice()
    {
        for (int i = 0; i < listPooledKiwanoJuice.Count; i++)
        {
            if (listPooledKiwanoJuice[i].gameObject.activeInHierarchy == false)
            {
                return listPooledKiwanoJuice[i];
            }
        }

        PooledParticle TmpEffect =
            (PooledParticle)Instantiate(Pt_KiwanoJuice, new Vector3(0, 5000, 0), Quaternion.identity);

        TmpEffect.Init();

        TmpEffect.transform.parent = transform;
        listPooledKiwanoJuice.Add(TmpEffect);

        return TmpEffect;
    }



    /// <summary>
    /// Pre-creates Count hidden cutting effects so the first slices do not instantiate.
    /// </summary>
    public void InitPoolListEffectCutting(int Count)
    {
        // Clear only drops the list's references; objects created earlier are not destroyed by it.
        listPooledEffectCutting.Clear();
        for (int i = 0; i < Count; i++)
        {
            Boom TmpEffect = (Boom)Instantiate(Pt_Cutting, new Vector3(0f, 5000f, 0f), Quaternion.identity);
            listPooledEffectCutting.Add(TmpEffect);
            TmpEffect.OffActive();
        }
    }
    /// <summary>
    /// Unlike the juice getters, a new cutting effect gets no Init and no parent here;
    /// CreateEffect_Cutting and CreateEffect_Juice activate it with OnActive.
    /// </summary>
    Boom GetPooledEffectCutting()
    {
        for (int i = 0; i < listPooledEffectCutting.Count; i++)
        {
            if (listPooledEffectCutting[i].gameObject.activeInHierarchy == false)
            {
                return listPooledEffectCutting[i];
            }
        }

        // A newly instantiated entry is not passed through OffActive, so it keeps whatever active
        // state the instance has when it is returned.
        Boom TmpEffect = (Boom)Instantiate(Pt_Cutting, new Vector3(0f, 5000f, 0f), Quaternion.identity);
        listPooledEffectCutting.Add(TmpEffect);

        return TmpEffect;
    }

	//========================================================================================================

    public void CreateEffectDangerousJuice(Vector3 SpawnPos)
    {
        // Takes a pooled dangerous-juice effect and lets its OnActive place it at SpawnPos.
        DangerousJuice TmpEffect = GetPooledEffectDangerousJuice();
        if (TmpEffect != null)
        {
            TmpEffect.OnActive(SpawnPos);
        }
    }

    /// <summary>
    /// Prewarms the dangerous-juice pool, turning each copy off with OffActive so it counts as
    /// free.
    /// </summary>
    public void InitPoolListEffectDangerousJuice(int Count)
    {
        listPooledDangerousJuice.Clear();
        for (int i = 0; i < Count; i++)
        {
            var TmpEffect = (DangerousJuice)
                Instantiate(Pt_DangerousJuice, new Vector3(0f, 5000f, 0f), Quaternion.identity);
            TmpEffect.OffActive();

            listPooledDangerousJuice.Add(TmpEffect);
        }
    }
    /// <summary>
    /// Returns the first inactive dangerous-juice effect, or a new one at y 5000 added to the pool.
    /// </summary>
    DangerousJuice GetPooledEffectDangerousJuice()
    {
        for (int i = 0; i < listPooledDangerousJuice.Count; i++)
        {
            if (listPooledDangerousJuice[i].gameObject.activeInHierarchy == false)
            {
                return listPooledDangerousJuice[i];
            }
        }

        DangerousJuice TmpEffect =
            (DangerousJuice)Instantiate(Pt_DangerousJuice, new Vector3(0f, 5000f, 0f), Quaternion.identity);
        listPooledDangerousJuice.Add(TmpEffect);

        return TmpEffect;
    }
    //========================================================================================================

    public void CreateEffect_BreakIceBig(Vector3 TmpPos)
    {
        // Break effects are instantiated fresh each time and are not pooled.
        Instantiate(Pt_BreakIceBig, TmpPos, Quaternion.identity);
    }

    public void CreateEffect_BreakIceSmall(Vector3 TmpPos)
    {
        Instantiate(Pt_BreakIceSmall, TmpPos, Quaternion.identity);
    }

    public void CreateEffect_BreakRock(Vector3 TmpPos)
    {
        Instantiate(Pt_BreakRock, TmpPos, Quaternion.identity);
        // A broken rock also spawns the pooled rock-hit effect, which applies its own -5 z offset.
        CreateEffectHitRock(TmpPos);
    }

    //========================================================================================================

    void PlayAudio_Juice()
    {
        // Does nothing when sound is off. With an empty clip array nothing plays either.
        if (!Setting.isSound) return;
        // The integer Range excludes its upper bound, so the index stays between 0 and Length - 1.
        if (AC_Juice.Length > 0) AS_Juice.PlayOneShot(AC_Juice[UnityEngine.Random.Range(0, AC_Juice.Length)]);
    }
	
	//========================================================================================================

    public void LookAtTarget(Transform Tf, Vector3 TargetPos)
    {
        // Converting the target into the transform's local space makes the angle relative to its
        // current facing.
        Vector3 dir = Tf.InverseTransformPoint(TargetPos);
        // Atan2(x, y) measures the angle from local up toward local right. For example, a target
        // at local (1, 0) gives 90 degrees.
        float angle = Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
        // Rotating about Z by the negative angle turns local up onto the target: in the example,
        // -90 degrees swings up to point right.
        Tf.Rotate(0, 0, -angle);
    }
    /// <summary>
    /// Same turn as LookAtTarget, but with the direction negated so that local up points away from
    /// the target. Surface effects use this to face outward from a centre point.
    /// </summary>
    public void LookAtOppositeTarget(Transform Tf, Vector3 TargetPos)
    {
        // Negating the local point mirrors it through the object. For example, a target at local
        // (0, -1) becomes (0, 1), which gives angle 0 and no rotation.
        Vector3 dir = -Tf.transform.InverseTransformPoint(TargetPos);
        float angle = Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
        Tf.Rotate(0, 0, -angle);
    }
    //========================================================================================================

    public void StartFever()
    {
        // The fever flag is set at once, while the flash and the background swap follow in the
        // coroutine.
        Mng_Score.instance.OnFever = true;
        // The flash coroutine also kills all enemies when it reaches full brightness, so starting
        // fever clears the field.
        StartCoroutine(StartFeverInCoroutine());
    }

    /// <summary>
    /// The 0.25 s wait lets the flash brighten before the map is swapped for the fever background.
    /// </summary>
    IEnumerator StartFeverInCoroutine()
    {
        BlingWhiteEffect(1, 80f);
        yield return new WaitForSeconds(0.25f);

        // The map is hidden after the fever background appears; StopFeverInCoroutine restores them
        // in reverse order.
        instance.managerFever.Appear();
        instance.GO_Map.SetActive(false);
    }

    public void StopFever()
    {
        // Clears the fever flag at once and then runs the same flash and 0.25 s swap back to the
        // map.
        Mng_Score.instance.OnFever = false;
        StartCoroutine(StopFeverInCoroutine());
    }

    /// <summary>
    /// The map is shown again before the fever background is told to disappear.
    /// </summary>
    IEnumerator StopFeverInCoroutine()
    {
        BlingWhiteEffect(1, 80f);
        yield return new WaitForSeconds(0.25f);

        instance.GO_Map.SetActive(true);
        instance.managerFever.Disappear();
    }

    /// <summary>
    /// Starts the flash coroutine. Overlapping calls each drive the same PS_WhiteBling, and the
    /// first to finish hides it.
    /// </summary>
    public void BlingWhiteEffect(int Direction, float Speed)
    {
        StartCoroutine(BlingWhiteEffectInCoroutine(Direction, Speed));
    }

    /// <summary>
    /// The coroutine scales and fades the flash sprite; at full brightness it kills enemies, and at
    /// the end it re-enables the wave spawner. A positive Direction grows the sprite from 0 to
    /// MaxSize, and any other value shrinks it from MaxSize to 0.
    /// </summary>
    IEnumerator BlingWhiteEffectInCoroutine(int Direction, float Speed)
    {
        // Speed and MaxSize are both scaled by ScreenRate, so the ratio and the flash's duration
        // do not depend on screen size.
        Speed *= Mng_Resolution.ScreenRate;

        // The flash grows to 40 units times ScreenRate.
        float MaxSize = 40f * Mng_Resolution.ScreenRate;
        Color TmpColor = PS_WhiteBling.Color;
        TmpColor.a = 0f;
        // ColorSpeed is set so that alpha goes up and back down during one full sweep of size.
        // With Speed 80 and a ScreenRate of 1, MaxSize is 40 and ColorSpeed is 4 per second: alpha
        // peaks after 0.25 s, at size 20, and returns to 0 near size 40.
        float ColorSpeed = (1f / (MaxSize / Speed)) * 2f;

        float TmpSize;
        // Shrinking starts at full size and negates Speed, so the same accumulation below counts
        // down.
        if (Direction > 0)
        {
            TmpSize = 0f;
        }
        else
        {
            TmpSize = MaxSize;
            Speed *= -1f;
        }

        // Alpha starts at 0 in both directions, so the sprite fades in whichever way its size
        // moves.
        PS_WhiteBling.gameObject.SetActive(true);
        while (true)
        {
            // The size step comes first, and the loop ends as soon as it passes its limit, before
            // colour is touched for that step.
            TmpSize += Time.deltaTime * Speed;
            if (Speed > 0f)
            {
                if (TmpSize < MaxSize)
                {
                    PS_WhiteBling.transform.localScale = Vector3.one * TmpSize;
                }
                else
                {
                    break;
                }
            }
            else
            {
                if (TmpSize > 0f)
                {
                    PS_WhiteBling.transform.localScale = Vector3.one * TmpSize;
                }
                else
                {
                    break;
                }
            }

            // Alpha follows a triangle: it rises while ColorSpeed is positive and falls after the
            // flip below.
            TmpColor.a += Time.deltaTime * ColorSpeed;
            PS_WhiteBling.Color = TmpColor;

            // The peak branch runs each time alpha rises to 1, and the clear below runs with it.
            if (ColorSpeed > 0f)
            {
                if (TmpColor.a >= 1f)
                {
                    ColorSpeed *= -1f;

                    // The pause holds the flash at full brightness. TmpSize does not advance while
                    // it waits, because growth is tied to the loop's own steps.
                    yield return new WaitForSeconds(.1f);


                    // All enemies are killed at the peak. The second flag is false during a fever
                    // wave and true otherwise; in every case the first argument is false.
                    if (Mng_Wave.waveType == WaveCategory.Fever)
                        Spawner_Enemies.instance.KillAllEnemies(false, false);
                    else
                        Spawner_Enemies.instance.KillAllEnemies(false, true);
                }
            }
            else
            {
                // If alpha falls to 0 before the size sweep ends, it starts rising again and can
                // reach another peak.
                if (TmpColor.a <= 0f)
                {
                    ColorSpeed *= -1f;
                }
            }

            // Each step waits for the next fixed update.
            yield return new WaitForFixedUpdate();
        }


        // Once the size sweep ends, the sprite is hidden and the wave spawner is switched back on.
        PS_WhiteBling.gameObject.SetActive(false);
        Mng_Wave.OnSpawner = true;
    }





    //==========================================================================================

    public void CreateEffectEatingSeed(Vector3 SpawnPos)
    {
        // Reuses or creates a seed effect, activates it at SpawnPos, and turns it to face away
        // from Earth's centre.
        GameObject TmpEffect = GetPooledEffectEatingSeed();
        if (TmpEffect != null)
        {
            TmpEffect.transform.position = SpawnPos;
            TmpEffect.SetActive(true);

            // The rotation is applied after positioning, because LookAtOppositeTarget measures
            // from the effect's current position.
            LookAtOppositeTarget(TmpEffect.transform, Mng_Earth.Tf_CenterOfEarth.position);
        }
    }

    /// <summary>
    /// Prewarms the seed pool with inactive copies at y 5000.
    /// </summary>
    public void InitPoolListEffectEatingSeed(int Count)
    {
        // Clearing forgets earlier entries without destroying them.
        listPooledEffectEatingSeed.Clear();
        for (int i = 0; i < Count; i++)
        {
            GameObject TmpEffect =
                (GameObject)Instantiate(Pf_EffectEatingSeed, new Vector3(0f, 5000f, 0f), Quaternion.identity);
            listPooledEffectEatingSeed.Add(TmpEffect);
            TmpEffect.SetActive(false);
        }
    }
    /// <summary>
    /// Returns the first inactive seed effect, or appends a new instance, which stays active.
    /// </summary>
    GameObject GetPooledEffectEatingSeed()
    {
        for (int i = 0; i < listPooledEffectEatingSeed.Count; i++)
        {
            if (listPooledEffectEatingSeed[i].gameObject.activeInHierarchy == false)
            {
                return listPooledEffectEatingSeed[i];
            }
        }

        GameObject TmpEffect =
            (GameObject)Instantiate(Pf_EffectEatingSeed, new Vector3(0f, 5000f, 0f), Quaternion.identity);
        listPooledEffectEatingSeed.Add(TmpEffect);

        return TmpEffect;
    }

    //==========================================================================================

    public void CreateEffectSpawnEnemy(EnemiesType enemyType, Vector3 SpawnPos)
    {
        // A new spawn effect is created each time, and Init receives the enemy type.
        Effect_SpawnEnemy TmpEffect = (Effect_SpawnEnemy)Instantiate(Pf_EffectSpawnEnemy, SpawnPos, Quaternion.identity);
        if (TmpEffect != null)
        {
            TmpEffect.Init(enemyType);
        }
    }

	/// <summary>
	/// Shot hits reuse the die-enemy pool. The effect is activated before PlayShotAnim so the
	/// animation runs on an active object.
	/// </summary>
	public void CreateEffectShotEnemy(Vector3 SpawnPos, Quaternion TmpRot, bool IsCritical)
	{
		Effect_DieEnemy TmpEffect				= GetPooledEffectDieEnemy();
		if(TmpEffect != null)
		{
			TmpEffect.transform.position		= SpawnPos;
			TmpEffect.transform.rotation		= TmpRot;

			TmpEffect.gameObject.SetActive(true);
			TmpEffect.PlayShotAnim(IsCritical);
		}
	}

    /// <summary>
    /// Prewarms the die-enemy pool; OffActive makes each entry count as free.
    /// </summary>
    public void InitPoolListEffectDieEnemy(int Count)
    {
        listPooledEffectDieEnemy.Clear();
        for (int i = 0; i < Count; i++)
        {
            Effect_DieEnemy TmpEffect = (Effect_DieEnemy)
                Instantiate(Pf_EffectDieEnemy, new Vector3(0f, 5000f, 0f), Quaternion.identity);
            listPooledEffectDieEnemy.Add(TmpEffect);
            TmpEffect.OffActive();
        }
    }
    /// <summary>
    /// Returns the first inactive die-enemy effect, or a new one appended to the pool.
    /// </summary>
    Effect_DieEnemy GetPooledEffectDieEnemy()
    {
        for (int i = 0; i < listPooledEffectDieEnemy.Count; i++)
        {
            if (listPooledEffectDieEnemy[i].gameObject.activeInHierarchy == false)
            {
                return listPooledEffectDieEnemy[i];
            }
        }

        Effect_DieEnemy TmpEffect =
            (Effect_DieEnemy)Instantiate(Pf_EffectDieEnemy, new Vector3(0f, 5000f, 0f), Quaternion.identity);
        listPooledEffectDieEnemy.Add(TmpEffect);

        return TmpEffect;
    }

    //==========================================================================================

    public void CreateEffectShakeBoom(Vector3 SpawnPos)
    {
        // Shaker explosions are instantiated fresh each time and are not pooled.
        Instantiate(Pf_EffectShakerBoom, SpawnPos, Quaternion.identity);
    }

    //==========================================================================================

    public SkeletonEffectParent CreateEffectShield(Transform Tf_Target, ShieldDirection direction)
    {
        // Stays null if instantiation fails, so callers must handle a null result.
        SkeletonEffectParent EffectShield = null;

        // The shield is created at the target's position and configured for the requested
        // direction before it is parented.
        Effect_Shield TmpEffect = (Effect_Shield)Instantiate(Pf_EffectShield, Tf_Target.position, Quaternion.identity);
        if (TmpEffect != null)
        {
            TmpEffect.Init(direction);

            // Parenting makes the shield follow the target. The local z of -1 places it one unit
            // toward negative z from the target.
            TmpEffect.transform.parent = Tf_Target;
            TmpEffect.transform.localPosition = new Vector3(0, 0, -1);

            // The caller receives the shield's SkeletonEffectParent component, or null if the
            // prefab has none, and owns the shield from then on.
            EffectShield = TmpEffect.GetComponent<SkeletonEffectParent>();
        }

        return EffectShield;
    }

    //==========================================================================================

    public void CreateEffectHitEarth(Vector3 SpawnPos)
    {
        // Earth hits are not pooled; each one is turned so its local up points away from Earth's
        // centre.
        GameObject TmpEffect = (GameObject)Instantiate(Pt_EffectHitEarth, SpawnPos, Quaternion.identity);
        if (TmpEffect != null)
        {
            LookAtOppositeTarget(TmpEffect.transform, Mng_Earth.Tf_CenterOfEarth.position);
        }
    }

    //==========================================================================================

    public void CreateEffectHitShip(Vector3 SpawnPos, Vector3 LookAtPos)
    {
        // Ship hits are not pooled and are turned to point away from LookAtPos.
        GameObject TmpEffect = (GameObject)Instantiate(Pt_EffectHitShip, SpawnPos, Quaternion.identity);
        if (TmpEffect != null)
        {
            LookAtOppositeTarget(TmpEffect.transform, LookAtPos);
        }
    }

    //==========================================================================================

    public void CreateEffectHitEnemy(Vector3 SpawnPos)
    {
        // The hit is shifted 5 units toward negative z from the enemy position, matching the juice
        // offset.
        SpawnPos.z -= 5;

        // Taken from the hit-enemy pool, then placed and activated; it becomes reusable once
        // something deactivates it.
        GameObject TmpEffect = GetPooledEffectEffectHitEnemy();
        if (TmpEffect != null)
        {
            TmpEffect.transform.position = SpawnPos;
            TmpEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Prewarms the hit-enemy pool with inactive copies at y 5000.
    /// </summary>
    public void InitPoolListEffectHitEnemy(int Count)
    {
        listPooledEffectHitEnemy.Clear();
        for (int i = 0; i < Count; i++)
        {
            GameObject TmpEffect =
                (GameObject)Instantiate(Pt_EffectHitEnemy, new Vector3(0f, 5000f, 0f), Quaternion.identity);
            listPooledEffectHitEnemy.Add(TmpEffect);
            TmpEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the first inactive hit effect, or a new instance added to the pool.
    /// </summary>
    GameObject GetPooledEffectEffectHitEnemy()
    {
        for (int i = 0; i < listPooledEffectHitEnemy.Count; i++)
        {
            if (listPooledEffectHitEnemy[i].gameObject.activeInHierarchy == false)
            {
                return listPooledEffectHitEnemy[i];
            }
        }

        GameObject TmpEffect =
            (GameObject)Instantiate(Pt_EffectHitEnemy, new Vector3(0f, 5000f, 0f), Quaternion.identity);
        listPooledEffectHitEnemy.Add(TmpEffect);

        return TmpEffect;
    }
    //==========================================================================================

    public void CreateEffectHitIcedEnemy(Vector3 SpawnPos)
    {
        // Same flow as CreateEffectHitEnemy, using the iced-hit pool.
        SpawnPos.z -= 5;

        GameObject TmpEffect = GetPooledEffectEffectHitIcedEnemy();
        if (TmpEffect != null)
        {
            TmpEffect.transform.position = SpawnPos;
            TmpEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Prewarms the iced-hit pool with inactive copies.
    /// </summary>
    public void InitPoolListEffectHitIcedEnemy(int Count)
    {
        listPooledEffectHitIcedEnemy.Clear();
        for (int i = 0; i < Count; i++)
        {
            GameObject TmpEffect =
                (GameObject)Instantiate(Pt_EffectHitIcedEnemy, new Vector3(0f, 5000f, 0f), Quaternion.identity);
            listPooledEffectHitIcedEnemy.Add(TmpEffect);
            TmpEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the first inactive iced-hit effect, or a new instance appended to the pool.
    /// </summary>
    GameObject GetPooledEffectEffectHitIcedEnemy()
    {
        for (int i = 0; i < listPooledEffectHitIcedEnemy.Count; i++)
        {
            if (listPooledEffectHitIcedEnemy[i].gameObject.activeInHierarchy == false)
            {
                return listPooledEffectHitIcedEnemy[i];
            }
        }

        GameObject TmpEffect =
            (GameObject)Instantiate(Pt_EffectHitIcedEnemy, new Vector3(0f, 5000f, 0f), Quaternion.identity);
        listPooledEffectHitIcedEnemy.Add(TmpEffect);

        return TmpEffect;
    }
    //==========================================================================================

    public void CreateEffectHitRock(Vector3 SpawnPos)
    {
        // Rock hits use the same -5 z offset; CreateEffect_BreakRock also routes through here.
        SpawnPos.z -= 5;

        GameObject TmpEffect = GetPooledEffectEffectHitRock();
        if (TmpEffect != null)
        {
            TmpEffect.transform.position = SpawnPos;
            TmpEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Prewarms the rock-hit pool with inactive copies.
    /// </summary>
    public void InitPoolListEffectHitRock(int Count)
    {
        listPooledEffectHitRock.Clear();
        for (int i = 0; i < Count; i++)
        {
            GameObject TmpEffect =
                (GameObject)Instantiate(Pt_EffectHitRock, new Vector3(0f, 5000f, 0f), Quaternion.identity);
            listPooledEffectHitRock.Add(TmpEffect);
            TmpEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the first inactive rock-hit effect, or a new instance appended to the pool.
    /// </summary>
    GameObject GetPooledEffectEffectHitRock()
    {
        for (int i = 0; i < listPooledEffectHitRock.Count; i++)
        {
            if (listPooledEffectHitRock[i].gameObject.activeInHierarchy == false)
            {
                return listPooledEffectHitRock[i];
            }
        }

        GameObject TmpEffect =
            (GameObject)Instantiate(Pt_EffectHitRock, new Vector3(0f, 5000f, 0f), Quaternion.identity);
        listPooledEffectHitRock.Add(TmpEffect);

        return TmpEffect;
    }




    /// <summary>
    /// Prewarms the danger-alarm pool; callers take entries through the public getter and position
    /// them themselves.
    /// </summary>
    public void InitPoolListEffectDangerAlram(int Count)
    {
        listPooledDangerAlram.Clear();
        for (int i = 0; i < Count; i++)
        {
            Effect_DangerAlarm TmpEffect =
                (Effect_DangerAlarm)Instantiate(Pf_DangerAlram, new Vector3(0f, 5000f, 0f), Quaternion.identity);
            listPooledDangerAlram.Add(TmpEffect);

            TmpEffect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Public pool access: this only returns an alarm, and the caller must place and activate it.
    /// </summary>
    public Effect_DangerAlarm GetPooledEffectEffectDangerAlram()
    {
        for (int i = 0; i < listPooledDangerAlram.Count; i++)
        {
            if (listPooledDangerAlram[i].gameObject.activeInHierarchy == false)
            {
                return listPooledDangerAlram[i];
            }
        }

        Effect_DangerAlarm TmpDangerAlram = 
            (Effect_DangerAlarm)Instantiate(Pf_DangerAlram, new Vector3(0f, 5000f, 0f), Quaternion.identity);
        listPooledDangerAlram.Add(TmpDangerAlram);

        return TmpDangerAlram;
    }

    
    /// <summary>
    /// Prewarms the enemy-ice pool with inactive copies at y 5000.
    /// </summary>
    public void InitPoolListEffectEnemyIced(int Count)
    {
        listPooledEnemyIced.Clear();
        for (int i = 0; i < Count; i++)
        {
            Effect_EnemyIced TmpEffect =
                (Effect_EnemyIced)Instantiate(Pf_EnemyIced, new Vector3(0f, 5000f, 0f), Quaternion.identity);
            listPooledEnemyIced.Add(TmpEffect);

            TmpEffect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Public pool access; the caller configures and activates the returned ice effect.
    /// </summary>
    public Effect_EnemyIced GetPooledEffectEffectEnemyIced()
    {
        for (int i = 0; i < listPooledEnemyIced.Count; i++)
        {
            if (listPooledEnemyIced[i].gameObject.activeInHierarchy == false)
            {
                return listPooledEnemyIced[i];
            }
        }

        Effect_EnemyIced TmpEnemyIced = 
            (Effect_EnemyIced)Instantiate(Pf_EnemyIced, new Vector3(0f, 5000f, 0f), Quaternion.identity);
        listPooledEnemyIced.Add(TmpEnemyIced);

        return TmpEnemyIced;
    }

    


    /// <summary>
    /// Prewarms the enemy-state pool with inactive copies.
    /// </summary>
    public void InitPoolListEffectEnemyState(int Count)
    {
        listPooledEnemyState.Clear();
        for (int i = 0; i < Count; i++)
        {
            SkeletonEnemyState TmpEffect =
                (SkeletonEnemyState)Instantiate(Pf_EnemyState, new Vector3(0f, 5000f, 0f), Quaternion.identity);
            listPooledEnemyState.Add(TmpEffect);

            TmpEffect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the first inactive state marker, or a new instance; GetEnemyState is the configured
    /// path.
    /// </summary>
    public SkeletonEnemyState GetPooledEffectEffectEnemyState()
    {
        for (int i = 0; i < listPooledEnemyState.Count; i++)
        {
            if (listPooledEnemyState[i].gameObject.activeInHierarchy == false)
            {
                return listPooledEnemyState[i];
            }
        }

        SkeletonEnemyState TmpEnemyState =
            (SkeletonEnemyState)Instantiate(Pf_EnemyState, new Vector3(0f, 5000f, 0f), Quaternion.identity);
        listPooledEnemyState.Add(TmpEnemyState);

        return TmpEnemyState;
    }

    /// <summary>
    /// Attaches a pooled state marker to an enemy and selects its look from State. Codes 0 to 3 map
    /// to slow, electricity, ice and fire; any other value leaves the marker shown by Appear with
    /// no state call.
    /// </summary>
    public SkeletonEnemyState GetEnemyState(Transform Tf_Enemy, int State, float localSize, float localHeight)
    {
        SkeletonEnemyState TmpEffect = GetPooledEffectEffectEnemyState();

        // Reparenting moves the marker onto the enemy, so it follows the enemy until something
        // deactivates it.
        TmpEffect.transform.parent = Tf_Enemy;
        TmpEffect.transform.localScale = Vector3.one;
        // The scale is reset after parenting so the marker does not keep the size of a previous
        // use, and it is placed two units toward negative z from the enemy origin.
        TmpEffect.transform.localPosition = new Vector3(0f, 0f, -2f);
        TmpEffect.Appear(localSize, localHeight);

        // The switch runs after Appear, so the state call acts on a marker that has already been
        // sized and placed.
        switch (State)
        {
            case 0:
                TmpEffect.Slow();
                break;

            case 1:
                TmpEffect.Electricity();
                break;

            case 2:
                TmpEffect.Ice();
                break;

            case 3:
                TmpEffect.Fire();
                break;
        }

        return TmpEffect;
    }





    /// <summary>
    /// Prewarms the bomb item pool; OffActive makes each entry count as free.
    /// </summary>
    public void InitPoolListItemBomb(int Count)
    {
        listPooledItemBomb.Clear();
        for (int i = 0; i < Count; i++)
        {
            Item_Bomb TmpEffect =
                (Item_Bomb)Instantiate(Pf_ItemBomb, new Vector3(0f, 5000f, 0f), Quaternion.identity);
            listPooledItemBomb.Add(TmpEffect);

            TmpEffect.OffActive();
        }
    }

    /// <summary>
    /// Public bomb pool access: it returns the first inactive bomb or a new one, and the caller
    /// places and activates it.
    /// </summary>
    public Item_Bomb GetPooledItemBomb()
    {
        for (int i = 0; i < listPooledItemBomb.Count; i++)
        {
            if (listPooledItemBomb[i].gameObject.activeInHierarchy == false)
            {
                return listPooledItemBomb[i];
            }
        }

        Item_Bomb TmpBomb =
            (Item_Bomb)Instantiate(Pf_ItemBomb, new Vector3(0f, 5000f, 0f), Quaternion.identity);
        listPooledItemBomb.Add(TmpBomb);

        return TmpBomb;
    }
}
