using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 웨이브 매니저 (scene 3). Init reads the stage's sheet (Resources "TextAssets/LevelDesign/Missions/"
/// + NormalWaveData.GetSheetFileName, or episode_waveLevel for survival and pet party) through
/// NormalWaveData and sets the map, weather and earth it asks for; StartWave starts the spawner
/// clock and hands every wave's spawns to the spawners of Spawner_Enemies in time order. The waves
/// then come out over time; once the last one is out and every enemy is gone (or the last boss
/// dies) the stage is cleared through GameManager.FinishGame(true). Survival and pet party go on
/// with the next wave sheet instead.
/// </summary>
public class Mng_Wave : MonoBehaviour
{
	public static PlayType		playType			= PlayType.Normal;
	public static WaveCategory	waveType			= WaveCategory.Normal;

	// 살아있는 적 수 (바위 제외), 보스 수
	public static int			CountOfEnemies		= 0;
	public static int			CountOfBoss			= 0;

	// 새로 나오는 적일수록 뒤로 (EnemiesBaseAI 가 z 를 정한다)
	public static int			ZLayer				= 0;

	// false 이면 스포너가 쉰다 (피버 연출 중, Mng_Effect 가 다시 켠다)
	public static bool			OnSpawner			= true;

	// 지금 웨이브 구간의 길이와 끝 (스포너 시간, Mng_Timer.GetWaveProgressRate)
	public static float			WaveLastTime		= 0f;
	public static float			NextWaveStartTime	= 0f;

	// 지나간 웨이브 구간 수 (서바이벌은 웨이브 시트 번호)
	public static SInt			WaveLevel			= new SInt();

	public const string			SheetPath			= "TextAssets/LevelDesign/Missions/";

	public NormalWaveData		waveData;

	public AudioSource			AS_BGMNormal;
	public AudioSource			AS_BGMBoss;

	public bool					IsLoaded			= false;
	public bool					IsStarted			= false;
	public bool					IsCleared			= false;

	// 스포너 시간 기준 마지막 웨이브의 끝
	public float				StageEndTime		= 0f;

	// 피버 웨이브의 길이 (초): 시트의 웨이브 구분선마다 한 번
	public float				FeverLastTime		= 8f;
	public float				FeverEndTime		= 0f;

	private bool				HasBoss				= false;
	private bool				IsChangingWave		= false;
	private int					PendingCount		= 0;
	private float				ClearWaitingTime	= 0f;
	private float				BossWaitingTime		= 0f;

	private List<ReservedWave>	listReserved		= new List<ReservedWave>();
	private List<WaveOfBoss>	listBossOnStage		= new List<WaveOfBoss>();
	private List<float>			listCutLine			= new List<float>();

	// 스포너가 따로 없는 웨이브 (보스, 드랍쉽, 하나씩 나오는 그 밖의 몹)
	private class ReservedWave
	{
		public float		TimeOfSpawn;
		public WaveBase		wave;
	}

	#region Basic

	void Awake()
	{
		ResetStaticValues();
		playType = PlayType.Normal;

		AS_BGMNormal				= gameObject.AddComponent("AudioSource") as AudioSource;
		AS_BGMNormal.clip			= Resources.Load("Sounds/40_Play/BGM/BGM_normal", typeof(AudioClip)) as AudioClip;
		AS_BGMNormal.panLevel		= 0f;
		AS_BGMNormal.loop			= true;
		AS_BGMNormal.volume			= 0.5f;
		AS_BGMNormal.playOnAwake	= false;

		AS_BGMBoss					= gameObject.AddComponent("AudioSource") as AudioSource;
		AS_BGMBoss.clip				= Resources.Load("Sounds/40_Play/BGM/BGM_boss", typeof(AudioClip)) as AudioClip;
		AS_BGMBoss.panLevel			= 0f;
		AS_BGMBoss.loop				= true;
		AS_BGMBoss.volume			= 0f;
		AS_BGMBoss.playOnAwake		= false;
	}

	static void ResetStaticValues()
	{
		waveType = WaveCategory.Normal;
		CountOfEnemies = 0;
		CountOfBoss = 0;
		ZLayer = 0;
		OnSpawner = true;
		WaveLastTime = 0f;
		NextWaveStartTime = 0f;
		WaveLevel.set(0);
	}

	/// <summary>
	/// Called when an enemy leaves play; never goes below zero.
	/// </summary>
	public static void DecreaseCountOfEnemies()
	{
		CountOfEnemies--;
		if (CountOfEnemies < 0)
		{
			CountOfEnemies = 0;
		}
	}

	#endregion

	#region Sheet

	/// <summary>
	/// Reads the sheet of the stage GameManager holds and sets up the scene from it (map, day
	/// time, weather, earth, ships). Call once the play scene is loaded, before StartWave.
	/// </summary>
	public void Init()
	{
		ResetStaticValues();
		IsStarted = false;
		IsCleared = false;
		IsChangingWave = false;
		PendingCount = 0;
		listReserved.Clear();
		listBossOnStage.Clear();
		listCutLine.Clear();
		Mng_Timer.OnStopSpawner = false;

		if (waveData == null)
		{
			waveData = FindObjectOfType(typeof(NormalWaveData)) as NormalWaveData;
		}
		if (waveData == null)
		{
			waveData = gameObject.AddComponent<NormalWaveData>();
		}

		int TmpMissionLevel = GameManager.MissionLevel.get();
		int TmpEpisodeIndex = GameManager.EpisodeIndex.get();
		int TmpStageIndex = GameManager.StageIndex.get();

		playType = StageManager.GetPlayType(TmpMissionLevel, TmpEpisodeIndex, TmpStageIndex);

		IsLoaded = LoadSheet(TmpMissionLevel, TmpEpisodeIndex, TmpStageIndex);
		if (IsLoaded)
		{
			playType = waveData.playoptionData.playType;
		}

		ApplyStageSetting();
	}

	/// <summary>
	/// Mission sheets are named missionLevel_episode_stage; survival and pet party sheets
	/// episode_waveLevel. The sheets ship as plain JSON in the full-name layout (NormalWaveData
	/// also takes them encoded). A missing sheet leaves the loaded one as it was.
	/// </summary>
	private bool LoadSheet(int TmpMissionLevel, int TmpEpisodeIndex, int TmpStageIndex)
	{
		string SheetName = string.Empty;
		if (playType == PlayType.Survival || playType == PlayType.PetParty)
		{
			SheetName = Mng_Text.CombineString(TmpEpisodeIndex.ToString(), "_", WaveLevel.get().ToString());
		}
		else
		{
			SheetName = NormalWaveData.GetSheetFileName(TmpMissionLevel, TmpEpisodeIndex, TmpStageIndex);
		}

		TextAsset Sheet = Resources.Load(Mng_Text.CombineString(SheetPath, SheetName), typeof(TextAsset)) as TextAsset;
		if (Sheet == null)
		{
			FADebug.Log("There is no wave sheet : " + SheetName);
			return false;
		}

		waveData.ClearAll();
		waveData.LoadTextAsset(Sheet, true, true);
		return true;
	}

	private void ApplyStageSetting()
	{
		if (!IsLoaded)
			return;

		if (Mng_Effect.instance != null)
		{
			Mng_Effect.instance.CreateMap(waveData.MapIndex, waveData.dayTime);
			Mng_Effect.instance.SetWeather(waveData.weather, waveData.WeatherRate, waveData.MinWeatherEffectTime, waveData.MaxWeatherEffectTime, waveData.weatherValue);
		}

		if (Mng_Earth.instance != null)
		{
			Mng_Earth.instance.SetEarthPosition(playType, waveData.playoptionData.earthPosition, waveData.playoptionData.OceanHero_EarthMovingSpeed, waveData.playoptionData.OceanHero_EarthEndPos);
		}

		// 지켜야 할 우주선이 있는 스테이지만 우주선 스포너를 켠다.
		Spawner_Enemies spawner = Spawner_Enemies.instance;
		if (spawner != null && spawner.spawnerShip != null && waveData.listShip.Count > 0)
		{
			spawner.spawnerShip.On();
		}
	}

	#endregion

	#region Start

	/// <summary>
	/// Starts the stage's waves: the spawner clock starts at 0 (the sheet's StartTime) and runs
	/// to the sheet's FinishTime, or to the end of its last wave when it has none.
	/// </summary>
	public void StartWave()
	{
		if (IsStarted)
			return;

		IsStarted = true;
		IsCleared = false;
		waveType = WaveCategory.Normal;
		OnSpawner = true;

		Mng_Timer.StartTimer();
		Mng_Timer.OnStopSpawner = false;

		ReserveWaves(0f);

		AS_BGMNormal.volume = 0.5f;
		AS_BGMBoss.volume = 0f;
		if (Setting.isBGM)
		{
			AS_BGMNormal.Play();
		}
	}

	/// <summary>
	/// Hands the spawns of every wave of the loaded sheet to the spawners. Sheet time StartTime
	/// becomes spawner time TimeOffset; spawns before it are dropped.
	/// </summary>
	private void ReserveWaves(float TimeOffset)
	{
		listReserved.Clear();
		listCutLine.Clear();
		ClearWaitingTime = 0f;

		Spawner_Enemies spawner = Spawner_Enemies.instance;
		if (!IsLoaded || spawner == null)
		{
			StageEndTime = TimeOffset;
			Mng_Timer.SetWaveEndTime(0f);
			WaveLastTime = 1f;
			NextWaveStartTime = StageEndTime;
			return;
		}

		float SheetEndTime = GetSheetEndTime();
		List<float> listUsedTime;
		List<float> listTime;

		// 사과, 수박
		listUsedTime = new List<float>();
		for (int i = 0; i < waveData.listApple.Count; i++)
		{
			listTime = GetSpawnTimes(waveData.listApple[i], SheetEndTime, listUsedTime);
			for (int j = 0; j < listTime.Count; j++)
			{
				if (spawner.spawnerApple != null) spawner.spawnerApple.AddPattern(listTime[j], waveData.listApple[i]);
			}
		}
		listUsedTime = new List<float>();
		for (int i = 0; i < waveData.listWatermelon.Count; i++)
		{
			listTime = GetSpawnTimes(waveData.listWatermelon[i], SheetEndTime, listUsedTime);
			for (int j = 0; j < listTime.Count; j++)
			{
				if (spawner.spawnerWatermelon != null) spawner.spawnerWatermelon.AddPattern(listTime[j], waveData.listWatermelon[i]);
			}
		}

		// 오렌지
		listUsedTime = new List<float>();
		for (int i = 0; i < waveData.listOrange.Count; i++)
		{
			listTime = GetSpawnTimes(waveData.listOrange[i], SheetEndTime, listUsedTime);
			for (int j = 0; j < listTime.Count; j++)
			{
				if (spawner.spawnerOrange != null) spawner.spawnerOrange.AddPattern(listTime[j], waveData.listOrange[i]);
			}
		}

		// 딸기
		listUsedTime = new List<float>();
		for (int i = 0; i < waveData.listStrawberry.Count; i++)
		{
			listTime = GetSpawnTimes(waveData.listStrawberry[i], SheetEndTime, listUsedTime);
			for (int j = 0; j < listTime.Count; j++)
			{
				if (spawner.spawnerStrawberry != null) spawner.spawnerStrawberry.AddPattern(listTime[j], waveData.listStrawberry[i]);
			}
		}

		// 파인애플
		listUsedTime = new List<float>();
		for (int i = 0; i < waveData.listPineapple.Count; i++)
		{
			listTime = GetSpawnTimes(waveData.listPineapple[i], SheetEndTime, listUsedTime);
			for (int j = 0; j < listTime.Count; j++)
			{
				if (spawner.spawnerPineapple != null) spawner.spawnerPineapple.AddPineapplePattern(listTime[j], waveData.listPineapple[i]);
			}
		}

		// 복숭아
		listUsedTime = new List<float>();
		for (int i = 0; i < waveData.listPeach.Count; i++)
		{
			listTime = GetSpawnTimes(waveData.listPeach[i], SheetEndTime, listUsedTime);
			for (int j = 0; j < listTime.Count; j++)
			{
				if (spawner.spawnerPeach != null) spawner.spawnerPeach.AddPattern(listTime[j], waveData.listPeach[i]);
			}
		}

		// 바나나
		listUsedTime = new List<float>();
		for (int i = 0; i < waveData.listBanana.Count; i++)
		{
			listTime = GetSpawnTimes(waveData.listBanana[i], SheetEndTime, listUsedTime);
			for (int j = 0; j < listTime.Count; j++)
			{
				if (spawner.spawnerBanana != null) spawner.spawnerBanana.AddPattern(listTime[j], waveData.listBanana[i]);
			}
		}

		// 키와노
		listUsedTime = new List<float>();
		for (int i = 0; i < waveData.listKiwano.Count; i++)
		{
			listTime = GetSpawnTimes(waveData.listKiwano[i], SheetEndTime, listUsedTime);
			for (int j = 0; j < listTime.Count; j++)
			{
				if (spawner.spawnerKiwano != null) spawner.spawnerKiwano.AddPattern(listTime[j], waveData.listKiwano[i]);
			}
		}

		// 하나씩: 사과, 수박, 배는 그 스포너가, 나머지는 여기서
		listUsedTime = new List<float>();
		for (int i = 0; i < waveData.listOnebyOne.Count; i++)
		{
			WaveOfOnebyOne wave = waveData.listOnebyOne[i];
			listTime = GetSpawnTimes(wave, SheetEndTime, listUsedTime);
			for (int j = 0; j < listTime.Count; j++)
			{
				ReserveOnebyOne(listTime[j], wave);
			}
		}

		// 가로
		listUsedTime = new List<float>();
		for (int i = 0; i < waveData.listHorizontal.Count; i++)
		{
			listTime = GetSpawnTimes(waveData.listHorizontal[i], SheetEndTime, listUsedTime);
			for (int j = 0; j < listTime.Count; j++)
			{
				if (spawner.spawnerHorizontal != null) spawner.spawnerHorizontal.AddPattern(listTime[j], waveData.listHorizontal[i]);
			}
		}

		// 드랍쉽
		listUsedTime = new List<float>();
		for (int i = 0; i < waveData.listDropShip.Count; i++)
		{
			listTime = GetSpawnTimes(waveData.listDropShip[i], SheetEndTime, listUsedTime);
			for (int j = 0; j < listTime.Count; j++)
			{
				AddReserved(listTime[j], waveData.listDropShip[i]);
			}
		}

		// 스타프루트
		listUsedTime = new List<float>();
		for (int i = 0; i < waveData.listStarFruit.Count; i++)
		{
			listTime = GetSpawnTimes(waveData.listStarFruit[i], SheetEndTime, listUsedTime);
			for (int j = 0; j < listTime.Count; j++)
			{
				if (spawner.spawnerStarFruit != null) spawner.spawnerStarFruit.AddPattern(listTime[j], waveData.listStarFruit[i]);
			}
		}

		// 우주선
		listUsedTime = new List<float>();
		for (int i = 0; i < waveData.listShip.Count; i++)
		{
			listTime = GetSpawnTimes(waveData.listShip[i], SheetEndTime, listUsedTime);
			for (int j = 0; j < listTime.Count; j++)
			{
				if (spawner.spawnerShip != null) spawner.spawnerShip.AddPattern(listTime[j], waveData.listShip[i]);
			}
		}

		// 보스는 StartTime 에 한 번
		HasBoss = waveData.listBoss.Count > 0;
		for (int i = 0; i < waveData.listBoss.Count; i++)
		{
			AddReserved(waveData.listBoss[i].StartTime, waveData.listBoss[i]);
		}

		// 시트의 StartTime 앞은 버리고, StartTime 이 지금 스포너 시간이 되도록 민다.
		float TmpStartTime = waveData.StartTime;
		float TmpDeltaTime = TimeOffset - TmpStartTime;

		if (spawner.spawnerApple != null)
		{
			spawner.spawnerApple.ClearSpawnerBeforeCurrentTime(TmpStartTime);
			spawner.spawnerApple.AddCurrentTime(TmpDeltaTime);
		}
		if (spawner.spawnerWatermelon != null)
		{
			spawner.spawnerWatermelon.ClearSpawnerBeforeCurrentTime(TmpStartTime);
			spawner.spawnerWatermelon.AddCurrentTime(TmpDeltaTime);
		}
		if (spawner.spawnerPear != null)
		{
			spawner.spawnerPear.ClearSpawnerBeforeCurrentTime(TmpStartTime);
			spawner.spawnerPear.AddCurrentTime(TmpDeltaTime);
		}
		if (spawner.spawnerOrange != null)
		{
			spawner.spawnerOrange.ClearSpawnerBeforeCurrentTime(TmpStartTime);
			spawner.spawnerOrange.AddCurrentTime(TmpDeltaTime);
		}
		if (spawner.spawnerStrawberry != null)
		{
			spawner.spawnerStrawberry.ClearSpawnerBeforeCurrentTime(TmpStartTime);
			spawner.spawnerStrawberry.AddCurrentTime(TmpDeltaTime);
		}
		if (spawner.spawnerPineapple != null)
		{
			spawner.spawnerPineapple.ClearSpawnerBeforeCurrentTime(TmpStartTime);
			spawner.spawnerPineapple.AddCurrentTime(TmpDeltaTime);
		}
		if (spawner.spawnerPeach != null)
		{
			spawner.spawnerPeach.ClearSpawnerBeforeCurrentTime(TmpStartTime);
			spawner.spawnerPeach.AddCurrentTime(TmpDeltaTime);
		}
		if (spawner.spawnerBanana != null)
		{
			spawner.spawnerBanana.ClearSpawnerBeforeCurrentTime(TmpStartTime);
			spawner.spawnerBanana.AddCurrentTime(TmpDeltaTime);
		}
		if (spawner.spawnerKiwano != null)
		{
			spawner.spawnerKiwano.ClearSpawnerBeforeCurrentTime(TmpStartTime);
			spawner.spawnerKiwano.AddCurrentTime(TmpDeltaTime);
		}
		if (spawner.spawnerHorizontal != null)
		{
			spawner.spawnerHorizontal.ClearSpawnerBeforeCurrentTime(TmpStartTime);
			spawner.spawnerHorizontal.AddCurrentTime(TmpDeltaTime);
		}
		if (spawner.spawnerStarFruit != null)
		{
			spawner.spawnerStarFruit.ClearSpawnerBeforeCurrentTime(TmpStartTime);
			spawner.spawnerStarFruit.AddCurrentTime(TmpDeltaTime);
		}
		if (spawner.spawnerShip != null)
		{
			spawner.spawnerShip.ClearSpawnerBeforeCurrentTime(TmpStartTime);
			spawner.spawnerShip.AddCurrentTime(TmpDeltaTime);
		}

		for (int i = listReserved.Count - 1; i >= 0; i--)
		{
			if (listReserved[i].TimeOfSpawn < TmpStartTime)	listReserved.RemoveAt(i);
			else	listReserved[i].TimeOfSpawn += TmpDeltaTime;
		}

		for (int i = 0; i < waveData.listWaveCutLine.Count; i++)
		{
			float TmpCutTime = waveData.listWaveCutLine[i].StartTime + TmpDeltaTime;
			if (TmpCutTime > TimeOffset)
			{
				listCutLine.Add(TmpCutTime);
			}
		}
		listCutLine.Sort();

		StageEndTime = Mathf.Max(TimeOffset, SheetEndTime + TmpDeltaTime);
		Mng_Timer.SetWaveEndTime(StageEndTime - TimeOffset);

		NextWaveStartTime = (listCutLine.Count > 0) ? listCutLine[0] : StageEndTime;
		WaveLastTime = Mathf.Max(NextWaveStartTime - TimeOffset, 0.01f);
	}

	/// <summary>
	/// The sheet's FinishTime, or when it has none the end of its last wave that ends.
	/// </summary>
	private float GetSheetEndTime()
	{
		if (waveData.FinishTime > 0f)
		{
			return waveData.FinishTime;
		}

		List<WaveBase> listWave = new List<WaveBase>();
		listWave.AddRange(waveData.listApple);
		listWave.AddRange(waveData.listWatermelon);
		listWave.AddRange(waveData.listOrange);
		listWave.AddRange(waveData.listStrawberry);
		listWave.AddRange(waveData.listPineapple);
		listWave.AddRange(waveData.listPeach);
		listWave.AddRange(waveData.listBanana);
		listWave.AddRange(waveData.listKiwano);
		listWave.AddRange(waveData.listOnebyOne);
		listWave.AddRange(waveData.listHorizontal);
		listWave.AddRange(waveData.listDropShip);
		listWave.AddRange(waveData.listStarFruit);
		listWave.AddRange(waveData.listShip);

		float EndTime = waveData.StartTime;
		for (int i = 0; i < listWave.Count; i++)
		{
			if (listWave[i].LastTime >= 0f)
			{
				EndTime = Mathf.Max(EndTime, listWave[i].StartTime + listWave[i].LastTime);
			}
		}
		for (int i = 0; i < waveData.listBoss.Count; i++)
		{
			EndTime = Mathf.Max(EndTime, waveData.listBoss[i].StartTime);
		}

		return EndTime;
	}

	/// <summary>
	/// The spawn times of one wave (sheet time): from StartTime (put off by up to one interval
	/// when RandomStartTime) every MinIntervalTime to MaxIntervalTime seconds until its end, each
	/// kept with the chance RateOfSpawn. A spawn closer than PreventOverlap to one already taken by
	/// the same kind (listUsedTime) is put off until it is not.
	/// </summary>
	private List<float> GetSpawnTimes(WaveBase wave, float SheetEndTime, List<float> listUsedTime)
	{
		List<float> listTime = new List<float>();

		float EndTime = wave.StartTime + wave.LastTime;
		if (wave.LastTime < 0f)
		{
			EndTime = SheetEndTime;
		}

		float TmpTime = wave.StartTime;
		if (wave.RandomStartTime)
		{
			TmpTime += Random.Range(0f, Random.Range(wave.MinIntervalTime, wave.MaxIntervalTime));
		}

		// 시트가 잘못되어도 끝나도록 한 웨이브는 1000 번까지
		for (int Cnt = 0; Cnt < 1000 && TmpTime <= EndTime; Cnt++)
		{
			float SpawnTime = TmpTime;
			if (wave.PreventOverlap > 0f)
			{
				SpawnTime = GetTimeWithoutOverlap(listUsedTime, SpawnTime, wave.PreventOverlap);
			}

			if (SpawnTime <= EndTime && Random.Range(0f, 1f) <= wave.RateOfSpawn)
			{
				listTime.Add(SpawnTime);
				listUsedTime.Add(SpawnTime);
			}

			float Interval = Random.Range(wave.MinIntervalTime, wave.MaxIntervalTime);
			if (Interval <= 0f)
				break;

			TmpTime += Interval;
		}

		return listTime;
	}

	private float GetTimeWithoutOverlap(List<float> listUsedTime, float TmpTime, float Gap)
	{
		bool Moved = true;
		for (int Cnt = 0; Moved && Cnt < 100; Cnt++)
		{
			Moved = false;
			for (int i = 0; i < listUsedTime.Count; i++)
			{
				if (Mathf.Abs(listUsedTime[i] - TmpTime) < Gap)
				{
					TmpTime = listUsedTime[i] + Gap;
					Moved = true;
				}
			}
		}
		return TmpTime;
	}

	/// <summary>
	/// Apples, big apples, watermelons and pears go to their spawner as a one-by-one entry; other
	/// kinds come out from here.
	/// </summary>
	private void ReserveOnebyOne(float TmpTime, WaveOfOnebyOne wave)
	{
		Spawner_Enemies spawner = Spawner_Enemies.instance;

		AppleWatermelonPattern pattern = new AppleWatermelonPattern();
		pattern.TimeOfSpawn = TmpTime;
		pattern.Level = wave.Level;
		pattern.wayOfSpawn = WayOfSpawn.OnebyOne;
		pattern.levelOfDifficulty = LevelOfDifficulty.Easy;
		pattern.patternIndex = Random.Range(wave.MinCount, wave.MaxCount);
		pattern.IntervalTime = Random.Range(wave.MinTime, wave.MaxTime);
		pattern.SpawnPos = wave.SpawnPos;
		pattern.spawnType = wave.spawnType;
		pattern.spawnposX = wave.spawnposX;
		pattern.spawnposY = wave.spawnposY;
		pattern.XMin = wave.XMin;
		pattern.XMax = wave.XMax;
		pattern.YMin = wave.YMin;
		pattern.YMax = wave.YMax;
		pattern.RandomSpawn = wave.RandomSpawn;

		switch (wave.enemyType)
		{
			case EnemiesType.Apple:
				pattern.enemyClass = 0;
				if (spawner.spawnerApple != null) spawner.spawnerApple.AddPattern(pattern);
				break;
			case EnemiesType.AppleHard:
				pattern.enemyClass = 1;
				if (spawner.spawnerApple != null) spawner.spawnerApple.AddPattern(pattern);
				break;
			case EnemiesType.Watermelon:
				if (spawner.spawnerWatermelon != null) spawner.spawnerWatermelon.AddPattern(pattern);
				break;
			case EnemiesType.Pear:
				if (spawner.spawnerPear != null) spawner.spawnerPear.AddPattern(pattern);
				break;
			default:
				AddReserved(TmpTime, wave);
				break;
		}
	}

	private void AddReserved(float TmpTime, WaveBase wave)
	{
		int InsertIndex = listReserved.Count;
		for (int i = 0; i < listReserved.Count; i++)
		{
			if (TmpTime < listReserved[i].TimeOfSpawn)
			{
				InsertIndex = i;
				break;
			}
		}

		ReservedWave reserved = new ReservedWave();
		reserved.TimeOfSpawn = TmpTime;
		reserved.wave = wave;
		listReserved.Insert(InsertIndex, reserved);
	}

	#endregion

	#region Play

	void FixedUpdate()
	{
		if (!IsStarted || IsCleared || IsChangingWave)
			return;

		if (GameManager.gameState != GameState.Play)
			return;

		CheckFever();
		CheckBossRespawn();

		if (Mng_Timer.OnStopSpawner == false)
		{
			if (OnSpawner)
			{
				CheckSpawners();
				CheckReserved();
				CheckCutLine();

				if (Mng_Timer.SpawnerTime >= StageEndTime && IsSpawnFinished())
				{
					StopSpawner();
				}
			}
		}
		else if (!HasBoss)
		{
			// 마지막 웨이브가 다 나오고 적이 모두 없어지면 클리어 (스폰 사이의 빈틈은 기다린다)
			if (CountOfEnemies <= 0 && IsSpawnFinished())
			{
				ClearWaitingTime += Time.deltaTime;
				if (ClearWaitingTime >= 1.5f)
				{
					StageClear();
				}
			}
			else
			{
				ClearWaitingTime = 0f;
			}
		}
	}

	private void CheckSpawners()
	{
		Spawner_Enemies spawner = Spawner_Enemies.instance;
		if (spawner == null)
			return;

		if (spawner.spawnerApple != null) spawner.spawnerApple.CheckSpawn();
		if (spawner.spawnerWatermelon != null) spawner.spawnerWatermelon.CheckSpawn();
		if (spawner.spawnerPear != null) spawner.spawnerPear.CheckSpawn();
		if (spawner.spawnerOrange != null) spawner.spawnerOrange.CheckSpawn();
		if (spawner.spawnerStrawberry != null) spawner.spawnerStrawberry.CheckSpawn();
		if (spawner.spawnerPineapple != null) spawner.spawnerPineapple.CheckSpawn();
		if (spawner.spawnerPeach != null) spawner.spawnerPeach.CheckSpawn();
		if (spawner.spawnerBanana != null) spawner.spawnerBanana.CheckSpawn();
		if (spawner.spawnerKiwano != null) spawner.spawnerKiwano.CheckSpawn();
		if (spawner.spawnerHorizontal != null) spawner.spawnerHorizontal.CheckSpawn();
		if (spawner.spawnerStarFruit != null) spawner.spawnerStarFruit.CheckSpawn();
		if (spawner.spawnerShip != null) spawner.spawnerShip.CheckSpawn();
	}

	private void CheckReserved()
	{
		while (listReserved.Count > 0 && Mng_Timer.SpawnerTime >= listReserved[0].TimeOfSpawn)
		{
			WaveBase wave = listReserved[0].wave;
			listReserved.RemoveAt(0);

			if (wave is WaveOfBoss)
			{
				SpawnBoss((WaveOfBoss)wave);
			}
			else if (wave is WaveOfDropShip)
			{
				StartCoroutine(SpawnDropShipInCoroutine((WaveOfDropShip)wave));
			}
			else if (wave is WaveOfOnebyOne)
			{
				StartCoroutine(SpawnOnebyOneInCoroutine((WaveOfOnebyOne)wave));
			}
		}
	}

	private void CheckCutLine()
	{
		while (listCutLine.Count > 0 && Mng_Timer.SpawnerTime >= listCutLine[0])
		{
			float PassedTime = listCutLine[0];
			listCutLine.RemoveAt(0);

			WaveLevel.Add(1);
			ShowWaveNotice();
			StartFever();

			NextWaveStartTime = (listCutLine.Count > 0) ? listCutLine[0] : StageEndTime;
			WaveLastTime = Mathf.Max(NextWaveStartTime - PassedTime, 0.01f);
		}
	}

	/// <summary>
	/// True when no spawner holds a spawn still to come.
	/// </summary>
	private bool IsSpawnFinished()
	{
		if (listReserved.Count > 0 || PendingCount > 0)
			return false;

		Spawner_Enemies spawner = Spawner_Enemies.instance;
		if (spawner == null)
			return true;

		if (spawner.spawnerApple != null && spawner.spawnerApple.listApple.Count > 0) return false;
		if (spawner.spawnerWatermelon != null && spawner.spawnerWatermelon.listWatermelon.Count > 0) return false;
		if (spawner.spawnerPear != null && spawner.spawnerPear.listPear.Count > 0) return false;
		if (spawner.spawnerOrange != null && spawner.spawnerOrange.listOrange.Count > 0) return false;
		if (spawner.spawnerStrawberry != null && spawner.spawnerStrawberry.listStrawberry.Count > 0) return false;
		if (spawner.spawnerPineapple != null && spawner.spawnerPineapple.listPineapple.Count > 0) return false;
		if (spawner.spawnerPeach != null && (spawner.spawnerPeach.listPeach.Count > 0 || spawner.spawnerPeach.PendingCount > 0)) return false;
		if (spawner.spawnerBanana != null && spawner.spawnerBanana.listBanana.Count > 0) return false;
		if (spawner.spawnerKiwano != null && spawner.spawnerKiwano.listKiwano.Count > 0) return false;
		if (spawner.spawnerHorizontal != null && (spawner.spawnerHorizontal.listHorizontal.Count > 0 || spawner.spawnerHorizontal.PendingCount > 0)) return false;
		if (spawner.spawnerStarFruit != null && spawner.spawnerStarFruit.listStarFruit.Count > 0) return false;
		if (spawner.spawnerShip != null && spawner.spawnerShip.listShip.Count > 0) return false;

		return true;
	}

	/// <summary>
	/// Every spawn is out: the spawner stops and the gold owed is all of the stage's (Mng_Score).
	/// </summary>
	private void StopSpawner()
	{
		if (Spawner_Enemies.instance != null)
			Spawner_Enemies.instance.StopSpawnerTime = Mathf.Min(Mng_Timer.SpawnerTime, StageEndTime);
		Mng_Timer.OnStopSpawner = true;
		ClearWaitingTime = 0f;
	}

	private void StageClear()
	{
		if (playType == PlayType.Survival || playType == PlayType.PetParty)
		{
			StartCoroutine(NextWaveInCoroutine());
			return;
		}

		IsCleared = true;
		if (GameManager.instance != null)
		{
			GameManager.instance.FinishGame(true);
		}
	}

	/// <summary>
	/// Survival and pet party: the next wave sheet (the last one again when there is no further
	/// sheet) follows two seconds after the "Wave" notice.
	/// </summary>
	IEnumerator NextWaveInCoroutine()
	{
		IsChangingWave = true;

		WaveLevel.Add(1);
		ShowWaveNotice();

		yield return new WaitForSeconds(2f);

		LoadSheet(GameManager.MissionLevel.get(), GameManager.EpisodeIndex.get(), GameManager.StageIndex.get());

		Mng_Timer.OnStopSpawner = false;
		ReserveWaves(Mng_Timer.SpawnerTime);

		IsChangingWave = false;
	}

	private void ShowWaveNotice()
	{
		Object Pf_Notice = Resources.Load("Prefabs/40_Play/UI/TextWaveNotice", typeof(TextWaveNotice));
		if (Pf_Notice != null)
		{
			Instantiate(Pf_Notice, new Vector3(0f, 0f, -100f), Quaternion.identity);
		}
	}

	#endregion

	#region Spawn by the manager

	/// <summary>
	/// The boss walks in the upper half of the screen and fades in where it stands; its children
	/// waves start with it. The boss music takes over.
	/// </summary>
	private void SpawnBoss(WaveOfBoss wave)
	{
		System.Type BossType = typeof(Boss_Apple);
		switch (wave.enemyType)
		{
			case EnemiesType.BossAppleHard:		BossType = typeof(Boss_AppleHard);		break;
			case EnemiesType.BossOrange:		BossType = typeof(Boss_Orange);			break;
			case EnemiesType.BossPineapple:		BossType = typeof(Boss_Pineapple);		break;
			case EnemiesType.BossStrawberry:	BossType = typeof(Boss_Strawberry);		break;
			case EnemiesType.BossWatermelon:	BossType = typeof(Boss_Watermelon);		break;
		}

		string TmpPath = "Prefabs/40_Play/Enemies/Normal/AI_";
		if (GameManager.MissionLevel.get() != 0)
		{
			TmpPath = "Prefabs/40_Play/Enemies/Hard/AI_";
		}
		TmpPath = Mng_Text.CombineString(TmpPath, wave.enemyType.ToString());

		BossBaseAI Pf_Boss = Resources.Load(TmpPath, BossType) as BossBaseAI;
		if (Pf_Boss == null)
		{
			FADebug.Log("There is no Boss : " + TmpPath);
			return;
		}

		Vector3 SpawnPos = Spawner_Boss.GetBossPos(new Vector3(0f, Screen.height * 0.25f, 0f), wave.enemyType, 0f);
		BossBaseAI TmpBoss = Instantiate(Pf_Boss, SpawnPos, Quaternion.identity) as BossBaseAI;
		TmpBoss.enemyType = wave.enemyType;
		TmpBoss.Init(SpawnType.Normal, wave.Level, SpawnPos, -1);
		TmpBoss.InitPattern(wave.spawns);

		if (!listBossOnStage.Contains(wave))
		{
			listBossOnStage.Add(wave);
		}

		AS_BGMNormal.volume = 0f;
		AS_BGMNormal.Stop();
		AS_BGMBoss.volume = 0.5f;
		if (Setting.isBGM && !AS_BGMBoss.isPlaying)
		{
			AS_BGMBoss.Play();
		}
	}

	/// <summary>
	/// A boss that left with life to spare (the earth took the hit and play went on) comes back,
	/// with the life it had (Spawner_Enemies.LastBossHealthRate).
	/// </summary>
	private void CheckBossRespawn()
	{
		if (listBossOnStage.Count <= 0 || CountOfBoss > 0)
		{
			BossWaitingTime = 0f;
			return;
		}

		BossWaitingTime += Time.deltaTime;
		if (BossWaitingTime < 1f)
			return;

		BossWaitingTime = 0f;
		List<WaveOfBoss> listBoss = new List<WaveOfBoss>(listBossOnStage);
		for (int i = 0; i < listBoss.Count; i++)
		{
			SpawnBoss(listBoss[i]);
		}
	}

	IEnumerator SpawnDropShipInCoroutine(WaveOfDropShip wave)
	{
		PendingCount++;

		int Count = Random.Range(wave.MinCount, wave.MaxCount);
		for (int i = 0; i < Count; i++)
		{
			Vector3 SpawnPos = Spawner_Enemies.instance.GetHorizontalRandomSpawnPos(wave.spawnDirection, 1.2f, wave.MinHeightRate, wave.MaxHeightRate);
			Spawner_Enemies.instance.SpawnDropShip(wave.enemyType, wave.Level, SpawnPos, wave);

			if (i < Count - 1)
			{
				yield return new WaitForSeconds(Random.Range(wave.MinTime, wave.MaxTime));
			}
		}

		PendingCount--;
	}

	IEnumerator SpawnOnebyOneInCoroutine(WaveOfOnebyOne wave)
	{
		PendingCount++;

		int Count = Random.Range(wave.MinCount, wave.MaxCount);
		float Interval = Random.Range(wave.MinTime, wave.MaxTime);
		for (int i = 0; i < Count; i++)
		{
			Vector3 SpawnPos = Spawner_Enemies.instance.GetRandomPosInScreen(wave.XMin, wave.XMax, wave.YMin, wave.YMax);
			Spawner_Enemies.instance.SpawnEnemy(wave.enemyType, SpawnType.Middle, wave.Level, SpawnPos, false);

			if (i < Count - 1 && Interval > 0f)
			{
				yield return new WaitForSeconds(Interval);
			}
		}

		PendingCount--;
	}

	#endregion

	#region Boss, fever, music

	/// <summary>
	/// The last boss is down (BossBaseAI): spawning stops, the boss's seeds (what is left of the
	/// stage's gold) fly out halfway through its death, what is left on screen goes, and the stage
	/// is cleared once the seeds are home.
	/// </summary>
	public void ClearBoss(EnemiesType enemyType, int Level, Vector3 BossPos, float AnimTime)
	{
		if (IsCleared)
			return;

		IsCleared = true;
		StartCoroutine(ClearBossInCoroutine(BossPos, AnimTime));
	}

	IEnumerator ClearBossInCoroutine(Vector3 BossPos, float AnimTime)
	{
		listBossOnStage.Clear();

		Spawner_Enemies.instance.StopSpawnerTime = Mathf.Max(Mng_Timer.SpawnerTime, Mng_Timer.WaveEndTime);
		Mng_Timer.OnStopSpawner = true;

		if (AnimTime > 0f)
		{
			yield return new WaitForSeconds(AnimTime * 0.5f);
		}

		int TmpSeed = Mng_Score.instance.GetLackingSpawnedSeed();
		if (TmpSeed < 1)
		{
			TmpSeed = 1;
		}
		Spawner_Enemies.instance.DropEatingItems(TmpSeed, EnemyCategory.Boss, BossPos);
		Spawner_Enemies.instance.KillAllEnemies(false, true);

		yield return new WaitForSeconds(AnimTime * 0.5f + 2f);

		while (GameManager.gameState != GameState.Play)
		{
			yield return new WaitForFixedUpdate();
		}

		if (GameManager.instance != null)
		{
			GameManager.instance.FinishGame(true);
		}
	}

	/// <summary>
	/// A wave cut line of the sheet starts a fever wave: the flash clears the field and turns the
	/// spawner on again (Mng_Effect), then for FeverLastTime seconds apples and oranges come
	/// golden while the other spawners and the wave bar hold.
	/// </summary>
	private void StartFever()
	{
		if (waveType == WaveCategory.Fever)
			return;

		waveType = WaveCategory.Fever;
		OnSpawner = false;
		FeverEndTime = Mng_Timer.PlayTime + FeverLastTime;
		Mng_Score.instance.CountFever.Add(1);
		Mng_Effect.instance.StartFever();
	}

	/// <summary>
	/// A golden fruit that reaches the earth during a fever cuts the fever short by the share of
	/// the earth it would have hit.
	/// </summary>
	public void DecreaseFeverTime(float TmpDamage)
	{
		if (waveType != WaveCategory.Fever)
			return;

		FeverEndTime -= TmpDamage * FeverLastTime;
	}

	/// <summary>
	/// At the end of a fever the normal waves come back after the flash (Mng_Effect.StopFever,
	/// which clears the golden fruit and turns the spawner on again).
	/// </summary>
	private void CheckFever()
	{
		if (waveType != WaveCategory.Fever || Mng_Timer.PlayTime < FeverEndTime)
			return;

		waveType = WaveCategory.Normal;
		OnSpawner = false;
		Mng_Effect.instance.StopFever();
	}

	public void StopBGM()
	{
		AS_BGMNormal.Stop();
		AS_BGMBoss.Stop();
	}

	#endregion
}
